/*
 * Draws a bordered panel with a caption-coloured title bar at the top showing Text in Font, and
 * the multi-line Message below it in MessageFont and ForeColor. Every property setter and the Text
 * change handler only call Invalidate. All drawing happens in OnPaint, which works out the layout
 * again from the current font and client size on each paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDAControl
{
    /// <summary>
    /// 訊息面板: 上方是標題列 (Text, 用 Font 畫), 下方是多行的訊息 (Message, 用 MessageFont 畫)。
    /// </summary>
    public class MessagePanel : Control
    {
        private string message = "";
        private Font messageFont;

        public MessagePanel()
        {
            // Painting every pixel into a double buffer keeps the control from flickering.
            // ResizeRedraw repaints the whole control on a resize, because both the title and the
            // message rectangles depend on ClientSize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.LightYellow;
            ForeColor = Color.Black;
        }

        /// <summary>
        /// 訊息內容
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                // Null is stored as an empty string, so OnPaint never passes null to DrawString.
                message = value ?? "";
                Invalidate();
            }
        }

        /// <summary>
        /// 訊息的字型 (null 時用控制項的字型)
        /// </summary>
        public Font MessageFont
        {
            // The field stays null until it is set, so the message follows later changes to Font;
            // assigning null goes back to that behaviour.
            get { return messageFont ?? Font; }
            set
            {
                messageFont = value;
                Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The title bar is the font's line height plus 4 pixels of padding; for example, a
            // 13-pixel font gives a 17-pixel bar.
            int titleHeight = Font.Height + 4;
            Rectangle titleRect = new Rectangle(0, 0, ClientSize.Width, titleHeight);
            g.FillRectangle(SystemBrushes.ActiveCaption, titleRect);
            TextRenderer.DrawText(g, Text, Font, Rectangle.Inflate(titleRect, -3, 0), SystemColors.ActiveCaptionText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);

            // The message area is inset 3 pixels on the left, right and bottom, and sits 3 pixels
            // below the title bar. With a 17-pixel title on a 200x100 client it is (3, 20, 194,
            // 77).
            Rectangle messageRect = new Rectangle(3, titleHeight + 3, ClientSize.Width - 6, ClientSize.Height - titleHeight - 6);
            // A brush is made from ForeColor on each paint and disposed as soon as the text is
            // drawn.
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.DrawString(message, MessageFont, brush, messageRect);
            }
            // The border is drawn last so the title fill cannot paint over it.
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
        }
    }
}
