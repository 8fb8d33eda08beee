/*
 * Holds the display options for the oscilloscope screen: the background gradient colors, the grid
 * line switches and pens, the Y scale area width and text color, anti-aliasing and the zero line.
 * Each settable property raises OnPropertyChanged with its own name, and it does so only when the
 * new value differs from the stored one. The pens are fixed objects reached through read-only
 * properties. StyleConverter expands the object in a property grid and supplies localized names
 * once LanguageChanged has loaded a language file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using EUClass;

namespace Oscilloscope
{
    /// <summary>
    /// 示波器畫面屬性: 背景、格線、Y軸刻度及原點線的樣式
    /// </summary>
    [TypeConverter(typeof(StyleConverter))]
    public class OscilloscopeScreenStyle : PropertyChangeTrackingObject
    {
        /// <summary>
        /// Width in pixels of the Y scale area. The setter stores any Int32, including zero or
        /// negative values, without a range check.
        /// </summary>
        private Int32 scaleSpacing = 40;
        /// <summary>
        /// All five drawing switches default to on.
        /// </summary>
        private Boolean bAntiAliasing = true;
        private Boolean bDrawVerticalGridLines = true;
        private Boolean bDrawHorizontalGridLines = true;
        private Boolean bShowYScale = true;
        private Boolean bDrawZeroLine = true;
        /// <summary>
        /// Top and bottom colors of the background gradient. By default it runs from black to a
        /// dark green.
        /// </summary>
        private Color backgroundColorTop = Color.Black;
        private Color backgroundColorBottom = Color.FromArgb(0, 48, 0);
        private Color yScaleColor = Color.White;
        /// <summary>
        /// The three pens are created once and have no setters. Their settings change through each
        /// PenProperty's own members, and the reference stays the same for the object's lifetime.
        /// </summary>
        private readonly PenProperty verticalGridLinePenProperty = new PenProperty(Color.DimGray, DashStyle.Dot, 1);
        private readonly PenProperty horizontalGridLinePenProperty = new PenProperty(Color.DimGray, DashStyle.Dot, 1);
        private readonly PenProperty zeroLinePenProperty = new PenProperty(Color.White, DashStyle.Solid, 1);
        #region 屬性
        [DisplayName("刻度區寬度"), Description("設定左側Y軸刻度區的寬度(像素)。")]
        public Int32 ScaleSpacing
        {
            get
            {
                return scaleSpacing;
            }
            set
            {
                // Assigning the current value is a no-op. The name passed to OnPropertyChanged is
                // a literal string, so it must be kept equal to the property name if the property
                // is renamed.
                if (scaleSpacing != value)
                {
                    scaleSpacing = value;
                    OnPropertyChanged("ScaleSpacing");
                }
            }
        }
        [DisplayName("抗鋸齒"), Description("是否以抗鋸齒繪製畫面？")]
        public Boolean AntiAliasing
        {
            get
            {
                return bAntiAliasing;
            }
            set
            {
                if (bAntiAliasing != value)
                {
                    bAntiAliasing = value;
                    OnPropertyChanged("AntiAliasing");
                }
            }
        }
        [DisplayName("垂直格線"), Description("是否要繪製垂直格線？")]
        public Boolean IsDrawVerticalGridLines
        {
            get
            {
                return bDrawVerticalGridLines;
            }
            set
            {
                if (bDrawVerticalGridLines != value)
                {
                    bDrawVerticalGridLines = value;
                    OnPropertyChanged("IsDrawVerticalGridLines");
                }
            }
        }
        [DisplayName("水平格線"), Description("是否要繪製水平格線？")]
        public Boolean IsDrawHorizontalGridLines
        {
            get
            {
                return bDrawHorizontalGridLines;
            }
            set
            {
                if (bDrawHorizontalGridLines != value)
                {
                    bDrawHorizontalGridLines = value;
                    OnPropertyChanged("IsDrawHorizontalGridLines");
                }
            }
        }
        [DisplayName("Y軸刻度字"), Description("是否要顯示Y軸刻度字？")]
        public Boolean IsShowYScale
        {
            get
            {
                return bShowYScale;
            }
            set
            {
                if (bShowYScale != value)
                {
                    bShowYScale = value;
                    OnPropertyChanged("IsShowYScale");
                }
            }
        }
        [DisplayName("原點線"), Description("是否要繪製原點線？")]
        public Boolean IsDrawZeroLine
        {
            get
            {
                return bDrawZeroLine;
            }
            set
            {
                if (bDrawZeroLine != value)
                {
                    bDrawZeroLine = value;
                    OnPropertyChanged("IsDrawZeroLine");
                }
            }
        }
        [DisplayName("背景上方顏色"), Description("設定背景漸層上方的顏色。")]
        public Color BackgroundColorTop
        {
            get
            {
                return backgroundColorTop;
            }
            set
            {
                // Color equality compares names as well as ARGB values. Replacing Color.Black with
                // an unnamed opaque black therefore counts as a change and raises the event.
                if (backgroundColorTop != value)
                {
                    backgroundColorTop = value;
                    OnPropertyChanged("BackgroundColorTop");
                }
            }
        }
        [DisplayName("背景下方顏色"), Description("設定背景漸層下方的顏色。")]
        public Color BackgroundColorBottom
        {
            get
            {
                return backgroundColorBottom;
            }
            set
            {
                if (backgroundColorBottom != value)
                {
                    backgroundColorBottom = value;
                    OnPropertyChanged("BackgroundColorBottom");
                }
            }
        }
        [DisplayName("Y軸刻度字顏色"), Description("設定Y軸刻度字的顏色。")]
        public Color YScaleColor
        {
            get
            {
                return yScaleColor;
            }
            set
            {
                if (yScaleColor != value)
                {
                    yScaleColor = value;
                    OnPropertyChanged("YScaleColor");
                }
            }
        }
        /// <summary>
        /// ExpandableObjectConverter lets the property grid open the pen's members beneath this
        /// entry.
        /// </summary>
        [DisplayName("垂直格線畫筆"), Description("設定垂直格線的畫筆。"), TypeConverter(typeof(ExpandableObjectConverter))]
        public PenProperty VerticalGridLinePenProperty
        {
            get
            {
                return verticalGridLinePenProperty;
            }
        }
        [DisplayName("水平格線畫筆"), Description("設定水平格線的畫筆。"), TypeConverter(typeof(ExpandableObjectConverter))]
        public PenProperty HorizontalGridLinePenProperty
        {
            get
            {
                return horizontalGridLinePenProperty;
            }
        }
        [DisplayName("原點線畫筆"), Description("設定原點線的畫筆及原點文字的顏色。"), TypeConverter(typeof(ExpandableObjectConverter))]
        public PenProperty ZeroLinePenProperty
        {
            get
            {
                return zeroLinePenProperty;
            }
        }
        #endregion 屬性
        /// <summary>
        /// 由語系檔的applicationName區段重新載入屬性視窗中的名稱及說明
        /// </summary>
        public void LanguageChanged(String filePath, String applicationName)
        {
            // Texts are stored by property name only, in a dictionary shared by every type that
            // uses StyleConverter. Reloading here also relabels same-named properties on those
            // other types.
            StyleConverter.LanguageChanged(typeof(OscilloscopeScreenStyle), filePath, applicationName);
        }
    }
}
