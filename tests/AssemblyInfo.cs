using Xunit;

// WinForms 在 Mono 下共用一個 X11 連線: 測試依序執行
[assembly: CollectionBehavior(DisableTestParallelization = true)]
