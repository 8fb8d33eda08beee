/*
 * Event data holding a point before and after a move. Both values are set once in the constructor
 * and exposed read-only, with no check that they differ.
 */
using System;
using System.Drawing;

namespace SDAClass
{
    /// <summary>
    /// 位置變更的事件參數
    /// </summary>
    public class LocationChangedEventArgs : EventArgs
    {
        private Point oldLocation;
        private Point newLocation;

        public Point OldLocation
        {
            get
            {
                return oldLocation;
            }
        }

        public Point NewLocation
        {
            get
            {
                return newLocation;
            }
        }

        public LocationChangedEventArgs(Point _oldLocation, Point _newLocation)
        {
            oldLocation = _oldLocation;
            newLocation = _newLocation;
        }
    }
}
