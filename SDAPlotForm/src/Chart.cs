/*
 * Models a serializable chart: a list of Series that also carries axis label, title, legend,
 * color, grid and axis-direction settings. Every setter goes through SetValue, which raises
 * PropertyChanged only when the value differs, and the string setters store empty text in place of
 * null. MinimumX through MaximumY are not stored; each read scans every point of every series.
 * Series added to the list are subscribed to, so a change on one series is reported as
 * ItemModified with its index. OnDeserialization renews that subscription for every series after
 * the chart is deserialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using EUClass;

namespace SDAPlotForm
{
    /// <summary>
    /// 圖表: 曲線(Series)的集合與座標軸、標籤、圖例的屬性
    /// </summary>
    [Serializable()]
    public class Chart : ListWithEvents<Series>, INotifyPropertyChanged, IDeserializationCallback
    {
        /// <summary>
        /// 圖例的位置
        /// </summary>
        public enum LegendLocationType
        {
            None, NorthOutside, NorthWestOutside, WestOutside, SouthWestOutside, NorthEastOutside, EastOutside, SouthEastOutside, SouthOutside,
            NorthWest, North, NorthEast, West, East, SouthWest, South, SouthEast
        }

        /// <summary>
        /// 圖例的排列方向 (Portrait: 縱向, Landscape: 橫向)
        /// </summary>
        public enum LegendOrientation
        {
            Portrait, Landscape
        }

        /// <summary>
        /// The event's backing field is skipped by serialization, so a deserialized chart starts
        /// with no PropertyChanged listeners.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        private string descriptionX = "";
        private string descriptionY = "";
        private string title = "";
        /// <summary>
        /// FontProperty fields are references compared through EqualityComparer&lt;T&gt;.Default.
        /// Whether a new but equal font counts as a change therefore depends on FontProperty's
        /// Equals.
        /// </summary>
        private FontProperty xAxisFontProperty = new FontProperty("Arial", 10, FontStyle.Bold);
        private FontProperty yAxisFontProperty = new FontProperty("Arial", 10, FontStyle.Bold);
        private FontProperty titleFontProperty = new FontProperty("Arial", 12, FontStyle.Bold);
        private FontProperty scaleFontProperty = new FontProperty("Arial", 9, FontStyle.Regular);
        private FontProperty legendFontProperty = new FontProperty("Arial", 9, FontStyle.Regular);
        /// <summary>
        /// Label and title back and frame colors default to Transparent, and their text colors
        /// default to black.
        /// </summary>
        private Color xAxisBackColor = Color.Transparent, xAxisFrameColor = Color.Transparent, xAxisForeColor = Color.Black;
        private Color yAxisBackColor = Color.Transparent, yAxisFrameColor = Color.Transparent, yAxisForeColor = Color.Black;
        private Color titleBackColor = Color.Transparent, titleFrameColor = Color.Transparent, titleForeColor = Color.Black;
        private Color backColor = Color.White;
        private Color scaleColor = Color.Black;
        private Color legendBackColor = Color.White, legendFontColor = Color.Black, legendFrameColor = Color.Black;
        private bool drawGridLineX = true, drawGridLineY = true, drawBoxLine = true;
        private bool isReverseX, isReverseY;
        private bool showLegend = true;
        private LegendOrientation legendOrientationType = LegendOrientation.Portrait;
        private LegendLocationType legendLocationMode = LegendLocationType.NorthEast;
        /// <summary>
        /// The setter stores the value as given, with no range check.
        /// </summary>
        private int legendLineLength = 40;

        #region 屬性
        /// <summary>X軸標籤文字</summary>
        public string DescriptionX { get { return descriptionX; } set { SetValue(ref descriptionX, value ?? "", "DescriptionX"); } }
        /// <summary>Y軸標籤文字</summary>
        public string DescriptionY { get { return descriptionY; } set { SetValue(ref descriptionY, value ?? "", "DescriptionY"); } }
        /// <summary>標題文字</summary>
        public string Title { get { return title; } set { SetValue(ref title, value ?? "", "Title"); } }

        /// <summary>X軸標籤字型</summary>
        public FontProperty XAxisFontProperty { get { return xAxisFontProperty; } set { SetValue(ref xAxisFontProperty, value, "XAxisFontProperty"); } }
        /// <summary>Y軸標籤字型</summary>
        public FontProperty YAxisFontProperty { get { return yAxisFontProperty; } set { SetValue(ref yAxisFontProperty, value, "YAxisFontProperty"); } }
        /// <summary>標題字型</summary>
        public FontProperty TitleFontProperty { get { return titleFontProperty; } set { SetValue(ref titleFontProperty, value, "TitleFontProperty"); } }
        /// <summary>刻度字型</summary>
        public FontProperty ScaleFontProperty { get { return scaleFontProperty; } set { SetValue(ref scaleFontProperty, value, "ScaleFontProperty"); } }
        /// <summary>圖例字型</summary>
        public FontProperty LegendFontProperty { get { return legendFontProperty; } set { SetValue(ref legendFontProperty, value, "LegendFontProperty"); } }

        /// <summary>X軸標籤背景色</summary>
        public Color XAxisBackColor { get { return xAxisBackColor; } set { SetValue(ref xAxisBackColor, value, "XAxisBackColor"); } }
        /// <summary>X軸標籤框線色</summary>
        public Color XAxisFrameColor { get { return xAxisFrameColor; } set { SetValue(ref xAxisFrameColor, value, "XAxisFrameColor"); } }
        /// <summary>X軸標籤文字色</summary>
        public Color XAxisForeColor { get { return xAxisForeColor; } set { SetValue(ref xAxisForeColor, value, "XAxisForeColor"); } }
        /// <summary>Y軸標籤背景色</summary>
        public Color YAxisBackColor { get { return yAxisBackColor; } set { SetValue(ref yAxisBackColor, value, "YAxisBackColor"); } }
        /// <summary>Y軸標籤框線色</summary>
        public Color YAxisFrameColor { get { return yAxisFrameColor; } set { SetValue(ref yAxisFrameColor, value, "YAxisFrameColor"); } }
        /// <summary>Y軸標籤文字色</summary>
        public Color YAxisForeColor { get { return yAxisForeColor; } set { SetValue(ref yAxisForeColor, value, "YAxisForeColor"); } }
        /// <summary>標題背景色</summary>
        public Color TitleBackColor { get { return titleBackColor; } set { SetValue(ref titleBackColor, value, "TitleBackColor"); } }
        /// <summary>標題框線色</summary>
        public Color TitleFrameColor { get { return titleFrameColor; } set { SetValue(ref titleFrameColor, value, "TitleFrameColor"); } }
        /// <summary>標題文字色</summary>
        public Color TitleForeColor { get { return titleForeColor; } set { SetValue(ref titleForeColor, value, "TitleForeColor"); } }
        /// <summary>繪圖區背景色</summary>
        public Color BackColor { get { return backColor; } set { SetValue(ref backColor, value, "BackColor"); } }
        /// <summary>座標軸與刻度的顏色</summary>
        public Color ScaleColor { get { return scaleColor; } set { SetValue(ref scaleColor, value, "ScaleColor"); } }
        /// <summary>圖例背景色</summary>
        public Color LegendBackColor { get { return legendBackColor; } set { SetValue(ref legendBackColor, value, "LegendBackColor"); } }
        /// <summary>圖例文字色</summary>
        public Color LegendFontColor { get { return legendFontColor; } set { SetValue(ref legendFontColor, value, "LegendFontColor"); } }
        /// <summary>圖例框線色</summary>
        public Color LegendFrameColor { get { return legendFrameColor; } set { SetValue(ref legendFrameColor, value, "LegendFrameColor"); } }

        /// <summary>是否畫X方向的格線</summary>
        public bool DrawGridLineX { get { return drawGridLineX; } set { SetValue(ref drawGridLineX, value, "DrawGridLineX"); } }
        /// <summary>是否畫Y方向的格線</summary>
        public bool DrawGridLineY { get { return drawGridLineY; } set { SetValue(ref drawGridLineY, value, "DrawGridLineY"); } }
        /// <summary>是否畫上方與右方的框線</summary>
        public bool DrawBoxLine { get { return drawBoxLine; } set { SetValue(ref drawBoxLine, value, "DrawBoxLine"); } }
        /// <summary>X軸是否反向</summary>
        public bool IsReverseX { get { return isReverseX; } set { SetValue(ref isReverseX, value, "IsReverseX"); } }
        /// <summary>Y軸是否反向</summary>
        public bool IsReverseY { get { return isReverseY; } set { SetValue(ref isReverseY, value, "IsReverseY"); } }
        /// <summary>是否顯示圖例</summary>
        public bool ShowLegend { get { return showLegend; } set { SetValue(ref showLegend, value, "ShowLegend"); } }
        /// <summary>圖例的排列方向</summary>
        public LegendOrientation LegendOrientationType { get { return legendOrientationType; } set { SetValue(ref legendOrientationType, value, "LegendOrientationType"); } }
        /// <summary>圖例的位置</summary>
        public LegendLocationType LegendLocationMode { get { return legendLocationMode; } set { SetValue(ref legendLocationMode, value, "LegendLocationMode"); } }
        /// <summary>圖例中線條的長度</summary>
        public int LegendLineLength { get { return legendLineLength; } set { SetValue(ref legendLineLength, value, "LegendLineLength"); } }

        /// <summary>所有曲線X的最小值 (沒有資料點時為0)</summary>
        public double MinimumX { get { return GetRange(true, true); } }
        /// <summary>所有曲線X的最大值 (沒有資料點時為0)</summary>
        public double MaximumX { get { return GetRange(true, false); } }
        /// <summary>所有曲線Y的最小值 (沒有資料點時為0)</summary>
        public double MinimumY { get { return GetRange(false, true); } }
        /// <summary>所有曲線Y的最大值 (沒有資料點時為0)</summary>
        public double MaximumY { get { return GetRange(false, false); } }
        #endregion

        private double GetRange(bool bX, bool bMin)
        {
            // Seeding with MaxValue for a minimum, or MinValue for a maximum, lets any real first
            // point replace the seed. Example: X values 3, -1 and 5 give a minimum of 3, then -1,
            // and -1 is returned.
            double result = bMin ? double.MaxValue : double.MinValue;
            bool bFound = false;
            foreach (Series series in this)
            {
                for (int i = 0; i < series.Count; i++)
                {
                    double value = bX ? series[i].X : series[i].Y;
                    // Comparisons with NaN are false, so NaN points never become the result. If
                    // every point is NaN, the seed itself is returned.
                    if (bMin ? value < result : value > result)
                    {
                        result = value;
                    }
                    bFound = true;
                }
            }
            // With no points in any series, 0 is returned for both the minimum and the maximum, so
            // an empty chart reports a zero-width range.
            return bFound ? result : 0;
        }

        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            // Strings compare by content and Color by its own equality, so reassigning the same
            // value raises nothing.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that a listener removed by another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region 追蹤曲線的變更
        protected override void OnItemAdded(ListItemChangedEventArgs e)
        {
            // The new series is subscribed before the base implementation runs.
            TrackSeries(this[e.ItemIndex]);
            base.OnItemAdded(e);
        }

        protected override void OnRangeAdded(ListRangeChangedEventArgs e)
        {
            // Covers indexes StartIndex through StartIndex + Count - 1. With a Count of 0, nothing
            // is tracked.
            for (int i = e.StartIndex; i < e.StartIndex + e.Count; i++)
            {
                TrackSeries(this[i]);
            }
            base.OnRangeAdded(e);
        }

        private void TrackSeries(Series series)
        {
            // Removing first keeps at most one subscription per series, even if the same series is
            // added twice or re-added after removal.
            series.PropertyChanged -= Series_PropertyChanged;
            series.PropertyChanged += Series_PropertyChanged;
        }

        /// <summary>
        /// 曲線屬性變更時, 以該曲線的索引引發ItemModified; 已移出集合的曲線不再追蹤
        /// </summary>
        private void Series_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Series series = (Series)sender;
            // IndexOf finds the first occurrence, so a series held at several positions is
            // reported at its lowest index only.
            int index = IndexOf(series);
            if (index == -1)
            {
                // A series no longer in the list is unsubscribed on its next change, and that
                // change is dropped. Removed series stay subscribed until then.
                series.PropertyChanged -= Series_PropertyChanged;
                return;
            }
            OnItemModified(new ListItemChangedEventArgs(index));
        }

        public void OnDeserialization(object sender)
        {
            // Goes through TrackSeries, so calling this again does not double any subscription.
            foreach (Series series in this)
            {
                TrackSeries(series);
            }
        }
        #endregion
    }
}
