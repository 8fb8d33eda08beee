using System.Runtime.InteropServices;
using System.Text;

namespace EUClass
{
    /// <summary>
    /// 語系檔(INI)的讀取
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// 讀取語系檔中指定區段、指定鍵的字串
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
    }
}
