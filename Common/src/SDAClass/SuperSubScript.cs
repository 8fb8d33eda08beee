using System;
using System.Drawing;

namespace SDAClass
{
    /// <summary>
    /// 上標文字用的字型與位置
    /// </summary>
    public static class SuperSubScript
    {
        /// <summary>
        /// 由基本字型建立上標字型 (呼叫者負責釋放);
        /// position傳回上標相對於基本文字的位移 (X: 與基本文字的間距, Y: 向上的偏移為負值)
        /// </summary>
        public static Font GetSuperScript(Font font, ref Point position)
        {
            // The superscript uses the same family, style and unit at 60% of the base size.
            Font superFont = new Font(font.FontFamily, font.Size * 0.6f, font.Style, font.Unit);
            // Example: a base font.Height of 24 gives a position of (-3, -8).
            position = new Point(-(int)Math.Round(font.Height / 8d), -(int)Math.Round(font.Height / 3d));
            return superFont;
        }
    }
}
