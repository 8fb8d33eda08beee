namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 比較參數時訊息的代碼 (記錄在 listCompareMsgCode, 切換語系時依代碼重寫訊息)
    /// </summary>
    internal enum CompareMessageCode
    {
        /// <summary>
        /// 比較完成, 不同的個數
        /// </summary>
        CompareFinished = 3,

        /// <summary>
        /// 單一參數沒有讀取, 無法比較
        /// </summary>
        CompareFailedSingleNotRead = 5,

        /// <summary>
        /// 無法比較的個數
        /// </summary>
        CompareFailedNumber = 6,

        /// <summary>
        /// 通訊失敗, 無法比較
        /// </summary>
        CompareCommunicateFailed = 7
    }
}
