/*
 * Holds how one channel series is drawn: the series line pen, an optional average line with its
 * value text, and optional peak values. It follows the same pattern as the screen style: setters
 * raise OnPropertyChanged by name only on a real change, the pen objects are read-only, and
 * StyleConverter handles property-grid display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using EUClass;

namespace Oscilloscope
{
    /// <summary>
    /// 通道序列的繪製樣式: 序列線、平均線、平均值及峰值
    /// </summary>
    [TypeConverter(typeof(StyleConverter))]
    public class SeriesStyle : PropertyChangeTrackingObject
    {
        /// <summary>
        /// The average line, its value and the peak values are all off by default, so a new style
        /// draws only the series line.
        /// </summary>
        private Boolean bDrawAverageLine = false;
        private Boolean bDrawAverageValue = false;
        private Boolean bShowPeakValue = false;
        /// <summary>
        /// Both pens are fixed for the object's lifetime, so callers adjust their members rather
        /// than swapping the objects.
        /// </summary>
        private readonly PenProperty averageLinePenProperty = new PenProperty(Color.Orange, DashStyle.Dash, 1);
        private readonly PenProperty seriesLinePenProperty = new PenProperty(Color.Lime, DashStyle.Solid, 1);
        #region 屬性
        [DisplayName("平均線"), Description("是否要繪製平均線？")]
        public Boolean IsDrawAverageLine
        {
            get
            {
                return bDrawAverageLine;
            }
            set
            {
                // Setting the same value raises nothing. The literal passed to OnPropertyChanged
                // must stay equal to the property name.
                if (bDrawAverageLine != value)
                {
                    bDrawAverageLine = value;
                    OnPropertyChanged("IsDrawAverageLine");
                }
            }
        }
        [DisplayName("平均值"), Description("是否要在平均線上顯示平均值？")]
        public Boolean IsDrawAverageValue
        {
            get
            {
                return bDrawAverageValue;
            }
            set
            {
                if (bDrawAverageValue != value)
                {
                    bDrawAverageValue = value;
                    OnPropertyChanged("IsDrawAverageValue");
                }
            }
        }
        [DisplayName("峰值"), Description("是否要顯示最大值及最小值？")]
        public Boolean IsShowPeakValue
        {
            get
            {
                return bShowPeakValue;
            }
            set
            {
                if (bShowPeakValue != value)
                {
                    bShowPeakValue = value;
                    OnPropertyChanged("IsShowPeakValue");
                }
            }
        }
        [DisplayName("平均線畫筆"), Description("設定平均線的畫筆及平均值文字的顏色。"), TypeConverter(typeof(ExpandableObjectConverter))]
        public PenProperty AverageLinePenProperty
        {
            get
            {
                return averageLinePenProperty;
            }
        }
        [DisplayName("序列線畫筆"), Description("設定序列線的畫筆及峰值文字的顏色。"), TypeConverter(typeof(ExpandableObjectConverter))]
        public PenProperty SeriesLinePenProperty
        {
            get
            {
                return seriesLinePenProperty;
            }
        }
        #endregion 屬性
    }
}
