namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 參數群組的編號 (和 Parameter.Group 的整數比較, 所以是整數常數)
    /// </summary>
    internal static class ParameterGroup
    {
        /// <summary>
        /// PA: 基本參數
        /// </summary>
        public const int Basic = 0;

        /// <summary>
        /// PC: 擴充參數
        /// </summary>
        public const int Aux = 2;

        /// <summary>
        /// 一般參數群組的個數 (PA ~ PD)
        /// </summary>
        public const int GroupNumber = 4;
    }
}
