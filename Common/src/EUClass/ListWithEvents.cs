/*
 * Wraps a List<T> and raises ListModified after each change, giving the kind of change, the start
 * index and the count. Add and Insert go through OnItemAdded, InsertRange and AddRange go through
 * OnRangeAdded, and both of these end in OnListModified, which is the single point where the
 * IsSuppressEvents flag is checked. Methods that change the list lock on SyncRoot and raise their
 * events inside that lock. Reads such as the indexer, Count, Contains, IndexOf and enumeration do
 * not lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EUClass
{
    /// <summary>
    /// 會在項目增加、移除或更新時引發事件的集合
    /// </summary>
    [Serializable()]
    public class ListWithEvents<T> : IEnumerable<T>
    {
        /// <summary>
        /// Only the items are serialized. The lock object, the suppression flag and the event
        /// subscribers are marked NonSerialized, so after deserialization there are no subscribers,
        /// events are not suppressed and the lock object is created again when first needed.
        /// </summary>
        private List<T> list = new List<T>();
        [NonSerialized()]
        private object syncRoot;
        [NonSerialized()]
        private bool bSuppressEvents;

        #region 事件
        /// <summary>
        /// 集合內容變更時的事件
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler<ListModifiedEventArgs> ListModified;
        /// <summary>
        /// 集合項目內容更新時的事件
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler<ListItemChangedEventArgs> ItemModified;
        #endregion

        #region 屬性
        /// <summary>
        /// 同步存取集合用的物件
        /// </summary>
        public object SyncRoot
        {
            get
            {
                if (syncRoot == null)
                {
                    // When two threads race here, CompareExchange stores only the first new
                    // object, and both threads return that same stored object.
                    System.Threading.Interlocked.CompareExchange(ref syncRoot, new object(), null);
                }
                return syncRoot;
            }
        }

        /// <summary>
        /// 是否暫停引發事件
        /// </summary>
        public bool IsSuppressEvents
        {
            get
            {
                return bSuppressEvents;
            }
            set
            {
                // While this is true, every change happens silently, and setting it back to false
                // raises nothing for the changes that were missed.
                bSuppressEvents = value;
            }
        }

        /// <summary>
        /// 集合的項目數
        /// </summary>
        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// 取得指定位置的項目
        /// </summary>
        public T this[int index]
        {
            get
            {
                return list[index];
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 在集合尾端加入項目
        /// </summary>
        public virtual void Add(T item)
        {
            lock (SyncRoot)
            {
                list.Add(item);
                // The new item's index is Count - 1, read inside the lock so no other change can
                // come in between.
                OnItemAdded(new ListItemChangedEventArgs(list.Count - 1));
            }
        }

        /// <summary>
        /// 在集合尾端加入多個項目
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            // This uses InsertRange at the end, so the whole batch raises one RangeAdded event
            // rather than one event per item.
            InsertRange(Count, collection);
        }

        /// <summary>
        /// 在指定位置插入項目
        /// </summary>
        public virtual void Insert(int index, T item)
        {
            lock (SyncRoot)
            {
                list.Insert(index, item);
                OnItemAdded(new ListItemChangedEventArgs(index));
            }
        }

        /// <summary>
        /// 在指定位置插入多個項目
        /// </summary>
        public virtual void InsertRange(int index, IEnumerable<T> collection)
        {
            lock (SyncRoot)
            {
                // An IEnumerable has no count, so the number added is the change in size. For
                // example, 3 items plus 2 inserted at index 1 gives 5 - 3 = 2 and RangeAdded(1,
                // 2). An empty collection raises no event.
                int oldCount = list.Count;
                list.InsertRange(index, collection);
                int count = list.Count - oldCount;
                if (count > 0)
                {
                    OnRangeAdded(new ListRangeChangedEventArgs(index, count));
                }
            }
        }

        /// <summary>
        /// 移除項目, 有移除時傳回true
        /// </summary>
        public virtual bool Remove(T item)
        {
            lock (SyncRoot)
            {
                // Only the first equal item is removed. When nothing matches, false is returned
                // and no event is raised.
                int index = list.IndexOf(item);
                if (index == -1)
                {
                    return false;
                }
                list.RemoveAt(index);
                OnListModified(new ListModifiedEventArgs(ModificationType.ItemRemoved, index, 1));
                return true;
            }
        }

        /// <summary>
        /// 移除所有符合條件的項目, 傳回移除的數目
        /// </summary>
        public virtual int RemoveAll(Predicate<T> match)
        {
            lock (SyncRoot)
            {
                int count = 0;
                // The loop goes backward so that removing item i does not shift the items not yet
                // checked. Each match goes through RemoveAt and raises its own ItemRemoved event;
                // the lock is already held, and Monitor allows the same thread to take it again.
                // For example, [a, b, a] matched on a removes index 2 and then index 0, and
                // returns 2.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (match(list[i]))
                    {
                        RemoveAt(i);
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// 移除指定位置的項目
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            lock (SyncRoot)
            {
                list.RemoveAt(index);
                OnListModified(new ListModifiedEventArgs(ModificationType.ItemRemoved, index, 1));
            }
        }

        /// <summary>
        /// 移除指定範圍的項目
        /// </summary>
        public virtual void RemoveRange(int index, int count)
        {
            lock (SyncRoot)
            {
                // List<T>.RemoveRange throws on a bad range before any event. A count of 0 removes
                // nothing and raises nothing.
                list.RemoveRange(index, count);
                if (count > 0)
                {
                    OnListModified(new ListModifiedEventArgs(ModificationType.RangeRemoved, index, count));
                }
            }
        }

        /// <summary>
        /// 清除所有項目
        /// </summary>
        public virtual void Clear()
        {
            lock (SyncRoot)
            {
                int count = list.Count;
                list.Clear();
                // Cleared is raised even when the list was already empty, with a count of 0.
                OnListModified(new ListModifiedEventArgs(ModificationType.Cleared, 0, count));
            }
        }

        /// <summary>
        /// 是否包含項目
        /// </summary>
        public bool Contains(T item)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// 取得項目的索引, 不存在時傳回-1
        /// </summary>
        public int IndexOf(T item)
        {
            return list.IndexOf(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // This returns the inner list's own enumerator, so changing the collection while it is
            // being enumerated makes List<T> throw InvalidOperationException.
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
        #endregion

        #region 引發事件的方法
        /// <summary>
        /// 項目加入集合後呼叫
        /// </summary>
        protected virtual void OnItemAdded(ListItemChangedEventArgs e)
        {
            // Overrides of OnItemAdded or OnRangeAdded must call the base method, or ListModified
            // is not raised for additions.
            OnListModified(new ListModifiedEventArgs(ModificationType.ItemAdded, e.ItemIndex, 1));
        }

        /// <summary>
        /// 範圍項目加入集合後呼叫
        /// </summary>
        protected virtual void OnRangeAdded(ListRangeChangedEventArgs e)
        {
            OnListModified(new ListModifiedEventArgs(ModificationType.RangeAdded, e.StartIndex, e.Count));
        }

        /// <summary>
        /// 集合內容變更時呼叫
        /// </summary>
        protected virtual void OnListModified(ListModifiedEventArgs e)
        {
            if (bSuppressEvents)
            {
                return;
            }
            // The delegate is copied to a local so that a handler removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            EventHandler<ListModifiedEventArgs> handler = ListModified;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 集合項目內容更新時呼叫
        /// </summary>
        protected virtual void OnItemModified(ListItemChangedEventArgs e)
        {
            // When events are suppressed, both ItemModified and the ListModified that follows are
            // skipped.
            if (bSuppressEvents)
            {
                return;
            }
            EventHandler<ListItemChangedEventArgs> handler = ItemModified;
            if (handler != null)
            {
                handler(this, e);
            }
            // An item update raises ItemModified first and then the general ListModified with the
            // ListItem kind and a count of 1.
            OnListModified(new ListModifiedEventArgs(ModificationType.ListItem, e.ItemIndex, 1));
        }
        #endregion

        #region 事件參數
        /// <summary>
        /// 集合變更的種類
        /// </summary>
        public enum ModificationType
        {
            /// <summary>項目內容更新</summary>
            ListItem,
            /// <summary>加入一個項目</summary>
            ItemAdded,
            /// <summary>加入多個項目</summary>
            RangeAdded,
            /// <summary>移除一個項目</summary>
            ItemRemoved,
            /// <summary>移除多個項目</summary>
            RangeRemoved,
            /// <summary>清除所有項目</summary>
            Cleared
        }

        /// <summary>
        /// 單一項目變更的事件參數
        /// </summary>
        public class ListItemChangedEventArgs : EventArgs
        {
            private int itemIndex;

            public int ItemIndex
            {
                get
                {
                    return itemIndex;
                }
            }

            public ListItemChangedEventArgs(int _itemIndex)
            {
                itemIndex = _itemIndex;
            }
        }

        /// <summary>
        /// 範圍項目變更的事件參數
        /// </summary>
        public class ListRangeChangedEventArgs : EventArgs
        {
            private int startIndex;
            private int count;

            public int StartIndex
            {
                get
                {
                    return startIndex;
                }
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public ListRangeChangedEventArgs(int _startIndex, int _count)
            {
                startIndex = _startIndex;
                count = _count;
            }
        }

        /// <summary>
        /// 集合變更的事件參數
        /// </summary>
        public class ListModifiedEventArgs : EventArgs
        {
            /// <summary>
            /// StartIndex and Count describe the range in the list as it was just before the change
            /// for removals and clears, and as it is just after the change for additions.
            /// </summary>
            private ModificationType modification;
            private int startIndex;
            private int count;

            public ModificationType Modification
            {
                get
                {
                    return modification;
                }
            }

            public int StartIndex
            {
                get
                {
                    return startIndex;
                }
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public ListModifiedEventArgs(ModificationType _modification, int _startIndex, int _count)
            {
                modification = _modification;
                startIndex = _startIndex;
                count = _count;
            }
        }
        #endregion
    }
}
