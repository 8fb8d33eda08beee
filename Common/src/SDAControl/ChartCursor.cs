/*
 * A small bordered panel showing three text lines: the a and b cursor readings and their
 * difference. SetContext rewrites the lines with fixed prefixes, resizes the control with
 * AdjustSize and repaints it. Changing the font or MinWidth runs the same resizing, so the panel
 * always fits its widest line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDAControl
{
    /// <summary>
    /// 顯示a、b游標數值及兩者差值的小視窗
    /// </summary>
    public class ChartCursor : Control
    {
        private const int TextMargin = 4;
        private int minWidth = 0;
        /// <summary>
        /// There are always three lines; the difference line starts with no value.
        /// </summary>
        private string[] contexts = new string[] { "a: --", "b: --", "Δ: " };

        /// <summary>
        /// 最小寬度
        /// </summary>
        public int MinWidth
        {
            get
            {
                return minWidth;
            }
            set
            {
                minWidth = value;
                AdjustSize();
            }
        }

        public ChartCursor()
        {
            DoubleBuffered = true;
            // A fixed pale background and black text, set in the constructor.
            BackColor = Color.FromArgb(255, 255, 225);
            ForeColor = Color.Black;
            AdjustSize();
        }

        /// <summary>
        /// 設定a游標、b游標及差值的文字
        /// </summary>
        public void SetContext(string a, string b, string difference)
        {
            contexts[0] = "a: " + a;
            contexts[1] = "b: " + b;
            contexts[2] = "Δ: " + difference;
            AdjustSize();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = TextMargin;
            using (Brush brushText = new SolidBrush(ForeColor))
            {
                foreach (string context in contexts)
                {
                    // Lines are stacked one font height apart, starting at the margin, which
                    // matches the height AdjustSize reserves.
                    e.Graphics.DrawString(context, Font, brushText, TextMargin, y);
                    y += Font.Height;
                }
            }
            // The border is drawn last so the text cannot cover it.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustSize();
        }

        /// <summary>
        /// 依文字內容調整大小
        /// </summary>
        private void AdjustSize()
        {
            int width = minWidth;
            foreach (string context in contexts)
            {
                // Width is the widest measured line plus a margin on both sides, and never below
                // MinWidth; e.g. a 90-pixel line with the 4-pixel margin gives 98.
                width = Math.Max(width, TextRenderer.MeasureText(context, Font).Width + TextMargin * 2);
            }
            // Height is one font line per entry plus the top and bottom margins.
            this.Size = new Size(width, Font.Height * contexts.Length + TextMargin * 2);
        }
    }
}
