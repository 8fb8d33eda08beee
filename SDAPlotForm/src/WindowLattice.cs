/*
 * A custom-painted control that frames a PlotPanel child with a border and an optional title bar
 * that holds a close button. The constructor subscribes to the panel's events. A mouse-down on the
 * panel selects this control, a figure text change repaints the caption, and property, undo/redo
 * and selected-object changes are re-raised with this control as sender. OnLayout fits the panel
 * inside the border and title. OnPaint colors the frame from drop-target and selection state and
 * draws the caption and close cross. HitTest sorts a point into border side, close button, title
 * or panel, and OnMouseClick uses it to raise CloseButtonClick. Figure and state calls are passed
 * on to the panel, while the ID and number are kept here for the caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SDAPlotForm.Component;
using static SDAPlotForm.Component.PlotPanel;

namespace SDAPlotForm
{
    /// <summary>
    /// WindowLattice為一個視窗格子, 包含標題列、關閉按鈕及繪製Figure物件的PlotPanel
    /// </summary>
    internal class WindowLattice : Control
    {
        /// <summary>
        /// 框線寬度
        /// </summary>
        private const int BorderWidth = 3;

        /// <summary>
        /// 標題列高度
        /// </summary>
        private const int TitleHeight = 18;

        /// <summary>
        /// SelectChanged事件
        /// </summary>
        public event EventHandler<SelectChangedEventArgs> SelectChanged;

        /// <summary>
        /// CloseButtonClick事件
        /// </summary>
        public event EventHandler CloseButtonClick;

        /// <summary>
        /// FigurePropertyChanged事件
        /// </summary>
        public event EventHandler FigurePropertyChanged;

        /// <summary>
        /// UndoRedoInactive事件
        /// </summary>
        public event EventHandler<UndoRedoInactiveEventArgs> UndoRedoInactive;

        /// <summary>
        /// SelectedObjectChanged事件
        /// </summary>
        public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;

        /// <summary>
        /// 繪圖面板
        /// </summary>
        private PlotPanel plotPanel = new PlotPanel();

        /// <summary>
        /// 是否顯示標題列
        /// </summary>
        private bool bVisibleTitle = true;

        /// <summary>
        /// 所在的列
        /// </summary>
        private int rowNumber;

        /// <summary>
        /// 所在的欄
        /// </summary>
        private int columnNumber;

        /// <summary>
        /// 是否被選擇
        /// </summary>
        private bool bSelected;

        /// <summary>
        /// 是否為拖曳目標
        /// </summary>
        private bool bDropTarget;

        /// <summary>
        /// 目前Figure的識別號碼, 無Figure時為-1
        /// </summary>
        private int figureID = -1;

        /// <summary>
        /// 目前Figure的數字
        /// </summary>
        private int figureNumber;

        /// <summary>
        /// WindowLattice類別的建構函式
        /// </summary>
        public WindowLattice()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw the
            // whole frame into a buffer. ResizeRedraw repaints on every resize, because the title
            // width and the close button position follow Width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            plotPanel.MouseDown += plotPanel_MouseDown;
            plotPanel.FigureTextChanged += plotPanel_FigureTextChanged;
            plotPanel.FigurePropertyChanged += plotPanel_FigurePropertyChanged;
            plotPanel.UndoRedoInactive += plotPanel_UndoRedoInactive;
            plotPanel.SelectedObjectChanged += plotPanel_SelectedObjectChanged;
            // The panel's position is set only in OnLayout, which keeps it inside the border and
            // title area.
            Controls.Add(plotPanel);
        }

        /// <summary>
        /// 取得PlotPanel物件(唯讀)
        /// </summary>
        public PlotPanel PlotPanel
        {
            get
            {
                return plotPanel;
            }
        }

        /// <summary>
        /// 取得或設定是否顯示標題列
        /// </summary>
        public bool IsVisibleTitle
        {
            get
            {
                return bVisibleTitle;
            }
            set
            {
                bVisibleTitle = value;
                // PerformLayout moves the panel's top edge by TitleHeight, and Invalidate redraws
                // the frame with or without the title.
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// 取得或設定RowNumber值
        /// </summary>
        public int RowNumber
        {
            get
            {
                return rowNumber;
            }
            set
            {
                rowNumber = value;
            }
        }

        /// <summary>
        /// 取得或設定ColumnNumber值
        /// </summary>
        public int ColumnNumber
        {
            get
            {
                return columnNumber;
            }
            set
            {
                columnNumber = value;
            }
        }

        /// <summary>
        /// 取得或設定是否被選擇, 值改變時引發SelectChanged事件
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return bSelected;
            }
            set
            {
                // Assigning the current value does nothing, so repeated mouse-downs on an already
                // selected lattice raise SelectChanged only once.
                if (bSelected != value)
                {
                    bSelected = value;
                    Invalidate();
                    if (SelectChanged != null) SelectChanged(this, new SelectChangedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// 取得或設定是否為拖曳目標
        /// </summary>
        public bool IsDropTarget
        {
            get
            {
                return bDropTarget;
            }
            set
            {
                // Only a repaint follows, and in OnPaint the drop-target color takes priority over
                // the selection color.
                if (bDropTarget != value)
                {
                    bDropTarget = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 取得是否有Figure物件(唯讀)
        /// </summary>
        public bool HasFigure
        {
            get
            {
                return plotPanel.HasFigure;
            }
        }

        /// <summary>
        /// 取得目前Figure的識別號碼(唯讀)
        /// </summary>
        public int FigureID
        {
            get
            {
                return figureID;
            }
        }

        /// <summary>
        /// 取得標題列的範圍
        /// </summary>
        private Rectangle TitleBounds
        {
            get
            {
                // Width is clamped at 0 for controls narrower than two border widths. With the
                // title hidden the height is 0, so TitleBounds contains no point.
                return new Rectangle(BorderWidth, BorderWidth, Math.Max(0, Width - 2 * BorderWidth), bVisibleTitle ? TitleHeight : 0);
            }
        }

        /// <summary>
        /// 取得關閉按鈕的範圍
        /// </summary>
        private Rectangle CloseButtonBounds
        {
            get
            {
                Rectangle title = TitleBounds;
                // A square of TitleHeight - 4 = 14 pixels, inset 2 from the title's right and top
                // edges. Example: Width 200 gives a title from X 3 to 197, so the button covers X
                // 181 to 195 and Y 5 to 19.
                return new Rectangle(title.Right - TitleHeight + 2, title.Top + 2, TitleHeight - 4, TitleHeight - 4);
            }
        }

        /// <summary>
        /// 測試指定點位於視窗格子的哪一個部分
        /// </summary>
        /// <param name="pt">以本物件為準的座標</param>
        /// <returns>HitInfo結構</returns>
        public HitInfo HitTest(Point pt)
        {
            // The checks run in this order, so corners count as the left or right border before
            // top or bottom, and any border wins over title and panel. Non-border results carry 0
            // as BorderSides. Example: with Width 200, (1,1) is the Left border and (190,10) is
            // the close button.
            if (!ClientRectangle.Contains(pt)) return new HitInfo(HitPart.None, 0);
            if (pt.X < BorderWidth) return new HitInfo(HitPart.Border, ToolStripStatusLabelBorderSides.Left);
            if (pt.X >= Width - BorderWidth) return new HitInfo(HitPart.Border, ToolStripStatusLabelBorderSides.Right);
            if (pt.Y < BorderWidth) return new HitInfo(HitPart.Border, ToolStripStatusLabelBorderSides.Top);
            if (pt.Y >= Height - BorderWidth) return new HitInfo(HitPart.Border, ToolStripStatusLabelBorderSides.Bottom);
            // The bVisibleTitle test is needed because CloseButtonBounds keeps its 14-pixel height
            // even when the title is hidden, and without the test it would claim points inside the
            // panel area.
            if (bVisibleTitle && CloseButtonBounds.Contains(pt)) return new HitInfo(HitPart.CloseButton, 0);
            if (TitleBounds.Contains(pt)) return new HitInfo(HitPart.Title, 0);
            return new HitInfo(HitPart.PlotPanel, 0);
        }

        /// <summary>
        /// 取消追蹤滑鼠
        /// </summary>
        public void CancelTraceMouse()
        {
            plotPanel.CancelTraceMouse();
        }

        /// <summary>
        /// 儲存目前Figure的狀態
        /// </summary>
        /// <param name="state">PlotPanelState出參</param>
        /// <returns>若有Figure傳回true; 反之, 則傳回false</returns>
        public bool SaveState(out PlotPanelState state)
        {
            return plotPanel.SaveState(out state);
        }

        /// <summary>
        /// 回復指定狀態的Figure
        /// </summary>
        /// <param name="state">PlotPanelState物件</param>
        /// <param name="_figureID">識別號碼</param>
        /// <param name="_figureNumber">Figure的數字</param>
        public void RestoreFigure(PlotPanelState state, int _figureID, int _figureNumber)
        {
            // The panel state is restored first, and the ID and number are then stored so the
            // repaint shows the restored figure's caption.
            plotPanel.RestoreState(state);
            figureID = _figureID;
            figureNumber = _figureNumber;
            Invalidate();
        }

        /// <summary>
        /// 設定Figure物件, (null, -1, 0)表示清除
        /// </summary>
        /// <param name="figure">Figure物件</param>
        /// <param name="_figureID">識別號碼</param>
        /// <param name="_figureNumber">Figure的數字</param>
        public void SetFigure(Figure figure, int _figureID, int _figureNumber)
        {
            // Passing (null, -1, 0) sets figureID to -1, so OnPaint draws an empty caption.
            plotPanel.Figure = figure;
            figureID = _figureID;
            figureNumber = _figureNumber;
            Invalidate();
        }

        /// <summary>
        /// 轉移狀態到目標視窗格子
        /// </summary>
        /// <param name="state">PlotPanelState物件</param>
        /// <param name="target">目標物件</param>
        public void TranslateState(PlotPanelState state, WindowLattice target)
        {
            // Reaches the target's private plotPanel directly, which C# allows because both
            // objects are of this class.
            plotPanel.TranslateState(state, target.plotPanel);
        }

        /// <summary>
        /// 刪除指定的狀態
        /// </summary>
        /// <param name="state">PlotPanelState物件</param>
        public void DestoryState(PlotPanelState state)
        {
            plotPanel.DestoryState(state);
        }

        /// <summary>
        /// 刪除所有狀態
        /// </summary>
        public void DestoryAllState()
        {
            plotPanel.DestoryAllState();
        }

        /// <summary>
        /// 按下滑鼠時選擇本物件
        /// </summary>
        /// <param name="e">MouseEventArgs類別的實體</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // This only sees clicks on the frame and title; clicks inside the panel go to the
            // child and select through plotPanel_MouseDown.
            IsSelected = true;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 按一下關閉按鈕時引發CloseButtonClick事件
        /// </summary>
        /// <param name="e">MouseEventArgs類別的實體</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // The base runs first, so MouseClick subscribers are called before CloseButtonClick.
            // Only left clicks that land on the button raise the event, and the button can only be
            // hit while the title is visible.
            if (e.Button == MouseButtons.Left && HitTest(e.Location).Part == HitPart.CloseButton)
            {
                if (CloseButtonClick != null) CloseButtonClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 把PlotPanel放在框線與標題列以內
        /// </summary>
        /// <param name="levent">LayoutEventArgs類別的實體</param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Example: with the title shown, top = 3 + 18 = 21, so a lattice 150 high gives the
            // panel a height of 150 - 21 - 3 = 126; with the title hidden, top is 3.
            int top = BorderWidth + (bVisibleTitle ? TitleHeight : 0);
            plotPanel.Bounds = new Rectangle(BorderWidth, top, Math.Max(0, Width - 2 * BorderWidth), Math.Max(0, Height - top - BorderWidth));
        }

        /// <summary>
        /// 繪製框線、標題列及關閉按鈕
        /// </summary>
        /// <param name="e">PaintEventArgs類別的實體</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            // The frame color fills the whole client area, and the title and panel later cover all
            // of it except the 3-pixel border.
            grfx.Clear(bDropTarget ? Color.Orange : (bSelected ? SystemColors.Highlight : SystemColors.ControlDark));
            if (bVisibleTitle)
            {
                Rectangle title = TitleBounds;
                grfx.FillRectangle(bSelected ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, title);
                string text = "";
                // A non-negative ID is taken to mean a figure is set, and plotPanel.Figure is then
                // read without a null check, so a Figure must be present whenever figureID >= 0.
                if (figureID >= 0)
                {
                    text = "Figure " + figureNumber;
                    if (plotPanel.Figure.Text != "") text += ": " + plotPanel.Figure.Text;
                }
                Rectangle closeBounds = CloseButtonBounds;
                // The text rectangle ends at the close button's left edge, so a long caption is
                // cut with an ellipsis before the cross.
                TextRenderer.DrawText(grfx, text, Font, new Rectangle(title.X + 2, title.Y, closeBounds.Left - title.X - 2, title.Height),
                    bSelected ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                // Shrinks the 14-pixel button square to 8 pixels, so the two diagonals form an
                // inset cross.
                closeBounds.Inflate(-3, -3);
                grfx.DrawLine(SystemPens.ControlText, closeBounds.Left, closeBounds.Top, closeBounds.Right, closeBounds.Bottom);
                grfx.DrawLine(SystemPens.ControlText, closeBounds.Left, closeBounds.Bottom, closeBounds.Right, closeBounds.Top);
            }
            // Calling the base last raises Paint after the frame is drawn, so handlers draw on top
            // of it.
            base.OnPaint(e);
        }

        /// <summary>
        /// 呈現plotPanel_MouseDown事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">MouseEventArgs類別的實體</param>
        private void plotPanel_MouseDown(object sender, MouseEventArgs e)
        {
            IsSelected = true;
        }

        /// <summary>
        /// 呈現plotPanel_FigureTextChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void plotPanel_FigureTextChanged(object sender, EventArgs e)
        {
            // A figure text change affects only the caption, so a repaint is enough and no layout
            // is needed.
            Invalidate();
        }

        /// <summary>
        /// 呈現plotPanel_FigurePropertyChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void plotPanel_FigurePropertyChanged(object sender, EventArgs e)
        {
            // Re-raised with this lattice as sender, so listeners can tell which lattice's figure
            // changed.
            if (FigurePropertyChanged != null) FigurePropertyChanged(this, e);
        }

        /// <summary>
        /// 呈現plotPanel_UndoRedoInactive事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">UndoRedoInactiveEventArgs類別的實體</param>
        private void plotPanel_UndoRedoInactive(object sender, UndoRedoInactiveEventArgs e)
        {
            if (UndoRedoInactive != null) UndoRedoInactive(this, e);
        }

        /// <summary>
        /// 呈現plotPanel_SelectedObjectChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">SelectedObjectChangedEventArgs類別的實體</param>
        private void plotPanel_SelectedObjectChanged(object sender, SelectedObjectChangedEventArgs e)
        {
            if (SelectedObjectChanged != null) SelectedObjectChanged(this, e);
        }

        /// <summary>
        /// HitPart列舉型別
        /// </summary>
        public enum HitPart
        {
            None,
            Title,
            Border,
            CloseButton,
            PlotPanel
        }

        /// <summary>
        /// HitInfo結構儲存HitTest的結果
        /// </summary>
        public struct HitInfo
        {
            /// <summary>
            /// 所在部分
            /// </summary>
            private HitPart part;

            /// <summary>
            /// 所在框線的邊
            /// </summary>
            private ToolStripStatusLabelBorderSides borderSides;

            /// <summary>
            /// 利用類別的建構函式初始化結構的新實體
            /// </summary>
            /// <param name="_part">所在部分</param>
            /// <param name="_borderSides">所在框線的邊</param>
            public HitInfo(HitPart _part, ToolStripStatusLabelBorderSides _borderSides)
            {
                part = _part;
                borderSides = _borderSides;
            }

            /// <summary>
            /// 取得Part值(唯讀)
            /// </summary>
            public HitPart Part
            {
                get
                {
                    return part;
                }
            }

            /// <summary>
            /// 取得BorderSides值(唯讀)
            /// </summary>
            public ToolStripStatusLabelBorderSides BorderSides
            {
                get
                {
                    return borderSides;
                }
            }
        }

        /// <summary>
        /// SelectChangedEventArgs類別儲存是否被選擇
        /// </summary>
        public class SelectChangedEventArgs : EventArgs
        {
            /// <summary>
            /// 是否被選擇
            /// </summary>
            private bool bSelected;

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_isSelected">是否被選擇</param>
            public SelectChangedEventArgs(bool _isSelected)
            {
                bSelected = _isSelected;
            }

            /// <summary>
            /// 取得IsSelected值(唯讀)
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return bSelected;
                }
            }
        }
    }
}
