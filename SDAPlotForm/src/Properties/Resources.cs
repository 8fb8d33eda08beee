/*
 * Exposes one image embedded in the assembly as a Bitmap, reading the manifest resource stream by
 * its full name and building a new Bitmap on every read.
 */
using System.Drawing;

namespace SDAPlotForm.Properties
{
    /// <summary>
    /// 強型別資源類別, 讀取內嵌於組件的圖片資源
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// 取得頁籤所用的圖表圖示(每次傳回新的Bitmap)
        /// </summary>
        internal static Bitmap chart_curve
        {
            get
            {
                return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("SDAPlotForm.Properties.chart_curve.png"));
            }
        }
    }
}
