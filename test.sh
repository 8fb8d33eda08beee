#!/bin/sh
# 建置全部 (含 stubs/ 的 C 替代程式庫), 再以 xunit 的 net48 主控台執行測試
set -e
cd "$(dirname "$0")"
dotnet build GalvoNor.sln
PACKAGES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
cd tests/bin/Debug/net48
# 測試使用自己的 HOME: Mono 的使用者設定與檔案對話框記錄 (~/.mono) 不受之前執行的影響
export HOME="$(mktemp -d)"
rc=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" GalvoNor.Tests.dll -noshadow -xml results.xml || rc=$?
sed -n 's/.*<assembly .* passed="\([0-9]*\)" failed="\([0-9]*\)" skipped="\([0-9]*\)".*/\1 passed, \2 failed, \3 skipped/p' results.xml
exit $rc
