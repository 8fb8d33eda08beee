/*
 * Holds a caption, a background colour, a layout grid size and a chart collection, and raises a
 * change event for each. The caption, colour and grid setters raise their event only when the
 * stored value actually changes. The chart collection's four events are re-raised with this figure
 * as the sender. The constructor hooks those collection events, and OnDeserialization hooks them
 * again because the event fields of both the figure and the collection are excluded from
 * serialization.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using EUClass;
namespace SDAPlotForm
{
    [Serializable()]
    public class Figure: IDeserializationCallback
    {
        private string text = "";
        private Color backColor = SystemColors.Control;
        private Size cellRange = new Size(1, 1);
        /// <summary>
        /// Created once per instance and exposed only through a getter, so the subscriptions made
        /// in the constructor stay attached to the same collection.
        /// </summary>
        private ChartCollection charts = new ChartCollection();

        public string Text
        {
            get { return text; }
            set { 
                // Assigning text equal to the current value raises nothing; a null value is stored
                // like any other string.
                if (text != value)
                {
                    text = value;
                    if (TextChanged != null)
                    {
                        TextChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Color BackColor
        {
            get { return backColor; }
            set {
                // Any colour whose ARGB equals Transparent is ignored silently, so the background
                // keeps its value and no event fires.
                if (value.ToArgb() == Color.Transparent.ToArgb())
                {
                    return;
                }
                // Colours are compared by ARGB value, so a named colour and an unnamed colour with
                // the same components count as equal and raise nothing.
                if (backColor.ToArgb() != value.ToArgb())
                {
                    backColor = value;
                    if (BackColorChanged != null)
                    {
                        BackColorChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Size CellRange
        {
            get { return cellRange; }
            set {
                // Each dimension is clamped to at least 1 before the comparison. Setting (0, 3)
                // when the current range is (1, 3) stores nothing and raises nothing, while (0, 3)
                // over (2, 2) stores (1, 3).
                if (value.Width < 1)
                {
                    value.Width = 1;
                }
                if (value.Height < 1)
                {
                    value.Height = 1;
                }
                if (cellRange != value)
                {
                    Size oldSize = cellRange;
                    cellRange = value;
                    if (CellRangeChanged != null)
                    {
                        // The event carries both the previous and the clamped new range.
                        CellRangeChanged(this, new CellRangeChangedEventArgs(oldSize, cellRange));
                    }
                }
            }
        }

        public ChartCollection Charts
        {
            get { 
                return charts; 
            }
        }

        /// <summary>
        /// Subscribes to the collection's four events so that each one is re-raised through the
        /// matching figure event.
        /// </summary>
        public Figure()
        {
            charts.ListModified += new EventHandler<ListWithEvents<Chart>.ListModifiedEventArgs>(charts_ListModified);
            charts.ItemModified += new EventHandler<ChartCollection.ChartModifiedEventArgs>(charts_ItemModified);
            charts.ChartPropertyChanged += new EventHandler<ChartCollection.ChartPropertyChangedEventArgs>(charts_ChartPropertyChanged);
            charts.ChartSeriesCountChanged += new EventHandler<ChartCollection.ChartEventArgs>(charts_ChartSeriesCountChanged);
        }

        #region event notification
        #region CallEvent
        //圖表集合相關
        [field: NonSerialized()]
        internal event EventHandler<ListWithEvents<Chart>.ListModifiedEventArgs> ChartCollectionModified;
        [field: NonSerialized()]
        internal event EventHandler<ChartCollection.ChartModifiedEventArgs> ChartCollectionItemModified;
        [field: NonSerialized()]
        internal event EventHandler<ChartCollection.ChartPropertyChangedEventArgs> ChartCollectionItemPropertyChanged;
        [field: NonSerialized()]
        internal event EventHandler<ChartCollection.ChartEventArgs> ChartCollectionItemSeriesCountChanged;
        //標簽相關
        [field: NonSerialized()]
        internal event EventHandler TextChanged;
        [field: NonSerialized()]
        internal event EventHandler BackColorChanged;
        //布局格網相關
        [field: NonSerialized()]
        internal event EventHandler<CellRangeChangedEventArgs> CellRangeChanged;
        #endregion
        #region EventHandler
        /// <summary>
        /// Re-raises the event with the figure as sender and passes the collection's event
        /// arguments through unchanged; the other three handlers below follow the same pattern.
        /// </summary>
        private void charts_ItemModified(object sender, ChartCollection.ChartModifiedEventArgs e)
        {
            if (ChartCollectionItemModified != null)
            {
                ChartCollectionItemModified(this, e);
            }
        }

        private void charts_ListModified(object sender, ListWithEvents<Chart>.ListModifiedEventArgs e)
        {
            if (ChartCollectionModified != null)
            {
                ChartCollectionModified(this, e);
            }
        }

        private void charts_ChartPropertyChanged(object sender, ChartCollection.ChartPropertyChangedEventArgs e)
        {
            if (ChartCollectionItemPropertyChanged != null)
            {
                ChartCollectionItemPropertyChanged(this, e);
            }
        }

        private void charts_ChartSeriesCountChanged(object sender, ChartCollection.ChartEventArgs e)
        {
            if (ChartCollectionItemSeriesCountChanged != null)
            {
                ChartCollectionItemSeriesCountChanged(this, e);
            }
        }

        /// <summary>
        /// Event arguments for CellRangeChanged, holding the grid size before and after the change.
        /// </summary>
        internal class CellRangeChangedEventArgs : EventArgs
        {
            private Size oldCellRange;
            private Size newCellRange;

            public Size OldCellRange
            {
                get { return this.oldCellRange; }
            }

            public Size NewCellRange
            {
                get { return this.newCellRange; }
            }

            public CellRangeChangedEventArgs(Size _oldCellRange, Size _newCellRange)
            {
                this.oldCellRange = _oldCellRange;
                this.newCellRange = _newCellRange;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// After deserialization the charts collection has no subscribers from this figure, because
        /// those delegates live in non-serialized event fields. Until this method runs, chart
        /// changes are not forwarded.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            charts.ListModified += new EventHandler<ListWithEvents<Chart>.ListModifiedEventArgs>(charts_ListModified);
            charts.ItemModified += new EventHandler<ChartCollection.ChartModifiedEventArgs>(charts_ItemModified);
            charts.ChartPropertyChanged += new EventHandler<ChartCollection.ChartPropertyChangedEventArgs>(charts_ChartPropertyChanged);
            charts.ChartSeriesCountChanged += new EventHandler<ChartCollection.ChartEventArgs>(charts_ChartSeriesCountChanged);
        }
    }
}
