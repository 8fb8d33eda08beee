/*
 * Expands style objects in a property grid and swaps in localized display names and descriptions
 * read from a language file. LanguageChanged fills a static table on each call. GetProperties
 * consults that table every time the grid asks for properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Language = EUClass.Language;

namespace Oscilloscope
{
    /// <summary>
    /// 畫面屬性及序列屬性的轉換器: 在屬性視窗中展開, 並以語系檔的名稱及說明顯示各屬性
    /// </summary>
    internal class StyleConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// 屬性名稱 -> {顯示名稱, 說明}, 語系切換後才有內容 (之前使用屬性上的中文名稱)
        /// </summary>
        private static readonly Dictionary<String, String[]> propertyTexts = new Dictionary<String, String[]>();

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in base.GetProperties(context, value, attributes))
            {
                String[] texts;
                // TryGetValue leaves texts null for a name not yet loaded, so that property keeps
                // the text from its attributes.
                propertyTexts.TryGetValue(pd.Name, out texts);
                if (texts == null)
                {
                    list.Add(pd);
                }
                else
                {
                    EUClass.CustomPropertyDescriptor cpd = new EUClass.CustomPropertyDescriptor(pd);
                    cpd.SetDisplayName(texts[0]);
                    cpd.SetDescription(texts[1]);
                    list.Add(cpd);
                }
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }

        /// <summary>
        /// 由語系檔讀取類型各屬性的名稱 (鍵 str屬性名稱) 及說明 (鍵 str屬性名稱Description)
        /// </summary>
        public static void LanguageChanged(Type type, String filePath, String applicationName)
        {
            StringBuilder sb = new StringBuilder(256);
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(type))
            {
                // A missing key yields an empty string, not null. Once a type has been loaded,
                // each of its properties therefore takes the replacing branch in GetProperties.
                Language.GetPrivateProfileString(applicationName, "str" + pd.Name, "", sb, sb.Capacity, filePath);
                String displayName = sb.ToString();
                // The builder is emptied between reads so the description is not appended to the
                // display name.
                sb.Remove(0, sb.Length);
                Language.GetPrivateProfileString(applicationName, "str" + pd.Name + "Description", "", sb, sb.Capacity, filePath);
                propertyTexts[pd.Name] = new String[] { displayName, sb.ToString() };
                sb.Remove(0, sb.Length);
            }
        }
    }
}
