/*
 * Recomputes the vertical grid's scroll offset from the longest channel series whenever the
 * channel collection changes, refreshes a vertical cursor and queues a repaint, with all of that
 * work done on the UI thread.
 */
using System;
using System.ComponentModel;

namespace Oscilloscope
{
    public partial class OscilloscopeScreen : ICustomTypeDescriptor
    {
        /// <summary>
        /// 通道集合或通道資料有更動時, 重新計算垂直格線的位移並重繪 (讀取檔案時略過, 讀取完成後再處理)
        /// </summary>
        private void channelCollection_ListModified(Object sender, EUClass.ListWithEvents<Channel>.ListModifiedEventArgs e)
        {
            if (open)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                // 由其他執行緒加入資料時不等待畫面執行緒 (此時仍鎖定通道集合, 而繪圖也要鎖定它), 改在畫面執行緒處理
                this.BeginInvoke(new EventHandler<EUClass.ListWithEvents<Channel>.ListModifiedEventArgs>(channelCollection_ListModified), sender, e);
                return;
            }
            Int32 length = CalculateLongestSeriesLength();
            // With zero or one sample there is no length to scroll, so the offset is reset to
            // zero.
            if (length <= 1)
            {
                scrollOffset = 0;
            }
            else
            {
                // Example: 101 samples at a dataSpacing of 2.5 give 252.5, which Math.Round takes
                // to the even 252, and with GridSpacing 40 the offset is 12.
                scrollOffset = (Int32)(Math.Round(length * dataSpacing) % GridSpacing);
            }
            if (chartCursor.Visible && cursorType == CursorType.Vertical)
            {
                SetCursorContext();
            }
            RequireInvalidate(null);
        }
    }
}
