/*
 * A spreadsheet-like grid that the control draws itself: a fixed header row over rows of equal
 * height, where column 0 shows each item's text and column k shows its sub-item k-1. Columns,
 * items and sub-items keep a back reference that the owning collections set on insert, and their
 * setters use it to repaint the table. Vertical scrolling uses a docked VScrollBar whose Value is
 * the pixel offset of the rows. Painting, HitTest and the mouse wheel all read that offset, and
 * UpdateScrollBar recomputes its range whenever the item count, header or row height, or control
 * size changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using EUClass;

namespace SDAControl
{
    /// <summary>
    /// 類似試算表的表格控制項: 固定的標題列, 每列同高, 
    /// 第一欄是項目的文字, 其後各欄是項目的子項 (文字或圖示), 只有垂直捲動。
    /// </summary>
    public class ExcelTable : Control
    {
        #region 巢狀類別
        /// <summary>
        /// 欄位標題: 標題文字與顏色, 該欄項目的字型、對齊與換行
        /// </summary>
        public class ColumnHeader
        {
            /// <summary>
            /// Set by ColumnHeaderCollection on insert; while it is null, changes to the column do
            /// not repaint anything.
            /// </summary>
            internal ExcelTable Owner;
            private string text = "";
            private int width = 60;
            private Color backColor = Color.Empty;
            private Color foreColor = Color.Empty;

            /// <summary>
            /// 標題文字
            /// </summary>
            public string Text
            {
                get { return text; }
                set { text = value; Changed(); }
            }

            /// <summary>
            /// 標題的背景顏色 (Empty 時用 HeaderStyles.BackColor)
            /// </summary>
            public Color BackColor
            {
                get { return backColor; }
                set { backColor = value; Changed(); }
            }

            /// <summary>
            /// 標題的文字顏色 (Empty 時用 HeaderStyles.ForeColor)
            /// </summary>
            public Color ForeColor
            {
                get { return foreColor; }
                set { foreColor = value; Changed(); }
            }

            /// <summary>
            /// 該欄項目的字型 (null 時用表格的字型)
            /// </summary>
            public FontProperty FontProperty { get; set; }

            /// <summary>
            /// 該欄項目的水平對齊
            /// </summary>
            public StringAlignment ItemAlignment { get; set; }

            /// <summary>
            /// 該欄項目是否自動換行
            /// </summary>
            public bool WordWrap { get; set; }

            /// <summary>
            /// 欄寬
            /// </summary>
            public int Width
            {
                get { return width; }
                set { width = value; Changed(); }
            }

            /// <summary>
            /// Only repaints, because width and colours affect layout and drawing but not the
            /// vertical scroll range.
            /// </summary>
            private void Changed()
            {
                if (Owner != null)
                {
                    Owner.Invalidate();
                }
            }
        }

        /// <summary>
        /// 表格的一列: 第一欄的文字及其後各欄的子項
        /// </summary>
        public class ExcelTableItem
        {
            /// <summary>
            /// 子項: 文字、圖示與文字顏色
            /// </summary>
            public class ExcelTableSubItem
            {
                /// <summary>
                /// Set when the sub-item is added to a SubItems collection; edits repaint only when
                /// both the sub-item and its item are attached.
                /// </summary>
                internal ExcelTableItem Item;
                private string text = "";
                /// <summary>
                /// The default -1 means no image is drawn.
                /// </summary>
                private int imageIndex = -1;
                private bool useVisualStyleForeColor = true;
                private Color foreColor = Color.Black;

                public string Text
                {
                    get { return text; }
                    // Null becomes an empty string, which DrawItemCell compares with "" to decide
                    // whether to draw text and where to place an image.
                    set { text = value ?? ""; Changed(); }
                }

                /// <summary>
                /// 表格 ImageList 中的圖示索引 (-1 表示無圖示)
                /// </summary>
                public int ImageIndex
                {
                    get { return imageIndex; }
                    set { imageIndex = value; Changed(); }
                }

                /// <summary>
                /// 為 true 時使用表格的文字顏色, 否則使用 ForeColor
                /// </summary>
                public bool UseVisualStyleForeColor
                {
                    get { return useVisualStyleForeColor; }
                    set { useVisualStyleForeColor = value; Changed(); }
                }

                public Color ForeColor
                {
                    get { return foreColor; }
                    set { foreColor = value; Changed(); }
                }

                private void Changed()
                {
                    if (Item != null && Item.Owner != null)
                    {
                        Item.Owner.Invalidate();
                    }
                }
            }

            /// <summary>
            /// 子項集合 (不含第一欄的文字)
            /// </summary>
            public class ExcelTableSubItemCollection : Collection<ExcelTableSubItem>
            {
                private ExcelTableItem item;

                internal ExcelTableSubItemCollection(ExcelTableItem _item)
                {
                    item = _item;
                }

                protected override void InsertItem(int index, ExcelTableSubItem subItem)
                {
                    // Linking back to the item lets the sub-item's setters reach the table through
                    // Item.Owner.
                    subItem.Item = item;
                    base.InsertItem(index, subItem);
                }
            }

            /// <summary>
            /// Assigned by ExcelTableItemCollection and set back to null on removal, replacement or
            /// clear, so a detached item stops repainting this table.
            /// </summary>
            internal ExcelTable Owner;
            private string text = "";

            public ExcelTableItem()
            {
                SubItems = new ExcelTableSubItemCollection(this);
            }

            /// <summary>
            /// 第一欄的文字
            /// </summary>
            public string Text
            {
                get { return text; }
                set
                {
                    // Null is stored as "", the same as sub-item text.
                    text = value ?? "";
                    if (Owner != null)
                    {
                        Owner.Invalidate();
                    }
                }
            }

            public ExcelTableSubItemCollection SubItems { get; private set; }
        }

        /// <summary>
        /// HitTest 的結果
        /// </summary>
        public class ExcelTableHitTestInfo
        {
            /// <summary>
            /// 是否在標題列上
            /// </summary>
            public bool IsTitleRow { get; internal set; }

            /// <summary>
            /// 所在的項目 (沒有時為 null)
            /// </summary>
            public ExcelTableItem Item { get; internal set; }

            /// <summary>
            /// 所在項目的索引 (沒有時為 -1)
            /// </summary>
            public int ItemIndex { get; internal set; }
        }

        /// <summary>
        /// 標題列的樣式
        /// </summary>
        public class HeaderStyle
        {
            private ExcelTable owner;

            internal HeaderStyle(ExcelTable _owner)
            {
                owner = _owner;
            }

            public Color BackColor { get; set; } = SystemColors.Control;

            public Color ForeColor { get; set; } = SystemColors.ControlText;

            /// <summary>
            /// 標題文字的字型 (null 時用表格的字型)
            /// </summary>
            public FontProperty FontProperty { get; set; }

            private int height = 24;

            public int Height
            {
                get { return height; }
                // The header height shrinks or grows the visible row area, so the scroll range is
                // recomputed.
                set { height = value; owner.UpdateScrollBar(); }
            }
        }

        /// <summary>
        /// 資料列的樣式
        /// </summary>
        public class RowStyle
        {
            private ExcelTable owner;

            internal RowStyle(ExcelTable _owner)
            {
                owner = _owner;
            }

            /// <summary>
            /// 各儲存格是否畫成立體框
            /// </summary>
            public bool ItemBorder3D { get; set; }

            private int height = 20;

            public int Height
            {
                get { return height; }
                // The row height sets the content height, so the scroll range is recomputed.
                set { height = value; owner.UpdateScrollBar(); }
            }
        }

        /// <summary>
        /// 欄位集合
        /// </summary>
        public class ColumnHeaderCollection : Collection<ColumnHeader>
        {
            private ExcelTable owner;

            internal ColumnHeaderCollection(ExcelTable _owner)
            {
                owner = _owner;
            }

            protected override void InsertItem(int index, ColumnHeader column)
            {
                // Linking the column lets its setters repaint this table; the repaint after
                // insertion shows the new column at once.
                column.Owner = owner;
                base.InsertItem(index, column);
                owner.Invalidate();
            }
        }

        /// <summary>
        /// 項目集合
        /// </summary>
        public class ExcelTableItemCollection : Collection<ExcelTableItem>
        {
            private ExcelTable owner;

            internal ExcelTableItemCollection(ExcelTable _owner)
            {
                owner = _owner;
            }

            protected override void InsertItem(int index, ExcelTableItem item)
            {
                // Every change to the item list relinks owners and recomputes the scroll bar,
                // because the row count sets the content height.
                item.Owner = owner;
                base.InsertItem(index, item);
                owner.UpdateScrollBar();
            }

            protected override void RemoveItem(int index)
            {
                // The outgoing item is detached before removal so later edits to it no longer
                // repaint this table.
                this[index].Owner = null;
                base.RemoveItem(index);
                owner.UpdateScrollBar();
            }

            protected override void SetItem(int index, ExcelTableItem item)
            {
                // The replaced item is detached and the new one attached before the slot changes.
                this[index].Owner = null;
                item.Owner = owner;
                base.SetItem(index, item);
                owner.UpdateScrollBar();
            }

            protected override void ClearItems()
            {
                // All items are detached before the list empties, so none keeps a reference to
                // this table.
                foreach (ExcelTableItem item in this)
                {
                    item.Owner = null;
                }
                base.ClearItems();
                owner.UpdateScrollBar();
            }
        }
        #endregion

        private VScrollBar vScrollBar;
        private bool gridLines;
        private Color gridLinesColor = Color.Gray;

        /// <summary>
        /// 垂直捲軸捲動時發生
        /// </summary>
        public event ScrollEventHandler ScrollBarScroll;

        public ExcelTable()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Columns = new ColumnHeaderCollection(this);
            Items = new ExcelTableItemCollection(this);
            HeaderStyles = new HeaderStyle(this);
            RowStyles = new RowStyle(this);

            // The scroll bar is a child control docked on the right. It stays hidden until rows
            // overflow, and its Scroll handler repaints and forwards the event.
            vScrollBar = new VScrollBar();
            vScrollBar.Dock = DockStyle.Right;
            vScrollBar.Visible = false;
            vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
            Controls.Add(vScrollBar);
        }

        #region 屬性
        public ColumnHeaderCollection Columns { get; private set; }

        public ExcelTableItemCollection Items { get; private set; }

        public HeaderStyle HeaderStyles { get; private set; }

        public RowStyle RowStyles { get; private set; }

        /// <summary>
        /// 子項圖示的來源
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// 使用者是否可以拖曳標題列的欄位邊界改變欄寬 (程式只設為false, 故不提供拖曳)
        /// </summary>
        public bool AllowUserToResizeColumns { get; set; }

        /// <summary>
        /// 是否畫格線
        /// </summary>
        public bool GridLines
        {
            get { return gridLines; }
            set { gridLines = value; Invalidate(); }
        }

        public Color GridLinesColor
        {
            get { return gridLinesColor; }
            set { gridLinesColor = value; Invalidate(); }
        }

        /// <summary>
        /// 捲動位置: 讀取時為負的捲動量 (同 AutoScrollPosition), 設定時給正的捲動量
        /// </summary>
        public Point ScrollPosition
        {
            // The getter returns the negated offset, like AutoScrollPosition. The setter takes a
            // positive offset and clamps it, e.g. 500 with MaxScrollValue 300 scrolls to 300.
            get { return new Point(0, -vScrollBar.Value); }
            set
            {
                // Setting Value in code does not raise the bar's Scroll event, so ScrollBarScroll
                // is not raised from here.
                vScrollBar.Value = Math.Max(vScrollBar.Minimum, Math.Min(MaxScrollValue, value.Y));
                Invalidate();
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 傳回座標所在的標題列或項目
        /// </summary>
        public ExcelTableHitTestInfo HitTest(Point pt)
        {
            ExcelTableHitTestInfo info = new ExcelTableHitTestInfo();
            info.ItemIndex = -1;
            // Anything above the header height counts as the header row, including negative Y.
            if (pt.Y < HeaderStyles.Height)
            {
                info.IsTitleRow = true;
            }
            else if (pt.Y >= 0 && pt.X >= 0 && pt.X < ContentWidth)
            {
                // The row index adds the scroll offset to the distance below the header; e.g.
                // header 24, rows 20, offset 40 and Y 70 give (70 - 24 + 40) / 20 = 4.
                int index = (pt.Y - HeaderStyles.Height + vScrollBar.Value) / RowStyles.Height;
                // Points below the last item, or to the right of the last column, leave Item null
                // and ItemIndex at -1.
                if (index < Items.Count)
                {
                    info.ItemIndex = index;
                    info.Item = Items[index];
                }
            }
            return info;
        }

        private int ContentWidth
        {
            get
            {
                // The sum of all column widths; hit testing uses it as the right edge of the
                // items.
                int width = 0;
                foreach (ColumnHeader column in Columns)
                {
                    width += column.Width;
                }
                return width;
            }
        }

        /// <summary>
        /// 項目區可見的高度
        /// </summary>
        private int ViewHeight
        {
            // Clamped at 0 so a control shorter than the header does not produce a negative view.
            get { return Math.Max(0, ClientSize.Height - HeaderStyles.Height); }
        }

        private int MaxScrollValue
        {
            // The largest offset that still fills the view; e.g. 10 rows of 20 pixels in a
            // 150-pixel view give 200 - 150 = 50, and 0 when all rows fit.
            get { return Math.Max(0, Items.Count * RowStyles.Height - ViewHeight); }
        }

        /// <summary>
        /// 依項目數與可見高度更新捲軸
        /// </summary>
        private void UpdateScrollBar()
        {
            int contentHeight = Items.Count * RowStyles.Height;
            // The bar appears only when the rows are taller than a view that has some height.
            if (contentHeight > ViewHeight && ViewHeight > 0)
            {
                // With Maximum at content - 1 and LargeChange equal to the view, the highest Value
                // the user can reach is content - view, the same as MaxScrollValue.
                vScrollBar.Maximum = contentHeight - 1;
                vScrollBar.LargeChange = ViewHeight;
                vScrollBar.SmallChange = RowStyles.Height;
                // Clamps the current offset when rows are removed or the view grows, so the bottom
                // rows stay at the bottom instead of leaving blank space.
                vScrollBar.Value = Math.Min(vScrollBar.Value, MaxScrollValue);
                vScrollBar.Visible = true;
            }
            else
            {
                // When everything fits, the offset resets to 0 so rows are drawn from the top.
                vScrollBar.Value = 0;
                vScrollBar.Visible = false;
            }
            Invalidate();
        }

        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
            if (ScrollBarScroll != null)
            {
                ScrollBarScroll(this, e);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // 基底類別的建構子也會呼叫, 那時捲軸還沒建立
            if (vScrollBar != null)
            {
                // Resizing changes the view height, so the scroll range and the bar's visibility
                // are recomputed.
                UpdateScrollBar();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!vScrollBar.Visible)
            {
                // The wheel does nothing when every row already fits.
                return;
            }
            int oldValue = vScrollBar.Value;
            // Each full wheel step scrolls three rows; a positive Delta moves toward the top. E.g.
            // Delta 120 with 20-pixel rows moves 60 pixels up, clamped to 0..MaxScrollValue, and
            // partial steps below one full delta give 0 and do not scroll.
            int newValue = Math.Max(0, Math.Min(MaxScrollValue, oldValue - e.Delta / SystemInformation.MouseWheelScrollDelta * 3 * RowStyles.Height));
            if (newValue != oldValue)
            {
                vScrollBar.Value = newValue;
                // The handler is called directly because setting Value does not raise Scroll; this
                // repaints and notifies ScrollBarScroll listeners.
                vScrollBar_Scroll(vScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, oldValue, newValue, ScrollOrientation.VerticalScroll));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Clicking focuses the table, which the Selectable style allows.
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int headerHeight = HeaderStyles.Height;
            int rowHeight = RowStyles.Height;

            // The header font is either a new font from FontProperty or a clone of the control's
            // font, so the using block disposes only this copy.
            using (Font headerFont = HeaderStyles.FontProperty != null ? HeaderStyles.FontProperty.GetFont() : (Font)Font.Clone())
            using (Pen gridPen = new Pen(gridLinesColor))
            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;

                // 資料列
                g.SetClip(new Rectangle(0, headerHeight, ClientSize.Width, ViewHeight));
                // Only rows that overlap the view are drawn; e.g. offset 45, rows 20 and view 100
                // give first 2 and last min(count - 1, 145 / 20 = 7). The clip set above keeps
                // partly shown rows off the header.
                int first = vScrollBar.Value / rowHeight;
                int last = Math.Min(Items.Count - 1, (vScrollBar.Value + ViewHeight) / rowHeight);
                int x = 0;
                for (int col = 0; col < Columns.Count; col++)
                {
                    ColumnHeader column = Columns[col];
                    sf.Alignment = column.ItemAlignment;
                    // Wrapping is set per column: NoWrap unless WordWrap is on.
                    sf.FormatFlags = column.WordWrap ? 0 : StringFormatFlags.NoWrap;
                    // A separate font per column, created or cloned here and disposed once that
                    // column's rows are drawn.
                    using (Font itemFont = column.FontProperty != null ? column.FontProperty.GetFont() : (Font)Font.Clone())
                    {
                        for (int row = first; row <= last; row++)
                        {
                            // Each row is shifted up by the scroll offset, and the clip hides any
                            // part above the header.
                            Rectangle cell = new Rectangle(x, headerHeight + row * rowHeight - vScrollBar.Value, column.Width, rowHeight);
                            DrawItemCell(g, cell, Items[row], col, itemFont, sf, gridPen);
                        }
                    }
                    x += column.Width;
                }
                // The clip is removed so the header, drawn after the rows, covers the top of the
                // control.
                g.ResetClip();

                // 標題列
                x = 0;
                // Header text is always centred and may wrap, whatever the column's own settings.
                sf.Alignment = StringAlignment.Center;
                sf.FormatFlags = 0;
                foreach (ColumnHeader column in Columns)
                {
                    Rectangle cell = new Rectangle(x, 0, column.Width, headerHeight);
                    // An empty column colour falls back to the HeaderStyles colour.
                    using (SolidBrush backBrush = new SolidBrush(column.BackColor.IsEmpty ? HeaderStyles.BackColor : column.BackColor))
                    using (SolidBrush foreBrush = new SolidBrush(column.ForeColor.IsEmpty ? HeaderStyles.ForeColor : column.ForeColor))
                    {
                        g.FillRectangle(backBrush, cell);
                        ControlPaint.DrawBorder3D(g, cell, Border3DStyle.RaisedInner);
                        g.DrawString(column.Text, headerFont, foreBrush, cell, sf);
                    }
                    if (gridLines)
                    {
                        g.DrawRectangle(gridPen, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                    }
                    x += column.Width;
                }
            }
        }

        /// <summary>
        /// 畫一個儲存格: 第 0 欄是項目的文字, 第 k 欄是第 k-1 個子項
        /// </summary>
        private void DrawItemCell(Graphics g, Rectangle cell, ExcelTableItem item, int col, Font font, StringFormat sf, Pen gridPen)
        {
            string text = item.Text;
            // The default text colour is the table's ForeColor unless a sub-item turns off
            // UseVisualStyleForeColor.
            Color foreColor = ForeColor;
            int imageIndex = -1;
            if (col > 0)
            {
                // A column that has no matching sub-item draws an empty cell, with borders but no
                // text.
                if (col - 1 >= item.SubItems.Count)
                {
                    text = "";
                }
                else
                {
                    ExcelTableItem.ExcelTableSubItem subItem = item.SubItems[col - 1];
                    text = subItem.Text;
                    imageIndex = subItem.ImageIndex;
                    if (!subItem.UseVisualStyleForeColor)
                    {
                        foreColor = subItem.ForeColor;
                    }
                }
            }

            if (RowStyles.ItemBorder3D)
            {
                ControlPaint.DrawBorder3D(g, cell, Border3DStyle.Etched);
            }
            if (gridLines)
            {
                g.DrawRectangle(gridPen, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
            }

            // Text is inset 2 pixels horizontally and 1 pixel vertically inside the cell.
            Rectangle textRect = Rectangle.Inflate(cell, -2, -1);
            // Out-of-range image indexes, or no ImageList, simply skip the image.
            if (imageIndex >= 0 && ImageList != null && imageIndex < ImageList.Images.Count)
            {
                Image image = ImageList.Images[imageIndex];
                // An image alone is centred in the cell; with text, it sits at the left and the
                // text area moves right by the image width plus 2.
                int imageX = text == "" ? cell.X + (cell.Width - image.Width) / 2 : cell.X + 2;
                g.DrawImage(image, imageX, cell.Y + (cell.Height - image.Height) / 2, image.Width, image.Height);
                if (text != "")
                {
                    textRect.X += image.Width + 2;
                    textRect.Width -= image.Width + 2;
                }
                // Each read from ImageList.Images returns a new Image, so this copy is disposed
                // after drawing.
                image.Dispose();
            }
            // Empty text draws nothing, which leaves image-only cells with just the centred image.
            if (text != "")
            {
                using (SolidBrush brush = new SolidBrush(foreColor))
                {
                    g.DrawString(text, font, brush, textRect, sf);
                }
            }
        }
        #endregion
    }
}
