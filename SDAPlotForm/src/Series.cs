/*
 * Holds a copy of an array of data points together with a line name, color, dash style and width,
 * raising a property-change notification only when a style value really changes. Lookups by X go
 * through an index array, built on first use, that orders the points by X. IndexOf returns, and
 * GetSortedValue takes, positions in that sorted order rather than in the stored array. The sorted
 * index is marked NonSerialized, so after deserialization it starts as null and is rebuilt on the
 * next lookup.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using EUClass;
using SDAClass;

namespace SDAPlotForm
{
    /// <summary>
    /// 曲線: 一組資料點與線條的樣式, 樣式變更時通知所屬的Chart
    /// </summary>
    [Serializable()]
    public class Series : PropertyChangeTrackingObject
    {
        private PointD[] points;
        [NonSerialized()]
        private int[] sortedIndex;      //依X值排序後的資料點索引
        private string lineName = "";
        private Color lineColor = Color.Blue;
        private DashStyle lineStyle = DashStyle.Solid;
        private int lineWidth = 1;

        /// <summary>
        /// 建構子, 複製傳入的資料點
        /// </summary>
        public Series(PointD[] _points)
        {
            // Cloning the array means later writes to the caller's array do not reach the series;
            // a null argument throws here.
            points = (PointD[])_points.Clone();
        }

        /// <summary>
        /// 資料點數目
        /// </summary>
        public int Count
        {
            get { return points.Length; }
        }

        /// <summary>
        /// 取得指定位置的資料點
        /// </summary>
        public PointD this[int index]
        {
            get { return points[index]; }
        }

        /// <summary>
        /// 曲線名稱
        /// </summary>
        public string LineName
        {
            get { return lineName; }
            set
            {
                // Null is stored as the empty string, so LineName never returns null, and setting
                // null on an empty name raises no notification.
                if (value == null)
                {
                    value = "";
                }
                if (lineName != value)
                {
                    lineName = value;
                    OnPropertyChanged("LineName");
                }
            }
        }

        /// <summary>
        /// 線條顏色
        /// </summary>
        public Color LineColor
        {
            get { return lineColor; }
            set
            {
                // ARGB values are compared, so Color.Blue and Color.FromArgb(255, 0, 0, 255) count
                // as equal and swapping one for the other raises nothing.
                if (lineColor.ToArgb() != value.ToArgb())
                {
                    lineColor = value;
                    OnPropertyChanged("LineColor");
                }
            }
        }

        /// <summary>
        /// 線條樣式
        /// </summary>
        public DashStyle LineStyle
        {
            get { return lineStyle; }
            set
            {
                if (lineStyle != value)
                {
                    lineStyle = value;
                    OnPropertyChanged("LineStyle");
                }
            }
        }

        /// <summary>
        /// 線條寬度
        /// </summary>
        public int LineWidth
        {
            get { return lineWidth; }
            set
            {
                if (lineWidth != value)
                {
                    lineWidth = value;
                    OnPropertyChanged("LineWidth");
                }
            }
        }

        /// <summary>
        /// 找出X值最接近p的資料點(X相同時取Y最接近者), 把p改為該點, 傳回它依X排序後的索引; 沒有資料點時傳回-1
        /// </summary>
        public int IndexOf(ref PointD p)
        {
            int[] order = GetSortedIndex();
            int result = -1;
            // Both best distances start at double.MaxValue, so the first point at a finite
            // distance is taken, and only a strictly smaller distance replaces it.
            double bestX = double.MaxValue, bestY = double.MaxValue;
            for (int i = 0; i < order.Length; i++)
            {
                PointD d = points[order[i]];
                double dx = Math.Abs(d.X - p.X), dy = Math.Abs(d.Y - p.Y);
                // X distance decides first and Y distance breaks ties. Example: points (0,5),
                // (2,1), (2,3) and p = (1.9,2.5) give dx 1.9, 0.1, 0.1; the two 0.1 ties compare
                // dy 1.5 against 0.5, so (2,3) wins at sorted index 2.
                if (dx < bestX || (dx == bestX && dy < bestY))
                {
                    bestX = dx;
                    bestY = dy;
                    result = i;
                }
            }
            if (result != -1)
            {
                // p is overwritten with the stored point, so the caller gets the point's exact
                // coordinates along with its index.
                p = points[order[result]];
            }
            return result;
        }

        /// <summary>
        /// 取得依X值排序後第index個資料點
        /// </summary>
        public PointD GetSortedValue(int index)
        {
            // index is a sorted position, such as one returned by IndexOf; an index outside
            // 0..Count-1 throws.
            return points[GetSortedIndex()[index]];
        }

        private int[] GetSortedIndex()
        {
            // Built once and then reused; points is only assigned in the constructor, so the
            // cached order stays valid.
            if (sortedIndex == null)
            {
                int[] order = new int[points.Length];
                for (int i = 0; i < order.Length; i++)
                {
                    order[i] = i;
                }
                //X相同時保持原來的順序
                Array.Sort(order, (a, b) => points[a].X != points[b].X ? points[a].X.CompareTo(points[b].X) : a.CompareTo(b));
                sortedIndex = order;
            }
            return sortedIndex;
        }
    }
}
