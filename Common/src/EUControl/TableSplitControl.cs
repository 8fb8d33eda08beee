/*
 * A grid picker: the user moves the mouse over cells to choose a rows-by-columns size, which is
 * shown as a label under the grid and reported through events. The visible grid size, cellRange,
 * grows by one row or column when the pointer reaches the last one, up to MaximumCellRange. The
 * control sizes itself from GetPreferredSize each time the range changes. A left mouse-up or Enter
 * commits the choice by raising SelectedChanged and then SelectedCommitted; Escape clears it and
 * raises SelectionCancelled. Hiding the control clears the selection and resets the grid to
 * DefaultCellRange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EUControl
{
    /// <summary>
    /// TableSplitControl以表格讓使用者選擇列數x欄數, 滑鼠移到最後一列(欄)時表格會擴大至MaximumCellRange
    /// </summary>
    public class TableSplitControl : Control
    {
        /// <summary>
        /// SelectedChanged事件處理常式的委派
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="ea">SelectedChangedEventArgs類別的實體</param>
        public delegate void SelectedChangedEventHandler(object sender, SelectedChangedEventArgs ea);

        /// <summary>
        /// SelectionCancelled事件(按Esc鍵時引發)
        /// </summary>
        public event EventHandler SelectionCancelled;

        /// <summary>
        /// SelectedCommitted事件(選擇完成後引發)
        /// </summary>
        public event EventHandler SelectedCommitted;

        /// <summary>
        /// SelectedChanged事件(使用者選擇了列數x欄數時引發)
        /// </summary>
        public event SelectedChangedEventHandler SelectedChanged;

        /// <summary>
        /// 表格範圍的下限(Width為欄數, Height為列數)
        /// </summary>
        private Size minimumCellRange = new Size(1, 1);

        /// <summary>
        /// 表格範圍的上限
        /// </summary>
        private Size maximumCellRange = new Size(8, 8);

        /// <summary>
        /// 目前表格範圍
        /// </summary>
        private Size cellRange = new Size(4, 4);

        /// <summary>
        /// 每次顯示時的表格範圍
        /// </summary>
        private Size defaultCellRange = new Size(4, 4);

        /// <summary>
        /// 表格之間的間距
        /// </summary>
        private int cellSpacing = 1;

        /// <summary>
        /// 表格邊長
        /// </summary>
        private int cellSize = 10;

        /// <summary>
        /// 選擇表格顏色
        /// </summary>
        private Color selectedColor = Color.FromArgb(0x00, 0x72, 0xBC);

        /// <summary>
        /// 表格框線顏色
        /// </summary>
        private Color borderColor = SystemColors.ControlDark;

        /// <summary>
        /// 表格文本顏色
        /// </summary>
        private Color textColor = Color.FromArgb(142, 142, 142);

        /// <summary>
        /// 目前選擇的範圍(Width為欄數, Height為列數), Empty表示未選擇
        /// </summary>
        private Size selection = Size.Empty;

        /// <summary>
        /// TableSplitControl類別的建構函式
        /// </summary>
        public TableSplitControl()
        {
            // Selectable lets the control take focus so OnKeyDown can see Enter and Escape.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            // The starting size comes from the 4x4 range with 10-pixel cells and 1-pixel spacing.
            Size = GetPreferredSize(Size.Empty);
        }

        /// <summary>
        /// 取得或設定MinimumCellRange值
        /// </summary>
        public Size MinimumCellRange
        {
            get
            {
                return minimumCellRange;
            }
            set
            {
                minimumCellRange = value;
                // Assigning CellRange to itself clamps the current range into the new limits and
                // resizes the control. If the minimum exceeds the maximum, the minimum wins
                // because Math.Max is applied last.
                CellRange = cellRange;
            }
        }

        /// <summary>
        /// 取得或設定MaximumCellRange值
        /// </summary>
        public Size MaximumCellRange
        {
            get
            {
                return maximumCellRange;
            }
            set
            {
                maximumCellRange = value;
                CellRange = cellRange;
            }
        }

        /// <summary>
        /// 取得或設定CellRange值, 限制在MinimumCellRange與MaximumCellRange之間
        /// </summary>
        public Size CellRange
        {
            get
            {
                return cellRange;
            }
            set
            {
                // Each dimension is clamped with Min against the maximum and then Max against the
                // minimum; e.g. limits 1..8 and value 9x0 give 8x1.
                cellRange = new Size(Math.Max(minimumCellRange.Width, Math.Min(maximumCellRange.Width, value.Width)),
                                     Math.Max(minimumCellRange.Height, Math.Min(maximumCellRange.Height, value.Height)));
                // The control's Size follows the range, so any change to the range, spacing or
                // cell size resizes the control.
                Size = GetPreferredSize(Size.Empty);
                Invalidate();
            }
        }

        /// <summary>
        /// 取得或設定DefaultCellRange值
        /// </summary>
        public Size DefaultCellRange
        {
            get
            {
                return defaultCellRange;
            }
            set
            {
                // Only stored; it takes effect the next time the control is hidden.
                defaultCellRange = value;
            }
        }

        /// <summary>
        /// 取得或設定CellSpacing值
        /// </summary>
        public int CellSpacing
        {
            get
            {
                return cellSpacing;
            }
            set
            {
                cellSpacing = value;
                // Goes through CellRange so the size is recomputed, because spacing feeds
                // GetPreferredSize.
                CellRange = cellRange;
            }
        }

        /// <summary>
        /// 取得或設定CellSize值
        /// </summary>
        public int CellSize
        {
            get
            {
                return cellSize;
            }
            set
            {
                cellSize = value;
                // Goes through CellRange so the size is recomputed from the new cell size.
                CellRange = cellRange;
            }
        }

        /// <summary>
        /// 取得或設定SelectedColor值
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }
            set
            {
                selectedColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 取得或設定BorderColor值
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 取得或設定TextColor值
        /// </summary>
        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 取得依表格範圍計算的大小
        /// </summary>
        /// <param name="proposedSize">建議的大小(不使用)</param>
        /// <returns>控制項大小</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            int step = cellSize + cellSpacing;
            // Each cell takes cellSize plus spacing, one more spacing closes the last gap, 4
            // pixels are margin, and a text line plus 4 pixels holds the label. E.g. 4x4 with size
            // 10 and spacing 1 gives width 4*11+1+4 = 49 and height 49 + Font.Height + 4;
            // proposedSize is ignored.
            return new Size(cellRange.Width * step + cellSpacing + 4, cellRange.Height * step + cellSpacing + 4 + Font.Height + 4);
        }

        /// <summary>
        /// 隱藏時恢復為DefaultCellRange且清除選擇, 下次顯示時為預設大小
        /// </summary>
        /// <param name="e">EventArgs類別的實體</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Only on hiding: the selection is dropped and the range reset, so the next showing
            // starts at the default size with no label.
            if (!Visible)
            {
                selection = Size.Empty;
                CellRange = defaultCellRange;
            }
        }

        /// <summary>
        /// 依滑鼠位置更新選擇範圍, 移到最後一列(欄)時擴大表格
        /// </summary>
        /// <param name="e">MouseEventArgs類別的實體</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int step = cellSize + cellSpacing;
            // The cell under the pointer is (pos - 2) / step + 1 on each axis, clamped between the
            // minimum range and the current range; e.g. with step 11, e.X = 30 gives 28/11 + 1 = 3
            // columns.
            Size newSelection = new Size(Math.Max(minimumCellRange.Width, Math.Min(cellRange.Width, (e.X - 2) / step + 1)),
                                         Math.Max(minimumCellRange.Height, Math.Min(cellRange.Height, (e.Y - 2) / step + 1)));
            // Moving within the same cell skips growing and repainting.
            if (newSelection == selection) return;
            selection = newSelection;
            // Reaching the last column or row adds one to that dimension. CellRange clamps it, so
            // growth stops at the maximum; e.g. in a 4x4 grid, column 4 row 2 makes the grid 5
            // columns by 4 rows.
            if (selection.Width == cellRange.Width || selection.Height == cellRange.Height)
            {
                CellRange = new Size(cellRange.Width + (selection.Width == cellRange.Width ? 1 : 0), cellRange.Height + (selection.Height == cellRange.Height ? 1 : 0));
            }
            Invalidate();
        }

        /// <summary>
        /// 放開左鍵時完成選擇
        /// </summary>
        /// <param name="e">MouseEventArgs類別的實體</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only the left button commits; other buttons leave the selection as it is.
            if (e.Button == MouseButtons.Left) CommitSelection();
        }

        /// <summary>
        /// Enter鍵完成選擇, Esc鍵取消選擇
        /// </summary>
        /// <param name="e">KeyEventArgs類別的實體</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                CommitSelection();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Clearing the selection makes a later Enter or mouse-up do nothing until the
                // mouse picks a cell again.
                selection = Size.Empty;
                Invalidate();
                if (SelectionCancelled != null) SelectionCancelled(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 繪製表格及選擇範圍的文字
        /// </summary>
        /// <param name="e">PaintEventArgs類別的實體</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            grfx.Clear(BackColor);
            int step = cellSize + cellSpacing;
            using (Brush selectedBrush = new SolidBrush(selectedColor))
            using (Pen borderPen = new Pen(borderColor))
            {
                for (int y = 0; y < cellRange.Height; y++)
                {
                    for (int x = 0; x < cellRange.Width; x++)
                    {
                        // Cells start 2 + spacing pixels in. They are cellSize - 1 wide because
                        // DrawRectangle draws one pixel past the width, so each outlined cell
                        // covers cellSize pixels.
                        Rectangle cell = new Rectangle(2 + cellSpacing + x * step, 2 + cellSpacing + y * step, cellSize - 1, cellSize - 1);
                        // The top-left block, selection.Width columns by selection.Height rows, is
                        // filled with the selected colour; all other cells are white.
                        grfx.FillRectangle((x < selection.Width && y < selection.Height) ? selectedBrush : Brushes.White, cell);
                        grfx.DrawRectangle(borderPen, cell);
                    }
                }
            }
            // The label is drawn only while a selection exists.
            if (selection != Size.Empty)
            {
                // The label band sits under the last row and matches the Font.Height + 4 that
                // GetPreferredSize reserves.
                Rectangle textBounds = new Rectangle(0, 2 + cellSpacing + cellRange.Height * step, Width, Font.Height + 4);
                // Rows are shown first, then columns; e.g. "3 x 5" means three rows of five
                // columns.
                TextRenderer.DrawText(grfx, selection.Height + " x " + selection.Width, Font, textBounds, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// 引發SelectedChanged與SelectedCommitted事件
        /// </summary>
        private void CommitSelection()
        {
            // Nothing is raised when nothing is chosen, such as after Escape or before the mouse
            // has moved over the grid.
            if (selection == Size.Empty) return;
            // Height is passed as the row count and Width as the column count. SelectedChanged is
            // raised before SelectedCommitted, so the size is known when the commit arrives.
            if (SelectedChanged != null) SelectedChanged(this, new SelectedChangedEventArgs(selection.Height, selection.Width));
            if (SelectedCommitted != null) SelectedCommitted(this, EventArgs.Empty);
        }

        /// <summary>
        /// SelectedChangedEventArgs類別儲存所選擇的列數與欄數
        /// </summary>
        public class SelectedChangedEventArgs : EventArgs
        {
            /// <summary>
            /// 列數
            /// </summary>
            private int rowCount;

            /// <summary>
            /// 欄數
            /// </summary>
            private int columnCount;

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_rowCount">列數</param>
            /// <param name="_columnCount">欄數</param>
            public SelectedChangedEventArgs(int _rowCount, int _columnCount)
            {
                // Row and column counts are stored exactly as CommitSelection passes them, which
                // is always at least the minimum range.
                rowCount = _rowCount;
                columnCount = _columnCount;
            }

            /// <summary>
            /// 取得RowCount值(唯讀)
            /// </summary>
            public int RowCount
            {
                get
                {
                    return rowCount;
                }
            }

            /// <summary>
            /// 取得ColumnCount值(唯讀)
            /// </summary>
            public int ColumnCount
            {
                get
                {
                    return columnCount;
                }
            }
        }
    }
}
