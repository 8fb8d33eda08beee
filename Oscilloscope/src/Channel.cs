/*
 * Stores one channel's samples, oldest first, with a running sum, minimum and maximum. A scroll
 * offset (shift) hides the newest samples from the visible view used by Count and the indexer.
 * AddValue, Clear, ScrollTimeBar, Dispose and the CanAddData setter lock SyncRoot; callers that
 * read Count and the indexer across several calls can lock the same object. ValueAdded and
 * ValueCleared are raised after the lock is released. Saving writes either all values as binary
 * doubles or one value per call as a padded text cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Oscilloscope
{
    /// <summary>
    /// 示波器通道: 依時間順序存放取樣值, 並依畫面捲動量提供可見範圍的資料 (索引0為可見範圍中最新的值)
    /// </summary>
    public class Channel : IDisposable
    {
        private readonly Object syncRoot = new Object();
        private List<Double> values = new List<Double>();
        /// <summary>
        /// Running total of every stored value. It lets AverageValue avoid a rescan and is reset
        /// only by Clear.
        /// </summary>
        private Double sum = 0;
        /// <summary>
        /// The extremes mean something only while values exist; they are 0 when the channel is
        /// empty.
        /// </summary>
        private Double maximumValue = 0;
        private Double minimumValue = 0;
        /// <summary>
        /// Number of newest samples hidden from view; 0 shows the latest. There is no upper limit,
        /// and Count clamps at 0.
        /// </summary>
        private Int32 shift = 0;
        /// <summary>
        /// A new channel rejects non-compulsory values until CanAddData is set to true.
        /// </summary>
        private Boolean bCanAddData = false;
        private Boolean bCanClearData = true;
        /// <summary>
        /// While true, AddValue still stores values but does not raise ValueAdded.
        /// </summary>
        private Boolean bOpen = false;
        private String description = "";
        private Int32 averageNumberDecimalDigits = 2;
        private Int32 peakNumberDecimalDigits = 2;
        private SeriesStyle seriesStyle = new SeriesStyle();
        #region 事件
        /// <summary>
        /// 加入取樣值後的事件 (讀取檔案時不引發)
        /// </summary>
        public event EventHandler ValueAdded;
        /// <summary>
        /// 清除取樣值後的事件
        /// </summary>
        public event EventHandler ValueCleared;
        /// <summary>
        /// 屬性變更的事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion 事件
        #region 屬性
        /// <summary>
        /// 同步存取通道資料用的物件
        /// </summary>
        public Object SyncRoot
        {
            get
            {
                return syncRoot;
            }
        }
        /// <summary>
        /// 是否可加入取樣值 (示波器執行中為true); 開始加入時畫面回到最新的值
        /// </summary>
        public Boolean CanAddData
        {
            get
            {
                return bCanAddData;
            }
            set
            {
                lock (syncRoot)
                {
                    bCanAddData = value;
                    if (bCanAddData)
                    {
                        // Turning acquisition on resets the scroll, so the view jumps back to the
                        // newest sample.
                        shift = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 是否可清除取樣值 (示波器停止時為true)
        /// </summary>
        public Boolean CanClearData
        {
            get
            {
                return bCanClearData;
            }
            set
            {
                // Unlike CanAddData, this setter does not lock. Clear reads the flag under its own
                // lock.
                bCanClearData = value;
            }
        }
        /// <summary>
        /// 是否正在由檔案讀取取樣值
        /// </summary>
        public Boolean Open
        {
            get
            {
                return bOpen;
            }
            set
            {
                bOpen = value;
            }
        }
        /// <summary>
        /// 通道說明
        /// </summary>
        public String Description
        {
            get
            {
                return description;
            }
            set
            {
                // PropertyChanged is raised only when the value really changes; the digit
                // properties below follow the same rule.
                if (description != value)
                {
                    description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// 實際存放的取樣值數目
        /// </summary>
        public Int32 RealCount
        {
            get
            {
                return values.Count;
            }
        }
        /// <summary>
        /// 依畫面捲動量可見的取樣值數目
        /// </summary>
        public Int32 Count
        {
            get
            {
                // Example: with 100 values and a shift of 30, 70 are visible; with a shift of 120,
                // none are.
                return Math.Max(0, values.Count - shift);
            }
        }
        /// <summary>
        /// 畫面往回捲動的取樣數
        /// </summary>
        public Int32 Shift
        {
            get
            {
                return shift;
            }
        }
        /// <summary>
        /// 可見範圍的取樣值, d = 0為最新的值
        /// </summary>
        public Double this[Int32 d]
        {
            get
            {
                // d counts back from the newest visible sample. With 100 values, a shift of 30 and
                // d = 0, this reads values[69]. d is not checked, so callers keep 0 ≤ d < Count.
                return values[values.Count - 1 - shift - d];
            }
        }
        /// <summary>
        /// 所有取樣值的平均值
        /// </summary>
        public Double AverageValue
        {
            get
            {
                // Averages all stored values, not just the visible ones. An empty channel gives 0
                // instead of dividing by zero.
                return (values.Count == 0 ? 0 : sum / values.Count);
            }
        }
        /// <summary>
        /// 所有取樣值的最大值
        /// </summary>
        public Double MaximumValue
        {
            get
            {
                return maximumValue;
            }
        }
        /// <summary>
        /// 所有取樣值的最小值
        /// </summary>
        public Double MinimumValue
        {
            get
            {
                return minimumValue;
            }
        }
        /// <summary>
        /// 平均值顯示的小數位數
        /// </summary>
        public Int32 AverageNumberDecimalDigits
        {
            get
            {
                return averageNumberDecimalDigits;
            }
            set
            {
                if (averageNumberDecimalDigits != value)
                {
                    averageNumberDecimalDigits = value;
                    OnPropertyChanged("AverageNumberDecimalDigits");
                }
            }
        }
        /// <summary>
        /// 峰值顯示的小數位數
        /// </summary>
        public Int32 PeakNumberDecimalDigits
        {
            get
            {
                return peakNumberDecimalDigits;
            }
            set
            {
                if (peakNumberDecimalDigits != value)
                {
                    peakNumberDecimalDigits = value;
                    OnPropertyChanged("PeakNumberDecimalDigits");
                }
            }
        }
        /// <summary>
        /// 序列的繪製樣式
        /// </summary>
        public SeriesStyle SeriesStyle
        {
            get
            {
                return seriesStyle;
            }
        }
        #endregion 屬性
        #region 建構式
        public Channel()
        {
            // Forwards style changes as this channel's PropertyChanged. Dispose removes the
            // subscription.
            seriesStyle.PropertyChanged += new PropertyChangedEventHandler(seriesStyle_PropertyChanged);
        }
        #endregion 建構式
        #region 公開方法
        /// <summary>
        /// 加入一個取樣值; bCompulsory為true時不論CanAddData都加入 (讀取檔案用)
        /// </summary>
        public void AddValue(Double value, Boolean bCompulsory)
        {
            Boolean bRaise;
            lock (syncRoot)
            {
                // Outside acquisition, only compulsory adds (file loading) get through; the others
                // are dropped silently.
                if (bCanAddData == false && bCompulsory == false)
                {
                    return;
                }
                // The first value sets both extremes. After that a value cannot be both above the
                // maximum and below the minimum, so else-if is enough.
                if (values.Count == 0)
                {
                    maximumValue = value;
                    minimumValue = value;
                }
                else if (value > maximumValue)
                {
                    maximumValue = value;
                }
                else if (value < minimumValue)
                {
                    minimumValue = value;
                }
                values.Add(value);
                sum += value;
                // The decision is captured inside the lock, and the event is raised after the lock
                // is released, so handlers never run while holding SyncRoot.
                bRaise = !bOpen;
            }
            if (bRaise)
            {
                OnValueAdded(EventArgs.Empty);
            }
        }
        /// <summary>
        /// 清除所有取樣值 (CanClearData為false時不清除)
        /// </summary>
        public void Clear()
        {
            lock (syncRoot)
            {
                // Once CanClearData is false, nothing is cleared and ValueCleared is not raised.
                if (bCanClearData == false)
                {
                    return;
                }
                values.Clear();
                sum = 0;
                // The extremes go back to 0. The next AddValue sees an empty list and sets them
                // from its value. shift is not reset.
                maximumValue = 0;
                minimumValue = 0;
            }
            OnValueCleared(EventArgs.Empty);
        }
        /// <summary>
        /// 捲動畫面: delta為正時往較舊的資料捲動
        /// </summary>
        public void ScrollTimeBar(Int32 delta)
        {
            lock (syncRoot)
            {
                // A negative delta scrolls toward newer data, clamped at 0; for example, a shift
                // of 5 with a delta of −8 gives 0.
                shift += delta;
                if (shift < 0)
                {
                    shift = 0;
                }
            }
        }
        /// <summary>
        /// 以二進位寫入所有取樣值, 由舊到新
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            lock (syncRoot)
            {
                // Each double is written with BinaryWriter as 8 bytes, oldest first. No count is
                // written before the values.
                foreach (Double value in values)
                {
                    bw.Write(value);
                }
            }
        }
        /// <summary>
        /// 以文字寫入第index個取樣值 (由舊到新), 補空白至pad個字元; 沒有該取樣值時只寫入分隔符號
        /// </summary>
        public void Save(StreamWriter sw, Int32 index, Int32 pad, Boolean bComma)
        {
            String s;
            lock (syncRoot)
            {
                // An index past the end writes an empty cell, so a shorter channel still keeps its
                // columns aligned with the others.
                s = (index < values.Count ? values[index].ToString() : "");
            }
            if (bComma)
            {
                s += ",";
            }
            // PadRight only pads: a value longer than pad is written in full. Example: 1.5 with a
            // comma and pad 6 becomes "1.5,  ".
            sw.Write(s.PadRight(pad));
        }
        /// <summary>
        /// 由語系檔重新載入序列樣式在屬性視窗中的名稱及說明
        /// </summary>
        public static void LanguageChangedForChannel(String filePath, String applicationName)
        {
            // Static, and it works on the SeriesStyle type, so it changes the grid names and
            // descriptions for every channel at once.
            StyleConverter.LanguageChanged(typeof(SeriesStyle), filePath, applicationName);
        }
        public void Dispose()
        {
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal.
            seriesStyle.PropertyChanged -= new PropertyChangedEventHandler(seriesStyle_PropertyChanged);
            lock (syncRoot)
            {
                values.Clear();
            }
        }
        #endregion 公開方法
        #region 引發事件的方法
        protected virtual void OnValueAdded(EventArgs e)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            EventHandler handler = ValueAdded;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        protected virtual void OnValueCleared(EventArgs e)
        {
            EventHandler handler = ValueCleared;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        protected virtual void OnPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion 引發事件的方法
        private void seriesStyle_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // A nested style change arrives with a "SeriesStyle." prefix added to its name, so
            // listeners can tell it from the channel's own properties.
            OnPropertyChanged("SeriesStyle." + e.PropertyName);
        }
    }
}
