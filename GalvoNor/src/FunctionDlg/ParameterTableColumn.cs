namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 參數表格中子項的索引 (SubItems 不含第一欄的參數編號)
    /// </summary>
    internal enum ParameterTableColumn
    {
        /// <summary>
        /// 唯讀屬性的圖示
        /// </summary>
        Attribute = 4,

        /// <summary>
        /// 設定值
        /// </summary>
        Value = 5
    }
}
