namespace SDAInterface
{
    /// <summary>
    /// 支援切換語系的介面
    /// </summary>
    public interface ILanguage
    {
        /// <summary>
        /// 由語系檔filePath的applicationName區段重新載入文字
        /// </summary>
        void LanguageChanged(string filePath, string applicationName);
    }
}
