/*
 * Event data holding a size before and after a change. Both values are fixed by the constructor
 * and exposed through read-only properties.
 */
using System;
using System.Drawing;

namespace SDAClass
{
    /// <summary>
    /// 大小變更的事件參數
    /// </summary>
    public class SizeChangedEventArgs : EventArgs
    {
        private Size oldSize;
        private Size newSize;

        public Size OldSize
        {
            get
            {
                return oldSize;
            }
        }

        public Size NewSize
        {
            get
            {
                return newSize;
            }
        }

        public SizeChangedEventArgs(Size _oldSize, Size _newSize)
        {
            oldSize = _oldSize;
            newSize = _newSize;
        }
    }
}
