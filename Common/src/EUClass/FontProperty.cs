/*
 * Stores a font's name, size and style as plain serializable fields and builds a new Font from
 * them on request. It defines value equality over those three fields.
 */
using System;
using System.Drawing;

namespace EUClass
{
    /// <summary>
    /// 字型屬性 (字型名稱、大小、樣式), 可序列化, 需要時再建立字型
    /// </summary>
    [Serializable()]
    public class FontProperty : ICloneable
    {
        private string fontName;
        private float fontSize;
        private FontStyle fontStyle;

        public FontProperty(string _fontName, float _fontSize, FontStyle _fontStyle)
        {
            fontName = _fontName;
            fontSize = _fontSize;
            fontStyle = _fontStyle;
        }

        /// <summary>
        /// 依屬性建立新的字型, 呼叫者負責釋放
        /// </summary>
        public Font GetFont()
        {
            // Each call returns a new Font, so the caller must dispose of every one.
            return new Font(fontName, fontSize, fontStyle);
        }

        public object Clone()
        {
            // A memberwise copy is enough here, because all three fields are a string and value
            // types.
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            FontProperty other = obj as FontProperty;
            if (other == null)
            {
                return false;
            }
            // The sizes are compared exactly as floats, so 9.0 and 9.0001 are different fonts.
            return fontName == other.fontName && fontSize == other.fontSize && fontStyle == other.fontStyle;
        }

        public override int GetHashCode()
        {
            // The hash uses the same three fields as Equals, so objects that are equal get the
            // same hash; a null name adds 0.
            return (fontName == null ? 0 : fontName.GetHashCode()) ^ fontSize.GetHashCode() ^ fontStyle.GetHashCode();
        }
    }
}
