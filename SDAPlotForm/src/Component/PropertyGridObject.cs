/*
 * Exposes the selected figure, chart, series, legend or axis/title label to a PropertyGrid through
 * small wrapper classes whose properties read and write the live objects. Every wrapper except the
 * figure one reaches its data through the last DrawPanel in the owner's list. Most forward by
 * property name via reflection on Chart, so each name string must match a Chart property exactly
 * or the grid fails at runtime. Display names come from an attribute that looks up its key in
 * PropertyGridString on every read, so reloading that table from a language file changes the
 * labels the next time the grid reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using EUClass;

namespace SDAPlotForm.Component
{
    public partial class PlotPanel : System.Windows.Forms.UserControl, SDAInterface.ILanguage
    {
        /// <summary>
        /// 屬性表格(PropertyGrid)顯示的物件的基底類別: 編輯的是面板上目前選取的物件
        /// </summary>
        public abstract class PropertyGridObject
        {
            /// <summary>
            /// The PlotPanel whose figure and panel list every wrapper reads; the wrappers keep no
            /// copies of the values.
            /// </summary>
            protected PlotPanel owner;

            protected PropertyGridObject(PlotPanel _owner)
            {
                owner = _owner;
            }

            /// <summary>目前作用中(最上層)的DrawPanel</summary>
            protected DrawPanel SelectedDrawPanel
            {
                // Assumes at least one DrawPanel exists. With an empty list the index is -1 and
                // the getter throws.
                get { return owner.listDrawPanel[owner.listDrawPanel.Count - 1]; }
            }

            /// <summary>以屬性名稱讀寫目前圖表的屬性</summary>
            protected object this[string chartPropertyName]
            {
                // Reflection resolves the name at runtime. An unknown name makes GetProperty
                // return null, so the call throws NullReferenceException; a value of the wrong
                // type makes SetValue throw.
                get { return typeof(Chart).GetProperty(chartPropertyName).GetValue(SelectedDrawPanel.Chart, null); }
                set { typeof(Chart).GetProperty(chartPropertyName).SetValue(SelectedDrawPanel.Chart, value, null); }
            }

            protected static FontProperty ToFontProperty(Font font)
            {
                // Uses SizeInPoints so that a font measured in pixels or another unit is stored by
                // its point size, along with its name and style.
                return new FontProperty(font.Name, font.SizeInPoints, font.Style);
            }
        }

        /// <summary>Figure的屬性</summary>
        public class PropertyGridFigure : PropertyGridObject
        {
            /// <summary>
            /// Figure-level values are read directly from owner.figure rather than through the
            /// selected panel.
            /// </summary>
            public PropertyGridFigure(PlotPanel _owner) : base(_owner) { }

            [PropertyGridDisplayName("Text")]
            public string Text { get { return owner.figure.Text; } set { owner.figure.Text = value; } }
            [PropertyGridDisplayName("BackColor")]
            public Color BackColor { get { return owner.figure.BackColor; } set { owner.figure.BackColor = value; } }
            [PropertyGridDisplayName("CellRange")]
            public Size CellRange { get { return owner.figure.CellRange; } set { owner.figure.CellRange = value; } }
        }

        /// <summary>選取的圖表(Chart)的屬性</summary>
        public class PropertyGridChart : PropertyGridObject
        {
            public PropertyGridChart(PlotPanel _owner) : base(_owner) { }

            /// <summary>
            /// The grid edits a Font while the chart stores a FontProperty. The getter converts
            /// with GetFont, and the setter converts back with ToFontProperty.
            /// </summary>
            [PropertyGridDisplayName("ScaleFont")]
            public Font ScaleFont { get { return ((FontProperty)this["ScaleFontProperty"]).GetFont(); } set { this["ScaleFontProperty"] = ToFontProperty(value); } }
            [PropertyGridDisplayName("BackColor")]
            public Color BackColor { get { return (Color)this["BackColor"]; } set { this["BackColor"] = value; } }
            [PropertyGridDisplayName("ScaleColor")]
            public Color ScaleColor { get { return (Color)this["ScaleColor"]; } set { this["ScaleColor"] = value; } }
            [PropertyGridDisplayName("DrawGridLineX")]
            public bool DrawGridLineX { get { return (bool)this["DrawGridLineX"]; } set { this["DrawGridLineX"] = value; } }
            [PropertyGridDisplayName("DrawGridLineY")]
            public bool DrawGridLineY { get { return (bool)this["DrawGridLineY"]; } set { this["DrawGridLineY"] = value; } }
            [PropertyGridDisplayName("DrawBoxLine")]
            public bool DrawBoxLine { get { return (bool)this["DrawBoxLine"]; } set { this["DrawBoxLine"] = value; } }
            [PropertyGridDisplayName("IsReverseX")]
            public bool IsReverseX { get { return (bool)this["IsReverseX"]; } set { this["IsReverseX"] = value; } }
            [PropertyGridDisplayName("IsReverseY")]
            public bool IsReverseY { get { return (bool)this["IsReverseY"]; } set { this["IsReverseY"] = value; } }
            [PropertyGridDisplayName("ShowLegend")]
            public bool ShowLegend { get { return (bool)this["ShowLegend"]; } set { this["ShowLegend"] = value; } }
        }

        /// <summary>選取的曲線(Series)的屬性</summary>
        public class PropertyGridSeries : PropertyGridObject
        {
            public PropertyGridSeries(PlotPanel _owner) : base(_owner) { }

            private Series Series
            {
                // Works only while the selected object is a Series; any other selection makes this
                // cast throw InvalidCastException.
                get { return (Series)SelectedDrawPanel.SelectedObject; }
            }

            [PropertyGridDisplayName("LineName")]
            public string LineName { get { return Series.LineName; } set { Series.LineName = value; } }
            [PropertyGridDisplayName("LineColor")]
            public Color LineColor { get { return Series.LineColor; } set { Series.LineColor = value; } }
            [PropertyGridDisplayName("LineStyle")]
            public DashStyle LineStyle { get { return Series.LineStyle; } set { Series.LineStyle = value; } }
            [PropertyGridDisplayName("LineWidth")]
            public int LineWidth { get { return Series.LineWidth; } set { Series.LineWidth = value; } }
        }

        /// <summary>選取的圖例的屬性</summary>
        public class PropertyGridLegend : PropertyGridObject
        {
            public PropertyGridLegend(PlotPanel _owner) : base(_owner) { }

            /// <summary>
            /// Here the Chart property names differ from the grid names: Orientation maps to
            /// LegendOrientationType and LocationType maps to LegendLocationMode.
            /// </summary>
            [PropertyGridDisplayName("Orientation")]
            public Chart.LegendOrientation Orientation { get { return (Chart.LegendOrientation)this["LegendOrientationType"]; } set { this["LegendOrientationType"] = value; } }
            [PropertyGridDisplayName("LocationType")]
            public Chart.LegendLocationType LocationType { get { return (Chart.LegendLocationType)this["LegendLocationMode"]; } set { this["LegendLocationMode"] = value; } }
            [PropertyGridDisplayName("Font")]
            public Font Font { get { return ((FontProperty)this["LegendFontProperty"]).GetFont(); } set { this["LegendFontProperty"] = ToFontProperty(value); } }
            [PropertyGridDisplayName("BackColor")]
            public Color BackColor { get { return (Color)this["LegendBackColor"]; } set { this["LegendBackColor"] = value; } }
            [PropertyGridDisplayName("FontColor")]
            public Color FontColor { get { return (Color)this["LegendFontColor"]; } set { this["LegendFontColor"] = value; } }
            [PropertyGridDisplayName("FrameColor")]
            public Color FrameColor { get { return (Color)this["LegendFrameColor"]; } set { this["LegendFrameColor"] = value; } }
            [PropertyGridDisplayName("LineLength")]
            public int LineLength { get { return (int)this["LegendLineLength"]; } set { this["LegendLineLength"] = value; } }
        }

        /// <summary>選取的標籤(X軸、Y軸或標題)的屬性</summary>
        public class PropertyGridLabel : PropertyGridObject
        {
            public PropertyGridLabel(PlotPanel _owner) : base(_owner) { }

            /// <summary>標籤對應的圖表屬性名稱的前綴: XAxis、YAxis或Title</summary>
            private string Prefix
            {
                get
                {
                    // LabelX maps to XAxis and LabelY maps to YAxis; every other selection type
                    // falls through to Title.
                    switch (SelectedDrawPanel.SelectedObjType)
                    {
                        case DrawPanel.SelectedObjectType.LabelX: return "XAxis";
                        case DrawPanel.SelectedObjectType.LabelY: return "YAxis";
                        default: return "Title";
                    }
                }
            }

            private string TextName
            {
                // Picks the text property: XAxis gives DescriptionX, YAxis gives DescriptionY, and
                // anything else gives the Chart property named Title.
                get { return Prefix == "XAxis" ? "DescriptionX" : (Prefix == "YAxis" ? "DescriptionY" : "Title"); }
            }

            [PropertyGridDisplayName("Text")]
            public string Text { get { return (string)this[TextName]; } set { this[TextName] = value; } }
            /// <summary>
            /// The names are built from Prefix. For an X-axis label, Font reads XAxisFontProperty
            /// and BackColor reads XAxisBackColor; for a title, Font reads TitleFontProperty.
            /// </summary>
            [PropertyGridDisplayName("Font")]
            public Font Font { get { return ((FontProperty)this[Prefix + "FontProperty"]).GetFont(); } set { this[Prefix + "FontProperty"] = ToFontProperty(value); } }
            [PropertyGridDisplayName("BackColor")]
            public Color BackColor { get { return (Color)this[Prefix + "BackColor"]; } set { this[Prefix + "BackColor"] = value; } }
            [PropertyGridDisplayName("FrameColor")]
            public Color FrameColor { get { return (Color)this[Prefix + "FrameColor"]; } set { this[Prefix + "FrameColor"] = value; } }
            [PropertyGridDisplayName("ForeColor")]
            public Color ForeColor { get { return (Color)this[Prefix + "ForeColor"]; } set { this[Prefix + "ForeColor"] = value; } }
        }

        /// <summary>
        /// 屬性表格顯示的名稱, 由PropertyGridString依目前語系取得
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        private class PropertyGridDisplayNameAttribute : DisplayNameAttribute
        {
            /// <summary>
            /// The key into PropertyGridString, not the displayed text.
            /// </summary>
            private string key;

            public PropertyGridDisplayNameAttribute(string _key)
            {
                key = _key;
            }

            /// <summary>
            /// Evaluated on each read rather than stored, so the text follows the current contents
            /// of the table.
            /// </summary>
            public override string DisplayName
            {
                get { return PropertyGridString.Get(key); }
            }
        }
    }

    /// <summary>
    /// 屬性表格的顯示名稱 (語言檔的鍵為 "strPG" + 名稱)
    /// </summary>
    public static class PropertyGridString
    {
        /// <summary>
        /// Default texts keyed by the names used in the attributes. Several wrapper classes share
        /// keys such as Text, BackColor and Font, so they show the same label.
        /// </summary>
        private static Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "Text", "文字" }, { "BackColor", "背景顏色" }, { "CellRange", "圖表排列" }, { "ScaleFont", "刻度字型" },
            { "ScaleColor", "刻度顏色" }, { "DrawGridLineX", "顯示X軸格線" }, { "DrawGridLineY", "顯示Y軸格線" }, { "DrawBoxLine", "顯示外框" },
            { "IsReverseX", "X軸反向" }, { "IsReverseY", "Y軸反向" }, { "ShowLegend", "顯示圖例" }, { "LineName", "線條名稱" },
            { "LineColor", "線條顏色" }, { "LineStyle", "線條樣式" }, { "LineWidth", "線條寬度" }, { "Orientation", "排列方向" },
            { "LocationType", "位置" }, { "Font", "字型" }, { "FontColor", "文字顏色" }, { "FrameColor", "框線顏色" },
            { "LineLength", "線條長度" }, { "ForeColor", "文字顏色" }
        };

        /// <summary>取得名稱的顯示文字</summary>
        public static string Get(string key)
        {
            // Throws KeyNotFoundException for a key that is not in the table.
            return texts[key];
        }

        /// <summary>由語言檔filePath的applicationName區段重新載入顯示文字</summary>
        public static void LanguageChanged(string filePath, string applicationName)
        {
            StringBuilder sb = new StringBuilder(256);
            // Loops over a copy of the keys, because assigning texts[key] while enumerating the
            // dictionary itself would invalidate the enumerator.
            foreach (string key in new List<string>(texts.Keys))
            {
                // Emptied before each read so that one value does not carry over into the next.
                sb.Remove(0, sb.Length);
                // The language-file key is "strPG" plus the name, for example strPGLineColor, and
                // the current text is passed as the default. The buffer size given is the
                // builder's capacity of 256.
                GlobalVariable.GetPrivateProfileString(applicationName, "strPG" + key, texts[key], sb, sb.Capacity, filePath);
                texts[key] = sb.ToString();
            }
        }
    }
}
