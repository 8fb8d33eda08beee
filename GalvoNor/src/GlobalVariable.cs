/*
 * Shared program-wide state: the serial and USB links, the main form reference, the servo type,
 * communication flags, the display fonts and language settings. Static initializers run in text
 * order, so LanguageFilePath is built from the CurrentLanguage set just above it.
 * LoadMessageString fills the message array from the current language file. MessageStringName
 * values are indexes into that array.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;

namespace GalvoNor
{
    /// <summary>
    /// 程式共用的全域變數
    /// </summary>
    static class GlobalVariable
    {
        /// <summary>
        /// 訊息字串的名稱, 其值為 MessageString 的索引
        /// </summary>
        public enum MessageStringName
        {
            NoChSelected = 73,
            DownloadFail = 75
        }

        public static SerialPort RS232 = new SerialPort();
        public static SI_USB USB = new SI_USB();
        public static MainForm MainForm;
        public static ServoTypes ServoType = ServoTypes.SDA;
        public static IAsyncResult AsyncResult;
        public static int ReadyCommunicationFlag;
        /// <summary>
        /// Declared volatile, so each read fetches the current value instead of a cached copy.
        /// </summary>
        public static volatile int HandleUSBRemovedMessageFlag;
        public static bool IsStopTickEvent;
        public static bool bShowHide32bitState;

        public static Font BigFont = new Font(SystemFonts.DefaultFont.FontFamily, 12F);
        /// <summary>
        /// The "Big" setting reuses BigFont at 12 points, "Small" gives 8 points, and any other
        /// value gives 9 points.
        /// </summary>
        public static Font CurrentFont = Properties.Settings.Default.CurrentFont == "Big" ? BigFont :
            new Font(SystemFonts.DefaultFont.FontFamily, Properties.Settings.Default.CurrentFont == "Small" ? 8F : 9F);

        public static string CurrentLanguage = "zh-TW";
        public static string LanguageFilePath = GetLanguageFilePath(CurrentLanguage);
        public static string MessageBoxTitle = "GalvoNor";
        /// <summary>
        /// Holds Message0 through Message89; indexes such as 73 and 75 from MessageStringName must
        /// stay below 90.
        /// </summary>
        public static string[] MessageString = new string[90];

        /// <summary>
        /// With the Unicode character set, nSize counts characters; the native count of copied
        /// characters is returned as bool, so it is false only when nothing was copied.
        /// </summary>
        [DllImport("Kernel32", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool GetPrivateProfileString(
                               string lpApplicationName, /*	S: Points to section name  */
                               string lpKeyName,         /*	K: Points to key name  */
                               string lpDefault,         /*  Points to default string  */
                               StringBuilder lpReturnedString,  /*  Points to destination buffer  */
                               int nSize,                        /*  Size of destination buffer (Unicode chars)  */
                               string lpFileName         /*  Points to initialization filename */
                               );

        /// <summary>
        /// 語系檔的完整路徑 (程式目錄下的 Language 資料夾)
        /// </summary>
        public static string GetLanguageFilePath(string language)
        {
            // For example "zh-TW" becomes the Language\zh-TW.ini file beside the assembly.
            return Path.Combine(Path.GetDirectoryName(typeof(GlobalVariable).Assembly.Location), "Language", language + ".ini");
        }

        /// <summary>
        /// 從目前的語系檔載入訊息字串與訊息視窗標題
        /// </summary>
        public static void LoadMessageString()
        {
            StringBuilder sb = new StringBuilder(512);
            GetPrivateProfileString("MessageString", "MessageBoxTitle", "GalvoNor", sb, sb.Capacity, LanguageFilePath);
            MessageBoxTitle = sb.ToString();
            for (int i = 0; i < MessageString.Length; i++)
            {
                // Keys missing from the file become empty strings, and the one 512-character
                // buffer is reused for every key.
                GetPrivateProfileString("MessageString", "Message" + i, "", sb, sb.Capacity, LanguageFilePath);
                MessageString[i] = sb.ToString();
            }
        }
    }
}
