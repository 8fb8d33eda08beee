/*
 * Relays changes from the Channel objects it holds as modification notices on the collection. When
 * channels are added, the add hooks subscribe Channel_Modified to each channel's ValueAdded,
 * ValueCleared and PropertyChanged events. Each removal path unsubscribes before calling the base
 * removal. Channel_Modified looks up the sender's index and raises OnItemModified with it.
 * RemoveAll throws, and removal and relay lock the collection's SyncRoot.
 */
using System;

namespace Oscilloscope
{
    // 波器通道集合
    [Serializable()]
    public class ChannelCollection : EUClass.ListWithEvents<Channel>
    {
        /// <summary>
        /// 移除項目時的跟蹤觸發
        /// </summary>
        public override bool Remove(Channel item)
        {
            // The base result is kept so it can be returned after the lock is released.
            bool rtnValue;
            lock (SyncRoot)
            {
                // 判斷是否存在集合里
                if (Contains(item))
                {
                    // Each add subscribes again, so a channel listed twice holds two subscriptions
                    // and each removal drops one.
                    item.ValueAdded -= Channel_Modified;
                    item.ValueCleared -= Channel_Modified;
                    item.PropertyChanged -= Channel_Modified;
                }
                // 移除項目
                rtnValue = base.Remove(item);
            }
            return rtnValue;
        }

        /// <summary>
        /// 禁止呼叫移除動作
        /// </summary>
        public override int RemoveAll(Predicate<Channel> match)
        {
            // Blocking predicate removal means every removal goes through an override that
            // unsubscribes.
            throw new ApplicationException("禁止呼叫ChannelCollection的RemoveAll方法");
        }

        /// <summary>
        /// 移除指定位置的項目
        /// </summary>
        public override void RemoveAt(int index)
        {
            lock (SyncRoot)
            {
                // The range check only guards unsubscribing; an out-of-range index is still passed
                // to base.RemoveAt.
                if (index >= 0 && index < Count)
                {
                    this[index].ValueAdded -= Channel_Modified;
                    this[index].ValueCleared -= Channel_Modified;
                    this[index].PropertyChanged -= Channel_Modified;
                }
                base.RemoveAt(index);
            }
        }
        /// <summary>
        /// 移除指定範圍的項目
        /// </summary>
        public override void RemoveRange(int index, int count)
        {
            lock (SyncRoot)
            {
                if (index >= 0 && index < Count)
                {
                    // The end is clamped to Count, so index 2, count 5 with Count 4 unsubscribes
                    // items 2 and 3, while base.RemoveRange still gets the original arguments.
                    int endIndex = index + count;
                    if (endIndex > Count)
                        endIndex = Count;
                    for (var i = index; i < endIndex; i++)
                    {
                        this[i].ValueAdded -= Channel_Modified;
                        this[i].ValueCleared -= Channel_Modified;
                        this[i].PropertyChanged -= Channel_Modified;
                    }
                }
                base.RemoveRange(index, count);
            }
        }

        /// <summary>
        /// 清除集合裡的所有項目
        /// </summary>
        public override void Clear()
        {
            lock (SyncRoot)
            {
                // Handlers are detached while the channels are still listed, before base.Clear
                // empties the list.
                foreach (var ch in this)
                {
                    ch.ValueAdded -= Channel_Modified;
                    ch.ValueCleared -= Channel_Modified;
                    ch.PropertyChanged -= Channel_Modified;
                }
                base.Clear();
            }
        }

        /// <summary>
        /// 集合項目增加的事件
        /// </summary>
        protected override void OnItemAdded(EUClass.ListWithEvents<Channel>.ListItemChangedEventArgs e)
        {
            // This locks the channel's own SyncRoot, not the collection's, while attaching the
            // handlers.
            lock (this[e.ItemIndex].SyncRoot)
            {
                this[e.ItemIndex].ValueAdded += Channel_Modified;
                this[e.ItemIndex].ValueCleared += Channel_Modified;
                this[e.ItemIndex].PropertyChanged += Channel_Modified;
            }

            base.OnItemAdded(e);
        }

        /// <summary>
        /// 集合範圍項目增加的事件
        /// </summary>
        protected override void OnRangeAdded(EUClass.ListWithEvents<Channel>.ListRangeChangedEventArgs e)
        {
            // The added block is walked from StartIndex for Count items, so StartIndex 3, Count 2
            // subscribes indices 3 and 4.
            var index = e.StartIndex;
            var count = e.Count;
            // 將所有增加的資料跟蹤觸發
            while (count > 0)
            {
                lock (this[index].SyncRoot)
                {
                    this[index].ValueAdded += Channel_Modified;
                    this[index].ValueCleared += Channel_Modified;
                    this[index].PropertyChanged += Channel_Modified;
                }
                count -= 1;
                index += 1;
            }

            base.OnRangeAdded(e);
        }

        /// <summary>
        /// Channel集合有更動時的事件觸發
        /// </summary>
        private void Channel_Modified(object sender, EventArgs e)
        {
            lock (SyncRoot)
            {
                // Every handler this class attaches is on a Channel, so the sender is cast
                // directly.
                var channel = (Channel)sender;
                // 取得項目的索引
                var index = IndexOf(channel);
                // IndexOf returns -1 when the sender is no longer listed, and then no modification
                // is raised.
                if(index != -1)
                {
                    // 觸發集合有更新值的事件
                    OnItemModified(new EUClass.ListWithEvents<Channel>.ListItemChangedEventArgs(index));
                }
            }
        }
    }

}
