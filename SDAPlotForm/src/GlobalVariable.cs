using SDAClass;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using SDAInterface;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Text;
using EUClass;

namespace SDAPlotForm
{
    /// <summary>
    /// Process-wide state shared by the plotting code.
    /// </summary>
    static class GlobalVariable
    {
        public static PlotForm PlotForm;
        /// <summary>
        /// Win32 INI reader. With Unicode it binds to the wide version, so nSize counts characters.
        /// The StringBuilder's capacity should be at least nSize.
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
