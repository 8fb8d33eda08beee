/*
 * Exposes the embedded PNG images as Bitmap properties. Every property access builds a new Bitmap
 * from the manifest resource stream, so each caller gets its own instance.
 */
using System.Drawing;

namespace GalvoNor.Properties
{
    /// <summary>
    /// 程式內嵌的圖片資源 (Resources/*.png)
    /// </summary>
    internal static class Resources
    {
        private static Bitmap GetBitmap(string name)
        {
            // The resource name is prefix plus name plus extension; for example, cd_go reads
            // GalvoNor.Resources.cd_go.png. A missing resource gives a null stream, and the Bitmap
            // constructor then throws.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("GalvoNor.Resources." + name + ".png"));
        }

        internal static Bitmap SynoRel_PNG { get { return GetBitmap("SynoRel_PNG"); } }
        internal static Bitmap cd_go { get { return GetBitmap("cd_go"); } }
        internal static Bitmap stop { get { return GetBitmap("stop"); } }
        internal static Bitmap graphStartOff { get { return GetBitmap("graphStartOff"); } }
        internal static Bitmap graphStartOn { get { return GetBitmap("graphStartOn"); } }
        internal static Bitmap graphStopOff { get { return GetBitmap("graphStopOff"); } }
        internal static Bitmap graphStopOn { get { return GetBitmap("graphStopOn"); } }
        internal static Bitmap CalculatorHS { get { return GetBitmap("CalculatorHS"); } }
        internal static Bitmap EditTableHS { get { return GetBitmap("EditTableHS"); } }
        internal static Bitmap Blank { get { return GetBitmap("Blank"); } }
    }
}
