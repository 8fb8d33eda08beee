/*
 * A serializable value type holding X and Y as doubles, both writable through their properties. As
 * a struct it is copied on assignment, and its default value is (0, 0).
 */
using System;

namespace SDAClass
{
    /// <summary>
    /// 以double表示座標的點
    /// </summary>
    [Serializable()]
    public struct PointD
    {
        private double x;
        private double y;

        public PointD(double _x, double _y)
        {
            x = _x;
            y = _y;
        }

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
    }
}
