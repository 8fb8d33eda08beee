/*
 * Keeps an ordered list of Chart objects that rejects duplicates and relays each member chart's
 * own change notifications as collection-level events. When the base list reports an item or a
 * range added, the collection subscribes to that chart's ItemModified, ListModified and
 * PropertyChanged. Each removal path unsubscribes before handing the removal to the base. After
 * deserialization the same three subscriptions are rebuilt, because the delegates are not
 * serialized. The chart handlers look up the sender's current index under SyncRoot and raise
 * ChartPropertyChanged or ChartSeriesCountChanged plus ItemModified, which in turn raises the base
 * ListModified as a single-item change.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using EUClass;

namespace SDAPlotForm
{
    [Serializable()]
    public partial class ChartCollection : EUClass.ListWithEvents<Chart>, IDeserializationCallback
    {
        /// <summary>
        /// Hides the base indexer with a getter only, so elements cannot be replaced through a
        /// ChartCollection-typed reference. Such a replacement would skip the duplicate check and
        /// the event wiring that Add, Insert and the removal overrides perform.
        /// </summary>
        public new Chart this[int index]
        {
            get
            {
                return base[index];
            }
        }

        /// <summary>
        /// Detaches the three handlers only when the chart is present, so a chart that was never
        /// added is not touched, while the removal itself is still left to the base, whose result
        /// is returned. Both steps run inside one lock, so another thread cannot remove the same
        /// chart between the check and the base call.
        /// </summary>
        public override bool Remove(Chart item)
        {
            lock (SyncRoot)
            {
                if (Contains(item))
                {
                    item.ItemModified -= new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                    item.ListModified -= new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                    item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
                }
                return base.Remove(item);
            }
        }

        /// <summary>
        /// Always throws (the message forbids calling RemoveAll), so predicate-based removal is
        /// unavailable. Charts must leave through Remove, RemoveAt, RemoveRange or Clear, each of
        /// which unhooks the removed charts' handlers.
        /// </summary>
        public override int RemoveAll(Predicate<Chart> match)
        {
            throw new ApplicationException("禁止呼叫ChartCollection的RemoveAll方法");
        }

        /// <summary>
        /// Unhooks before calling the base, because after removal the chart is no longer reachable
        /// at that index. An out-of-range index skips the unhooking and is passed to the base
        /// unchanged.
        /// </summary>
        public override void RemoveAt(int index)
        {
            lock (SyncRoot)
            {
                if ((index >= 0) && (index < Count))
                {
                    this[index].ItemModified -= new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                    this[index].ListModified -= new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                    this[index].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
                }
                base.RemoveAt(index);
            }
        }

        public override void RemoveRange(int index, int count)
        {
            lock (SyncRoot)
            {
                if ((index >= 0) && (index < Count))
                {
                    // The loop end is clamped to Count so that only existing charts are unhooked:
                    // index 2 and count 5 with Count 4 unhook charts 2 and 3. The base call still
                    // receives the original index and count.
                    int endIndex = index + count;
                    if (endIndex > Count)
                    {
                        endIndex = Count;
                    }
                    for (int i = index; i < endIndex; i++)
                    {
                        this[i].ItemModified -= new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                        this[i].ListModified -= new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                        this[i].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
                    }

                }
                base.RemoveRange(index, count);
            }
        }

        public override void Clear()
        {
            lock (SyncRoot)
            {
                // Unhooks every chart before the base empties the list, so no former member keeps
                // forwarding its changes to this collection.
                foreach (Chart item in this)
                {
                    item.ItemModified -= new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                    item.ListModified -= new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                    item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
                }
                base.Clear();
            }

        }

        public override void Add(Chart item)
        {
            lock (SyncRoot)
            {
                // A chart already in the list makes Add throw (chart cannot be added twice), and
                // the list is left unchanged. Subscriptions are not attached here but in
                // OnItemAdded.
                if (Contains(item))
                {
                    throw new ApplicationException("圖表不可重複加入!");
                }
                base.Add(item);
            }
        }

        public override void Insert(int index, Chart item)
        {
            lock (SyncRoot)
            {
                if (Contains(item))
                {
                    throw new ApplicationException("圖表不可重複加入!");
                }
                base.Insert(index, item);
            }
        }

        public override void InsertRange(int index, IEnumerable<Chart> collection)
        {
            lock (SyncRoot)
            {
                // Collects the incoming charts so that a chart repeated within the argument is
                // caught as well as one already in the list: inserting [a, b, a] throws at the
                // second a. Every check finishes before base.InsertRange runs, so a rejected batch
                // inserts nothing. The argument is enumerated twice, once here and once by the
                // base.
                List<Chart> added = new List<Chart>();
                foreach (Chart item in collection)
                {
                    if (Contains(item) || added.Contains(item))
                    {
                        throw new ApplicationException("圖表不可重複加入!");
                    }
                    added.Add(item);
                }
                base.InsertRange(index, collection);
            }
        }


        #region event handler
        #region protected method
        /// <summary>
        /// Subscribes the chart now at e.ItemIndex to its three notifications before passing the
        /// event on, so listeners of the added event already see a wired chart.
        /// </summary>
        protected override void OnItemAdded(ListItemChangedEventArgs e)
        {
            this[e.ItemIndex].ItemModified += new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
            this[e.ItemIndex].ListModified += new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
            this[e.ItemIndex].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
            base.OnItemAdded(e);
        }

        /// <summary>
        /// Wires e.Count consecutive charts starting at e.StartIndex: StartIndex 3 with Count 2
        /// hooks charts 3 and 4.
        /// </summary>
        protected override void OnRangeAdded(ListRangeChangedEventArgs e)
        {
            int i = e.StartIndex;
            int j = e.Count;
            while (j > 0)
            {
                this[i].ItemModified += new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                this[i].ListModified += new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                this[i].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
                j--;
                i++;
            }
            base.OnRangeAdded(e);
        }
        #endregion
        #region Chart event
        /// <summary>
        /// Raises two events in order: ChartPropertyChanged with the property name, then
        /// ItemModified tagged ChartProperty at the chart's current index. A sender no longer in
        /// the list, where IndexOf returns -1, raises nothing.
        /// </summary>
        private void Chart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            lock (SyncRoot)
            {
                Chart oldChart = (Chart)sender;
                int index = IndexOf(oldChart);
                if (index != -1)
                {
                    OnChartPropertyChanged(new ChartPropertyChangedEventArgs(oldChart, e.PropertyName));
                    OnItemModified(new ChartModifiedEventArgs(oldChart, ChartModification.ChartProperty, index));
                }
            }
        }

        /// <summary>
        /// Reports a change to a series' content as ItemModified tagged SeriesProperty at the
        /// chart's index; no dedicated chart event is raised for this case.
        /// </summary>
        private void Chart_ItemModified(object sender, ListWithEvents<Series>.ListItemChangedEventArgs e)
        {
            lock (SyncRoot)
            {
                Chart oldChart = (Chart)sender;
                int index = IndexOf(oldChart);
                if (index != -1)
                {
                    OnItemModified(new ChartModifiedEventArgs(oldChart, ChartModification.SeriesProperty, index));
                }
            }
        }

        /// <summary>
        /// 圖表的曲線數目變更時(加入、移除), 引發ChartSeriesCountChanged; 曲線內容的變更由Chart_ItemModified處理
        /// </summary>
        private void Chart_ListModified(object sender, ListWithEvents<Series>.ListModifiedEventArgs e)
        {
            // This check runs before the lock is taken, so item-level series changes cost neither
            // a lock nor an index lookup here.
            if (e.Modification == ListWithEvents<Series>.ModificationType.ListItem)
            {
                return;
            }
            lock (SyncRoot)
            {
                Chart oldChart = (Chart)sender;
                int index = IndexOf(oldChart);
                if (index != -1)
                {
                    // A series count change raises ChartSeriesCountChanged first, then
                    // ItemModified tagged SeriesCount.
                    OnChartSeriesCountChanged(new ChartEventArgs(oldChart));
                    OnItemModified(new ChartModifiedEventArgs(oldChart, ChartModification.SeriesCount, index));
                }
            }
        }
        #endregion


        #endregion


        #region event and call event
        /// <summary>
        /// The event fields are excluded from serialization, so subscribers are not written out
        /// with the collection. OnDeserialization restores only the chart subscriptions, not
        /// subscribers to these events.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler<ChartModifiedEventArgs> ItemModified;
        [field: NonSerialized()]
        public event EventHandler<ChartPropertyChangedEventArgs> ChartPropertyChanged;
        [field: NonSerialized()]
        public event EventHandler<ChartEventArgs> ChartSeriesCountChanged;

        /// <summary>
        /// Tells ItemModified listeners which handler produced the change. ChartProperty comes from
        /// a chart property change, SeriesProperty from a series' content, and SeriesCount from a
        /// series being added or removed.
        /// </summary>
        public enum ChartModification
        {
            ChartProperty, SeriesProperty, SeriesCount
        }

        public class ChartEventArgs : EventArgs
        {
            private Chart chart;

            public Chart Chart
            {
                get
                {
                    return this.chart;
                }
            }

            public ChartEventArgs(Chart _chart)
            {
                this.chart = _chart;
            }
        }

        public class ChartPropertyChangedEventArgs : ChartEventArgs
        {
            private string propertyName;

            public string PropertyName
            {
                get
                {
                    return this.propertyName;
                }
            }
            public ChartPropertyChangedEventArgs(Chart _chart, string _propertyName)
                : base(_chart)
            {
                this.propertyName = _propertyName;
            }
        }


        public class ChartModifiedEventArgs : ChartEventArgs
        {
            /// <summary>
            /// Which kind of chart change this event reports.
            /// </summary>
            private ChartCollection.ChartModification modification;
            /// <summary>
            /// The chart's position in the collection at the moment the event was raised, found
            /// with IndexOf.
            /// </summary>
            private int itemIndex;

            public ChartCollection.ChartModification Modification
            {
                get
                {
                    return this.modification;
                }
            }

            public int ItemIndex
            {
                get
                {
                    return this.itemIndex;
                }
            }

            public ChartModifiedEventArgs(Chart _chart, ChartCollection.ChartModification _modification, int _itemIndex)
                : base(_chart)
            {
                this.modification = _modification;
                this.itemIndex = _itemIndex;
            }
        }

 


        protected virtual void OnChartPropertyChanged(ChartPropertyChangedEventArgs e)
        {
            // While IsSuppressEvents is true, the event is dropped rather than queued.
            if (IsSuppressEvents)
            {
                return;
            }
            if (ChartPropertyChanged != null)
            {
                ChartPropertyChanged(this, e);
            }
        }

        protected virtual void OnChartSeriesCountChanged(ChartEventArgs e)
        {
            if (IsSuppressEvents)
            {
                return;
            }
            if (ChartSeriesCountChanged != null)
            {
                ChartSeriesCountChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// After ItemModified, the same chart is reported through the base ListModified as a
        /// one-item ListItem change at e.ItemIndex, so listeners of the generic list event also see
        /// chart changes. While events are suppressed, neither event fires.
        /// </summary>
        protected virtual void OnItemModified(ChartModifiedEventArgs e)
        {
            if (IsSuppressEvents)
            {
                return;
            }
            if (ItemModified != null)
            {
                ItemModified(this, e);
            }
            OnListModified(new ListModifiedEventArgs(ModificationType.ListItem, e.ItemIndex, 1));
        }


        /// <summary>
        /// Restores the three subscriptions on each chart present at this point, since the
        /// delegates linking charts to this collection were not serialized.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            foreach (Chart item in this)
            {
                item.ItemModified += new EventHandler<ListWithEvents<Series>.ListItemChangedEventArgs>(Chart_ItemModified);
                item.ListModified += new EventHandler<ListWithEvents<Series>.ListModifiedEventArgs>(Chart_ListModified);
                item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Chart_PropertyChanged);
            }
        }


    }
}
