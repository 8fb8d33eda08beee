/*
 * Combo box whose items are 12 fixed colors, each drawn as a filled block with the color's name on
 * it. Choosing an item copies that color into BackColor, so BackColor is the value that callers
 * read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EUControl
{
    /// <summary>
    /// 顏色下拉選單，選取的顏色放在 BackColor
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// 可選的顏色
        /// </summary>
        private static readonly Color[] colors = new Color[]
        {
            Color.Red, Color.Firebrick, Color.Orange, Color.Gold, Color.Green, Color.Teal,
            Color.Blue, Color.Indigo, Color.Purple, Color.Black, Color.Gray, Color.White
        };

        public ColorComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            foreach (Color color in colors)
            {
                Items.Add(color);
            }
        }

        /// <summary>
        /// 以顏色塊畫出每個項目
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 is the edit area with no item, so the current BackColor is drawn
            // there instead.
            Color color = (e.Index >= 0) ? (Color)Items[e.Index] : BackColor;
            using (Brush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            // Only named colors get their name drawn. The text is black on colors brighter than
            // 0.5 and white on darker ones, so it stays readable; for example, Gold is black on
            // gold and Navy-like dark colors are white.
            if (color.IsNamedColor)
            {
                using (Brush brush = new SolidBrush(color.GetBrightness() > 0.5f ? Color.Black : Color.White))
                {
                    e.Graphics.DrawString(color.Name, Font, brush, e.Bounds.X + 2, e.Bounds.Y + 1);
                }
            }
            if ((e.State & DrawItemState.Focus) != 0)
            {
                e.DrawFocusRectangle();
            }
            base.OnDrawItem(e);
        }

        /// <summary>
        /// 選取項目時把顏色放到 BackColor
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // With no selection, such as after the text is cleared, the index is -1 and BackColor
            // keeps its last value.
            if (SelectedIndex >= 0)
            {
                BackColor = (Color)Items[SelectedIndex];
            }
            base.OnSelectedIndexChanged(e);
        }
    }
}
