/*
 * Holds a pen's color, dash style and width as settable, serializable fields. It builds a new Pen
 * from them on request.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EUClass
{
    /// <summary>
    /// 畫筆屬性 (顏色、樣式、寬度), 可序列化, 需要時再建立畫筆
    /// </summary>
    [Serializable()]
    public class PenProperty
    {
        private Color penColor;
        private DashStyle penStyle;
        private float penWidth;

        public PenProperty(Color _penColor, DashStyle _penStyle, float _penWidth)
        {
            penColor = _penColor;
            penStyle = _penStyle;
            penWidth = _penWidth;
        }

        /// <summary>
        /// 畫筆顏色
        /// </summary>
        public Color PenColor
        {
            get
            {
                return penColor;
            }
            set
            {
                // Pens already returned by GetPen keep their old settings; only pens built after
                // this change use it.
                penColor = value;
            }
        }

        /// <summary>
        /// 畫筆樣式
        /// </summary>
        public DashStyle PenStyle
        {
            get
            {
                return penStyle;
            }
            set
            {
                penStyle = value;
            }
        }

        /// <summary>
        /// 畫筆寬度
        /// </summary>
        public float PenWidth
        {
            get
            {
                return penWidth;
            }
            set
            {
                penWidth = value;
            }
        }

        /// <summary>
        /// 依屬性建立新的畫筆, 呼叫者負責釋放
        /// </summary>
        public Pen GetPen()
        {
            // Each call returns a new Pen with the current settings, so the caller must dispose of
            // every pen.
            Pen pen = new Pen(penColor, penWidth);
            pen.DashStyle = penStyle;
            return pen;
        }
    }
}
