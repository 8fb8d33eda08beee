/*
 * Lays out a grid of WindowLattice panels inside a container Panel, assigns Figure objects to
 * those cells, and keeps a TabStrip with one tab per figure in step with them. Changing
 * WindowLatticeSplitMethod grows the lattice array but never shrinks it, rebuilds the layout and
 * lets FigureManager spread the figures over the visible cells again. Container resizes share the
 * space out again and keep the proportions of rows and columns the user has dragged. Mouse events
 * from every lattice drive one drag state (traceType, traceIndex1, traceIndex2, bTraceMouse), used
 * to move a shared border or to drop one cell's figure onto another. The nested FigureManager
 * tracks figure IDs, display numbers, which lattice holds each figure and each lattice's saved
 * PlotPanelState values, and tab selection and closing are routed into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using EUControl;
using SDAInterface;
using static SDAPlotForm.Component.PlotPanel;
using SDAClass;

namespace SDAPlotForm
{
    /// <summary>
    /// WindowLatticeManager管理一個視窗格子集合, 每一個視窗格子允許可以繪製Figure物件
    /// </summary>
    /// <version>1.0.0</version>
    internal class WindowLatticeManager : IDisposable
    {
        /// <summary>
        /// SelectedWindowLatticeChanged事件
        /// </summary>
        public event EventHandler SelectedWindowLatticeChanged;

        /// <summary>
        /// SelectedWindowLatticeFigureDeleted事件
        /// </summary>
        public event EventHandler SelectedWindowLatticeFigureDeleted;

        /// <summary>
        /// SelectedWindowLatticeUndoRedoInactive事件
        /// </summary>
        public event EventHandler<UndoRedoInactiveEventArgs> SelectedWindowLatticeUndoRedoInactive;

        /// <summary>
        /// SelectedWindowLatticeSelectedObjectChanged事件
        /// </summary>
        public event EventHandler<SelectedObjectChangedEventArgs> SelectedWindowLatticeSelectedObjectChanged;

        /// <summary>
        /// SelectedWindowLatticeFigurePropertyChanged事件
        /// </summary>
        public event EventHandler SelectedWindowLatticeFigurePropertyChanged;

        /// <summary>
        /// WindowLattice多維陣列物件
        /// </summary>
        private WindowLattice[,] windowLattices = new WindowLattice[0, 0];

        /// <summary>
        /// FigureManager物件
        /// </summary>
        private FigureManager figureManager;

        /// <summary>
        /// 容器Panel
        /// </summary>
        private Panel container;

        /// <summary>
        /// TabStrip物件
        /// </summary>
        private TabStrip tabStrip;

        /// <summary>
        /// WindowLatticeSplitMethod物件
        /// </summary>
        private SplitMethod splitMethod = new SplitMethod(0, 0);

        /// <summary>
        /// selectedWindowLattice物件
        /// </summary>
        private WindowLattice selectedWindowLattice;

        /// <summary>
        /// dropTargetWindowLattice物件
        /// </summary>
        private WindowLattice dropTargetWindowLattice;

        /// <summary>
        /// minCellSize物件
        /// </summary>
        private Size minCellSize = new Size(25, 25);

        /// <summary>
        /// Bitmap物件
        /// </summary>
        private Bitmap bmpFigure;

        /// <summary>
        /// 各欄寬, 是否由使用者變更過的位元陣列旗標
        /// </summary>
        private BitArray cellWidthChangedFlags = new BitArray(32);

        /// <summary>
        /// 各列高, 是否由使用者變更過的位元陣列旗標
        /// </summary>
        private BitArray cellHeightChangedFlags = new BitArray(32);

        /// <summary>
        /// 是否呈現Suppress Layout
        /// </summary>
        private bool bSuppressLayout;

        /// <summary>
        /// ContextMenuStrip1物件
        /// </summary>
        private ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();

        /// <summary>
        /// ShowContextMenuFigureID值
        /// </summary>
        private int showContextMenuFigureID = -1;

        /// <summary>
        /// 追蹤滑鼠的模式, 追蹤類型有: None, Width(水平方向改變), Height(垂直方向改變), Location(水平和垂直方向改變)
        /// </summary>
        private TraceType traceType;

        /// <summary>
        /// 追蹤滑鼠是否按住
        /// </summary>
        private bool bTraceMouse;

        /// <summary>
        /// 追蹤物件作業索引值1
        /// </summary>
        private int traceIndex1;

        /// <summary>
        /// 追蹤物件作業索引值2
        /// </summary>
        private int traceIndex2;

        /// <summary>
        /// WindowLatticeManager類別的建構函式
        /// </summary>
        /// <param name="_tabStrip">輸入TabStrip物件</param>
        /// <param name="_container">輸入容器Panel</param>
        public WindowLatticeManager(TabStrip _tabStrip, Panel _container)
        {
            // The order matters: figureManager and container must exist before
            // WindowLatticeSplitMethod is assigned below, because the setter adds new lattices to
            // container.Controls, reads the container size and may call
            // figureManager.UpdateLayout.
            bmpFigure = Properties.Resources.chart_curve;
            figureManager = new FigureManager(this);
            tabStrip = _tabStrip;
            container = _container;
            //
            tabStrip.Visible = false;
            // splitMethod starts as (0, 0), so this 1x1 value always differs from it: the setter
            // creates windowLattices[0, 0], lays it out and selects it through Initial, so a
            // selected lattice exists before any figure is added.
            WindowLatticeSplitMethod = new SplitMethod(1, 1);
            //
            ToolStripMenuItem toolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem1.Size = new Size(152, 22);
            toolStripMenuItem1.Text = "test";
            // contextMenuStrip1_Opening removes and disposes every item, this one included, and
            // rebuilds the whole list each time the menu opens.
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(153, 48);
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            //
            GlobalVariable.PlotForm.PlotFormDeactivate += PlotForm_PlotFormDeactivate;
            // A container resize shares the space out again, keeping the proportions of
            // user-resized rows and columns.
            container.Resize += container_Resize;
            // Selecting a tab, closing a tab and right-clicking a tab are the three ways the strip
            // feeds back into FigureManager and the context menu.
            tabStrip.SelectedTabChanged += tabStrip_SelectedTabChanged;
            tabStrip.TabClosed += tabStrip_TabClosed;
            tabStrip.ContextMenuAllowDispaly += tabStrip_ContextMenuAllowDispaly;
        }

        /// <summary>
        /// 取得SelectedWindowLattice值(唯讀)
        /// </summary>
        public WindowLattice SelectedWindowLattice
        {
            get
            {
                // Assigned only in windowLattice_SelectChanged; many members here read it without
                // a null check and rely on Initial having selected a cell.
                return selectedWindowLattice;
            }
        }

        /// <summary>
        /// 取得或設定WindowLatticeSplitMethod值
        /// </summary>
        public SplitMethod WindowLatticeSplitMethod
        {
            set
            {
                // Assigning a value with the same row and column counts does nothing, so no layout
                // or figure redistribution takes place.
                if (value.RowCount != splitMethod.RowCount ||
                    value.ColumnCount != splitMethod.ColumnCount)
                {
                    // Both counts must be at least 1; a 0 or negative count throws before any
                    // state is changed.
                    if (value.RowCount < 1 || value.ColumnCount < 1)
                    {
                        throw (new ArgumentOutOfRangeException("WindowLatticeSplitMethod的RowCount和ColumnCount均必須大於1!"));
                    }
                    // The array can be larger than the current splitMethod, because reducing the
                    // split keeps the surplus lattices and only hides them.
                    int rowCount = windowLattices.GetLength(0);
                    int colCount = windowLattices.GetLength(1);
                    WindowLattice[,] newWindowLattices = null;
                    // A new array is made only when the request is bigger in at least one
                    // dimension, and it takes the larger size in each. Example: the array is 3x3
                    // and the request is 2 rows by 4 columns; 3 < 4, so the new array is Max(2,3)
                    // = 3 by Max(4,3) = 4.
                    if (rowCount < value.RowCount || colCount < value.ColumnCount)
                    {
                        newWindowLattices = new WindowLattice[Math.Max(value.RowCount, rowCount), Math.Max(value.ColumnCount, colCount)];
                    }
                    if (newWindowLattices != null)
                    {
                        int newRowCount = newWindowLattices.GetLength(0);
                        int newColCount = newWindowLattices.GetLength(1);
                        // Existing lattices are carried over as the same objects, so their figures
                        // and saved states survive the resize.
                        for (int y = 0; y < rowCount; y++)
                        {
                            for (int x = 0; x < colCount; x++)
                            {
                                newWindowLattices[y, x] = windowLattices[y, x];
                            }
                        }
                        // Fills the new columns of the old rows. With the 3x3 to 3x4 example, this
                        // creates the cells at column 3 of rows 0 to 2.
                        for (int y = 0; y < rowCount; y++)
                        {
                            for (int x = colCount; x < newColCount; x++)
                            {
                                WindowLattice windowLattice = BuildWindowLattice();
                                windowLattice.RowNumber = y;
                                windowLattice.ColumnNumber = x;
                                newWindowLattices[y, x] = windowLattice;
                            }
                        }
                        // Fills every column of each new row, the new columns included. RowNumber
                        // and ColumnNumber match the array position, which the mouse handlers use
                        // to find neighbors.
                        for (int y = rowCount; y < newRowCount; y++)
                        {
                            for (int x = 0; x < newColCount; x++)
                            {
                                WindowLattice windowLattice = BuildWindowLattice();
                                windowLattice.RowNumber = y;
                                windowLattice.ColumnNumber = x;
                                newWindowLattices[y, x] = windowLattice;
                            }
                        }
                        // The user-changed flags grow in steps of 32 so that container_Resize can
                        // index them by any row or column; new bits start as false.
                        windowLattices = newWindowLattices;
                        while (cellWidthChangedFlags.Length < newColCount) cellWidthChangedFlags.Length = cellWidthChangedFlags.Length + 32;
                        while (cellHeightChangedFlags.Length < newRowCount) cellHeightChangedFlags.Length = cellHeightChangedFlags.Length + 32;
                    }
                    // Stored before the layout step, because the size check below, UpdateLayout
                    // and Initial all read splitMethod.
                    splitMethod = value;
                    // Each cell needs at least minCellSize; with the default 25 and 4 columns, a
                    // container narrower than 100 hides every lattice and sets bSuppressLayout, so
                    // the next resize that fits runs a full even layout.
                    if (container.Width < minCellSize.Width * splitMethod.ColumnCount ||
                        container.Height < minCellSize.Height * splitMethod.RowCount)
                    {
                        bSuppressLayout = true;
                        foreach (WindowLattice windowLattice in windowLattices)
                        {
                            windowLattice.Visible = false;
                        }
                    }
                    else
                    {
                        // An even layout: every visible cell gets the same size and surplus
                        // lattices are hidden.
                        UpdateLayout();
                    }
                    // Initial clears the user-changed flags, sets title visibility and moves the
                    // selection to [0, 0] if the selected cell is now outside the grid.
                    Initial();
                    // FigureManager.UpdateLayout spreads all figures over the visible cells in
                    // ascending ID order, which can change what the selected cell shows; the
                    // figure it showed before is remembered and selected again, wherever it has
                    // landed.
                    if (selectedWindowLattice.HasFigure)
                    {
                        int figureID = selectedWindowLattice.FigureID;
                        figureManager.UpdateLayout();
                        if (selectedWindowLattice.FigureID != figureID)
                        {
                            figureManager.SelectFigure(figureID);
                        }
                    }
                }
            }
            get
            {
                return splitMethod;
            }
        }

        /// <summary>
        /// 取得或設定MinimumCellSize值
        /// </summary>
        public Size MinimumCellSize
        {
            set
            {
                // Sizes below 25 in either direction throw. The new value is not applied at once;
                // it takes effect at the next container resize or split change.
                if (value.Width < 25 || value.Height < 25)
                {
                    throw (new ArgumentOutOfRangeException("MinimumCellSize寬高均不能小於25!"));
                }
                minCellSize = value;
            }
            get
            {
                return minCellSize;
            }
        }

        /// <summary>
        /// 取得IsTraceMouse值(唯讀)
        /// </summary>
        public bool IsTraceMouse
        {
            get
            {
                // True from a MouseDown that started a border or title drag until
                // CancelTraceMouse.
                return bTraceMouse;
            }
        }

        /// <summary>
        /// 取得FigureCount值(唯讀)
        /// </summary>
        public int FigureCount
        {
            get
            {
                // The number of registered figures, counted across all lattices whether shown or
                // covered.
                return figureManager.FigureCount;
            }
        }

        /// <summary>
        /// 呈現tabStrip_SelectedTabChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="tsea">TabStripEventArgs類別的實體</param>
        private void tabStrip_SelectedTabChanged(object sender, TabStrip.TabStripEventArgs tsea)
        {
            // Shows the figure for the chosen tab in the lattice that holds it and selects that
            // lattice; an unknown key makes SelectFigure return false and nothing changes.
            figureManager.SelectFigure(tsea.Key);
        }

        /// <summary>
        /// 呈現tabStrip_TabClosed事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="tscea">TabStripClosedEventArgs類別的實體</param>
        private void tabStrip_TabClosed(object sender, TabStrip.TabStripClosedEventArgs tscea)
        {
            // Of the methods here, only this one calls figureManager.DeleteFigure; the close
            // button, the Delete menu item and DeleteSelectedWindowLatticeFigure only call
            // tabStrip.CloseAssignTab.
            figureManager.DeleteFigure(tscea.Key);
            if (SelectedWindowLatticeFigureDeleted != null) SelectedWindowLatticeFigureDeleted(this, EventArgs.Empty);
            // The strip is hidden once one figure or none is left. AddFigure makes it visible
            // again only when a figure is added while at least one already exists.
            if (figureManager.FigureCount <= 1) tabStrip.Visible = false;
        }

        /// <summary>
        /// 呈現tabStrip_ContextMenuAllowDispaly事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="tsea">TabStripEventArgs類別的實體</param>
        private void tabStrip_ContextMenuAllowDispaly(object sender, TabStrip.TabStripEventArgs tsea)
        {
            // Stores the key of the right-clicked tab before showing the menu, so the Opening
            // handler can name it and deleteMenuItem_Click can close it.
            showContextMenuFigureID = tsea.Key;
            contextMenuStrip1.Show(tabStrip, tabStrip.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// 呈現contextMenuStrip1_Opening事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">CancelEventArgs類別的實體</param>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removes and disposes the previous items first, so each opening starts from an empty
            // menu and old click handlers are released with their items.
            while (contextMenuStrip1.Items.Count > 0)
            {
                ToolStripItem item = contextMenuStrip1.Items[0];
                contextMenuStrip1.Items.RemoveAt(0);
                item.Dispose();
            }
            ToolStripMenuItem menuItem;
            // One item per figure, in ascending figure ID order because the infos come from
            // FigureManager's sorted list.
            FigureManager.FigureSimpleInfo[] figureSimpleInfos = figureManager.GetAllFigureSimpleInformation();
            string figureName = "";
            //add Select Figure menu item
            foreach (FigureManager.FigureSimpleInfo figureSimpleInfo in figureSimpleInfos)
            {
                // An empty title gives a label such as "Figure 3"; a title "Speed" gives "Figure
                // 3(Speed)".
                if (figureSimpleInfo.FigureTitle == "")
                {
                    menuItem = new ToolStripMenuItem(figureSimpleInfo.FigureNumber);
                }
                else
                {
                    menuItem = new ToolStripMenuItem(figureSimpleInfo.FigureNumber + "(" + figureSimpleInfo.FigureTitle + ")");
                }
                // The ID is stored as a string and parsed back with int.Parse in
                // selecMenuItem_Click.
                menuItem.Tag = figureSimpleInfo.FigureID.ToString();
                menuItem.Click += selecMenuItem_Click;
                // Checks the item for the figure that the selected lattice currently shows.
                if (selectedWindowLattice.HasFigure && selectedWindowLattice.FigureID == figureSimpleInfo.FigureID)
                {
                    menuItem.Checked = true;
                }
                // Keeps the label of the right-clicked figure for the Delete item; if no figure
                // matches showContextMenuFigureID, the Delete item text begins with an empty name.
                if (figureSimpleInfo.FigureID == showContextMenuFigureID)
                {
                    figureName = menuItem.Text;
                }
                contextMenuStrip1.Items.Add(menuItem);
            }
            //add Separator
            contextMenuStrip1.Items.Add(new ToolStripSeparator());
            //add Delete Figure menu item
            menuItem = new ToolStripMenuItem(figureName + " " + PlotForm.strDelete);
            // Deletes the figure whose tab was right-clicked, not the one in the selected lattice.
            menuItem.Click += deleteMenuItem_Click;
            contextMenuStrip1.Items.Add(menuItem);
            //add Separator
            contextMenuStrip1.Items.Add(new ToolStripSeparator());
            //add Delete All Figure menu item
            menuItem = new ToolStripMenuItem(PlotForm.strDeleteAll);
            // Clears every tab and every figure through deleteAllMenuItem_Click.
            menuItem.Click += deleteAllMenuItem_Click;
            contextMenuStrip1.Items.Add(menuItem);
        }

        /// <summary>
        /// 呈現deleteAllMenuItem_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void deleteAllMenuItem_Click(object sender, EventArgs e)
        {
            // The tab pages are cleared first and then every FigureManager record; the public
            // DeleteAllFigure takes the same two steps.
            tabStrip.DeleteAllPage();
            figureManager.DeleteAllFigure();
        }

        /// <summary>
        /// 呈現deleteMenuItem_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            // Only the tab is closed here; the figure record is removed in tabStrip_TabClosed.
            tabStrip.CloseAssignTab(showContextMenuFigureID);
        }

        /// <summary>
        /// 呈現selecMenuItem_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void selecMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the figure ID as text; this handler changes only the tab selection and
            // does not call figureManager directly.
            tabStrip.SelectedAssignTab(int.Parse(((ToolStripMenuItem)sender).Tag.ToString()));
        }

        /// <summary>
        /// 呈現PlotForm_PlotFormDeactivate事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void PlotForm_PlotFormDeactivate(object sender, EventArgs e)
        {
            // Stops any border or title drag when the plot form loses focus, so a drag cannot stay
            // active after a mouse release that this class never sees.
            CancelTraceMouse();
            if (selectedWindowLattice != null)
            {
                selectedWindowLattice.CancelTraceMouse();
            }
        }

        /// <summary>
        /// 呈現container_Resize事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void container_Resize(object sender, EventArgs e)
        {
            // The same minimum check as the split setter: when the cells cannot fit, all lattices
            // are hidden and their sizes are left as they were.
            if (container.Width < minCellSize.Width * splitMethod.ColumnCount || container.Height < minCellSize.Height * splitMethod.RowCount)
            {
                foreach (WindowLattice windowLattice in windowLattices)
                {
                    windowLattice.Visible = false;
                }
                return;
            }
            // After a split change found the container too small, the first resize that fits runs
            // an even UpdateLayout, since the user-changed flags were already cleared by Initial.
            if (bSuppressLayout)
            {
                UpdateLayout();
                bSuppressLayout = false;
                return;
            }
            // Default share per cell; the remainder of the integer division is not used. Example:
            // a width of 403 with 4 columns gives 100 pixels each.
            int cellWidth = container.Width / splitMethod.ColumnCount;    //每欄寬
            int cellHeight = container.Height / splitMethod.RowCount;    //每列高
            //
            List<int> values = new List<int>();
            int totalDist = 0;
            int index = 0;
            //(1) set each row height
            for (int y = 0; y < splitMethod.RowCount; y++)
            {
                //若使用者強制設定過該列高, 則添加列高至value的List集合中
                if (cellHeightChangedFlags[y])
                {
                    // Starts a new run at the first user-changed row met after an unchanged row or
                    // at the start.
                    if (values.Count == 0) index = y;
                    WindowLattice windowLattice = windowLattices[y, 0];
                    values.Add(windowLattice.Height);
                    totalDist += windowLattice.Height;
                }
                //未強制設定過該列高
                if (y == (splitMethod.RowCount - 1) || !cellHeightChangedFlags[y])
                {
                    //對於value的List集合中的元素進行縮放以符合該容器高, 且各列高不能小於minCellSize
                    if (values.Count != 0)
                    {
                        // The run as a whole gets as much height as the same number of default
                        // rows, shared in proportion to its current heights.
                        int totalDist2 = 0;
                        int totalDist3 = values.Count * cellHeight;
                        for (int i = 0; i < values.Count; i++)
                        {
                            WindowLattice windowLattice = windowLattices[index + i, 0];
                            // Example: a run of heights 150 and 50 (totalDist 200) with cellHeight
                            // 120 has a target of 240, which gives rounded heights of 180 and 60.
                            int height = (int)Math.Round(windowLattice.Height / (totalDist * 1.0) * totalDist3);
                            // No row shrinks below minCellSize.Height, which can push the sum over
                            // the target.
                            if (height < minCellSize.Height) height = minCellSize.Height;
                            windowLattice.Height = height;
                            totalDist2 += height;
                        }
                        // Rounding can leave the sum short, so 1 pixel at a time is added
                        // round-robin from the top row of the run until it reaches the target.
                        if (totalDist2 < totalDist3)
                        {
                            int restDist = totalDist3 - totalDist2;
                            while (restDist > 0)
                            {
                                for (int i = 0; i < values.Count && restDist > 0; i++)
                                {
                                    windowLattices[index + i, 0].Height += 1;
                                    restDist--;
                                }
                            }
                        }
                        else if (totalDist2 > totalDist3)
                        {
                            // When rounding or the minimum clamp overshoots, 1 pixel at a time is
                            // taken round-robin, only from rows still taller than the minimum.
                            int restDist = totalDist2 - totalDist3;
                            while (restDist > 0)
                            {
                                for (int i = 0; i < values.Count && restDist > 0; i++)
                                {
                                    WindowLattice windowLattice = windowLattices[index + i, 0];
                                    if (windowLattice.Height > minCellSize.Height)
                                    {
                                        windowLattice.Height -= 1;
                                        restDist--;
                                    }
                                }
                            }
                        }
                        //讓同一列中的每個視窗物件的列高均相同
                        for (int q = 0; q < values.Count; q++)
                        {
                            // Heights were worked out on column 0 only; each other column in the
                            // run's rows copies that height.
                            int i = index + q;
                            WindowLattice fromWindowLattice = windowLattices[i, 0];
                            for (int j = 1; j < splitMethod.ColumnCount; j++)
                            {
                                windowLattices[i, j].Height = fromWindowLattice.Height;
                            }
                        }
                    }
                    // An unchanged row, including one that ends a run, takes the default height in
                    // every column.
                    if (!cellHeightChangedFlags[y])
                    {
                        for (int i = 0; i < splitMethod.ColumnCount; i++)
                        {
                            windowLattices[y, i].Height = cellHeight;
                        }
                    }
                    // Resets the run accumulators so the next run of user-changed rows starts from
                    // zero; values is also reused by the column pass below.
                    totalDist = 0;
                    values.Clear();
                }
            }
            //(2) set each column width
            for (int x = 0; x < splitMethod.ColumnCount; x++)
            {
                //若使用者強制設定過該欄寬, 則添加欄寬至value的List集合中
                if (cellWidthChangedFlags[x])
                {
                    // Same run logic as for rows, applied to column widths taken from row 0.
                    if (values.Count == 0) index = x;
                    WindowLattice windowLattice = windowLattices[0, x];
                    values.Add(windowLattice.Width);
                    totalDist += windowLattice.Width;
                }
                //未強制設定過該欄寬
                if (x == (splitMethod.ColumnCount - 1) || !cellWidthChangedFlags[x])
                {
                    //對於value的List集合中的元素進行縮放以符合該容器寬, 且各欄寬不能小於minCellSize
                    if (values.Count != 0)
                    {
                        int totalDist2 = 0;
                        // The run gets the width of the same number of default columns, shared in
                        // proportion. Example: widths 300 and 100 with cellWidth 100 give a target
                        // of 200, so 150 and 50.
                        int totalDist3 = values.Count * cellWidth;
                        for (int i = 0; i < values.Count; i++)
                        {
                            WindowLattice windowLattice = windowLattices[0, index + i];
                            int width = (int)Math.Round(windowLattice.Width / (totalDist * 1.0) * totalDist3);
                            // No column narrower than minCellSize.Width; the correction loops
                            // below restore the target sum.
                            if (width < minCellSize.Width) width = minCellSize.Width;
                            windowLattice.Width = width;
                            totalDist2 += width;
                        }
                        if (totalDist2 < totalDist3)
                        {
                            // Adds 1 pixel at a time round-robin from the left of the run until
                            // the target width is reached.
                            int restDist = totalDist3 - totalDist2;
                            while (restDist > 0)
                            {
                                for (int i = 0; i < values.Count && restDist > 0; i++)
                                {
                                    windowLattices[0, index + i].Width += 1;
                                    restDist--;
                                }
                            }
                        }
                        else if (totalDist2 > totalDist3)
                        {
                            // Takes 1 pixel at a time round-robin, only from columns wider than
                            // the minimum, until the run is back at the target.
                            int restDist = totalDist2 - totalDist3;
                            while (restDist > 0)
                            {
                                for (int i = 0; i < values.Count && restDist > 0; i++)
                                {
                                    WindowLattice windowLattice = windowLattices[0, index + i];
                                    if (windowLattice.Width > minCellSize.Width)
                                    {
                                        windowLattice.Width -= 1;
                                        restDist--;
                                    }
                                }
                            }
                        }
                        //讓同一欄中的每個視窗物件的欄寬均相同
                        for (int q = 0; q < values.Count; q++)
                        {
                            // Widths were worked out on row 0 only; each other row copies the
                            // width of the column.
                            int i = index + q;
                            WindowLattice fromWindowLattice = windowLattices[0, i];
                            for (int j = 1; j < splitMethod.RowCount; j++)
                            {
                                windowLattices[j, i].Width = fromWindowLattice.Width;
                            }
                        }
                    }
                    // An unchanged column, including one that ends a run, takes the default width
                    // in every row.
                    if (!cellWidthChangedFlags[x])
                    {
                        for (int i = 0; i < splitMethod.RowCount; i++)
                        {
                            windowLattices[i, x].Width = cellWidth;
                        }
                    }
                    // Clears the run state before the next column.
                    totalDist = 0;
                    values.Clear();
                }
            }
            //resum the views
            int width2 = 0;
            // Lays the cells out again: x adds up the widths along each row and y adds up the row
            // heights from column 0, and every cell inside the split is made visible.
            int height2 = 0;
            for (int y = 0; y < splitMethod.RowCount; y++)
            {
                width2 = 0;
                for (int x = 0; x < splitMethod.ColumnCount; x++)
                {
                    WindowLattice windowLattice = windowLattices[y, x];
                    windowLattice.Location = new Point(width2, height2);
                    windowLattice.Visible = true;
                    width2 += windowLattice.Width;
                }
                height2 += windowLattices[y, 0].Height;
            }
        }

        /// <summary>
        /// 呈現windowLattice_SelectChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="ea">SelectChangedEventArgs類別的實體</param>
        private void windowLattice_SelectChanged(object sender, WindowLattice.SelectChangedEventArgs ea)
        {
            // Only a lattice becoming selected is handled; deselection events are ignored. Single
            // selection is kept by clearing IsSelected on the previous lattice.
            if (ea.IsSelected)
            {
                if (selectedWindowLattice != sender)
                {
                    if (selectedWindowLattice != null) selectedWindowLattice.IsSelected = false;
                    selectedWindowLattice = (WindowLattice)sender;
                }
                // The tab strip follows the selection: the tab for the shown figure is selected,
                // or tab selection is disabled when the cell is empty.
                if (selectedWindowLattice.HasFigure)
                {
                    tabStrip.EnableSelectedTab = true;
                    tabStrip.SelectedAssignTab(selectedWindowLattice.FigureID);
                }
                else
                {
                    tabStrip.EnableSelectedTab = false;
                }
                // Raised for every selection event, including a repeat selection of the same
                // lattice.
                if (SelectedWindowLatticeChanged != null) SelectedWindowLatticeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 呈現windowLattice_MouseMove事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">MouseEventArgs類別的實體</param>
        private void windowLattice_MouseMove(object sender, MouseEventArgs e)
        {
            // During a drag WinForms keeps sending mouse messages to the lattice that received
            // MouseDown, so sender is the lattice where the drag began and e.Location is in its
            // coordinates.
            WindowLattice windowLattice1 = (WindowLattice)sender;
            switch (traceType)
            {
                case TraceType.None:                                            //(1) TraceType.None
                    {
                        // With no drag under way, only the cursor changes to show what a press
                        // would start.
                        WindowLattice.HitInfo hitInfo = windowLattice1.HitTest(e.Location);
                        switch (hitInfo.Part)
                        {
                            case WindowLattice.HitPart.Title:
                                Cursor.Current = Cursors.SizeAll;
                                break;
                            case WindowLattice.HitPart.Border:
                                // Sides are tested in the order left, right, top, then anything
                                // else. A border on the outer edge of the grid shows no resize
                                // cursor, because there is no neighbor to trade space with.
                                if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Left) != 0)
                                {
                                    if (windowLattice1.ColumnNumber == 0) break;
                                    Cursor.Current = Cursors.SizeWE;
                                }
                                else if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Right) != 0)
                                {
                                    if (windowLattice1.ColumnNumber == (splitMethod.ColumnCount - 1)) break;
                                    Cursor.Current = Cursors.SizeWE;
                                }
                                else if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Top) != 0)
                                {
                                    if (windowLattice1.RowNumber == 0) break;
                                    Cursor.Current = Cursors.SizeNS;
                                }
                                else
                                {
                                    if (windowLattice1.RowNumber == (splitMethod.RowCount - 1)) break;
                                    Cursor.Current = Cursors.SizeNS;
                                }
                                break;
                        }
                    }
                    break;
                case TraceType.Width:                                           //(2) TraceType.Width
                    {
                        Point newPoint;
                        WindowLattice leftWindowLattice;
                        WindowLattice rightWindowLattice;
                        int leftIndex;
                        int rightIndex;
                        // traceIndex1 is the pressed lattice's column and traceIndex2 its
                        // neighbor. When the neighbor is on the left, the pointer is converted
                        // into the left lattice's coordinates so the offset is always measured
                        // from the left cell.
                        if (traceIndex1 > traceIndex2)
                        {
                            leftWindowLattice = windowLattices[0, traceIndex2];
                            rightWindowLattice = windowLattice1;
                            newPoint = leftWindowLattice.PointToClient(windowLattice1.PointToScreen(e.Location));
                            leftIndex = traceIndex2;
                            rightIndex = traceIndex1;
                        }
                        else
                        {
                            leftWindowLattice = windowLattice1;
                            rightWindowLattice = windowLattices[0, traceIndex2];
                            newPoint = e.Location;
                            leftIndex = traceIndex1;
                            rightIndex = traceIndex2;
                        }
                        // The offset is how far the pointer lies past the left cell's right edge.
                        // Example: a left width of 200 with the pointer at X = 210 gives 210 - 199
                        // = 11.
                        int offset = newPoint.X - (leftWindowLattice.Width - 1);
                        // Clamps the move so neither cell goes below the minimum width. Example:
                        // right width 30, minimum 25, offset 11 becomes 30 - 25 = 5.
                        if (offset > 0)
                        {
                            if (rightWindowLattice.Width - offset < minCellSize.Width)
                            {
                                offset = rightWindowLattice.Width - minCellSize.Width;
                            }
                        }
                        else if ((leftWindowLattice.Width + offset) < minCellSize.Width)
                        {
                            offset = minCellSize.Width - leftWindowLattice.Width;
                        }
                        // Stops here when no move is left after clamping, which also happens when
                        // the pointer is already on the border.
                        if (offset == 0) break;
                        container.SuspendLayout();
                        // Applied to every row so the column stays straight: the left cell grows
                        // and the right cell moves by the same amount and shrinks, so its right
                        // edge stays put.
                        for (int y = 0; y < splitMethod.RowCount; y++)
                        {
                            windowLattices[y, leftIndex].Width = windowLattices[y, leftIndex].Width + offset;
                            Rectangle bounds = windowLattices[y, rightIndex].Bounds;
                            windowLattices[y, rightIndex].Bounds = new Rectangle(bounds.Left + offset, bounds.Top, bounds.Width - offset, bounds.Height);
                        }
                        // Both columns are marked as user-changed so container_Resize keeps their
                        // proportions instead of returning them to the default width.
                        cellWidthChangedFlags[traceIndex1] = true;
                        cellWidthChangedFlags[traceIndex2] = true;
                        // ResumeLayout(false) resumes layout without forcing a layout pass now;
                        // the bounds were already set directly.
                        container.ResumeLayout(false);
                    }
                    break;
                case TraceType.Height:                                         //(3) TraceType.Height
                    {
                        Point newPoint;
                        WindowLattice upperWindowLattice;
                        WindowLattice lowerWindowLattice;
                        int upperIndex;
                        int lowerIndex;
                        // The same scheme for rows: when the neighbor is above, the pointer is
                        // converted into the upper lattice's coordinates.
                        if (traceIndex1 > traceIndex2)
                        {
                            upperWindowLattice = windowLattices[traceIndex2, 0];
                            lowerWindowLattice = windowLattice1;
                            newPoint = upperWindowLattice.PointToClient(windowLattice1.PointToScreen(e.Location));
                            upperIndex = traceIndex2;
                            lowerIndex = traceIndex1;
                        }
                        else
                        {
                            upperWindowLattice = windowLattice1;
                            lowerWindowLattice = windowLattices[traceIndex2, 0];
                            newPoint = e.Location;
                            upperIndex = traceIndex1;
                            lowerIndex = traceIndex2;
                        }
                        // The offset is the distance past the upper cell's bottom edge. Example:
                        // upper height 120 with the pointer at Y = 100 gives 100 - 119 = -19.
                        int offset = newPoint.Y - (upperWindowLattice.Height - 1);
                        // Clamps so neither cell goes below the minimum height. Example: upper
                        // height 40, minimum 25, offset -19 becomes 25 - 40 = -15.
                        if (offset > 0)
                        {
                            if (lowerWindowLattice.Height - offset < minCellSize.Height)
                            {
                                offset = lowerWindowLattice.Height - minCellSize.Height;
                            }
                        }
                        else if ((upperWindowLattice.Height + offset) < minCellSize.Height)
                        {
                            offset = minCellSize.Height - upperWindowLattice.Height;
                        }
                        if (offset == 0) break;
                        container.SuspendLayout();
                        // Every column's upper cell grows and its lower cell moves down and
                        // shrinks by the same amount, so the row boundary stays straight.
                        for (int x = 0; x < splitMethod.ColumnCount; x++)
                        {
                            windowLattices[upperIndex, x].Height += offset;
                            Rectangle bounds = windowLattices[lowerIndex, x].Bounds;
                            windowLattices[lowerIndex, x].Bounds = new Rectangle(bounds.Left, bounds.Top + offset, bounds.Width, bounds.Height - offset);
                        }
                        // Both rows are marked as user-changed so container_Resize scales them in
                        // proportion.
                        cellHeightChangedFlags[traceIndex1] = true;
                        cellHeightChangedFlags[traceIndex2] = true;
                        container.ResumeLayout(false);
                    }
                    break;
                case TraceType.Location:                                        //(4) TraceType.Location
                    // Hit-tests every cell of the grid at the pointer's screen position; the first
                    // cell whose hit part is neither None nor Border decides the drop target, and
                    // the loop ends there.
                    for (int y = 0; y < splitMethod.RowCount; y++)
                    {
                        for (int x = 0; x < splitMethod.ColumnCount; x++)
                        {
                            WindowLattice windowLattice2 = windowLattices[y, x];
                            Point newPoint = windowLattice2.PointToClient(windowLattice1.PointToScreen(e.Location));
                            WindowLattice.HitInfo hitInfo = windowLattice2.HitTest(newPoint);
                            if (hitInfo.Part != WindowLattice.HitPart.None && hitInfo.Part != WindowLattice.HitPart.Border)
                            {
                                // A previous target that is not under the pointer any more loses
                                // its highlight; if the pointer is over no cell, the old target
                                // stays as it is.
                                if (dropTargetWindowLattice != null && dropTargetWindowLattice != windowLattice2)
                                {
                                    dropTargetWindowLattice.IsDropTarget = false;
                                    dropTargetWindowLattice = null;
                                }
                                // A selected lattice, which is where a title drag starts from, is
                                // never marked as its own drop target.
                                if (!windowLattice2.IsSelected)
                                {
                                    windowLattice2.IsDropTarget = true;
                                    dropTargetWindowLattice = windowLattice2;
                                }
                                return;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 呈現windowLattice_MouseDown事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">MouseEventArgs類別的實體</param>
        private void windowLattice_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag, and only on a title or on an inner border; other
            // parts and outer borders return before bTraceMouse is set.
            if (e.Button == MouseButtons.Left)
            {
                WindowLattice windowLattice = (WindowLattice)sender;
                WindowLattice.HitInfo hitInfo = windowLattice.HitTest(e.Location);
                switch (hitInfo.Part)
                {
                    case WindowLattice.HitPart.Title:
                        // Pressing on the title starts a figure move, which MouseMove turns into
                        // drop target tracking.
                        traceType = TraceType.Location;
                        Cursor.Current = Cursors.SizeAll;
                        break;
                    case WindowLattice.HitPart.Border:
                        if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Left) != 0)
                        {
                            if (windowLattice.ColumnNumber == 0) return;
                            traceType = TraceType.Width;
                            // For width drags traceIndex1 is this lattice's column and traceIndex2
                            // is the adjacent column on the pressed side; MouseMove uses their
                            // order to decide which cell is on the left.
                            traceIndex1 = windowLattice.ColumnNumber;
                            traceIndex2 = windowLattice.ColumnNumber - 1;
                            Cursor.Current = Cursors.SizeWE;
                        }
                        else if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Right) != 0)
                        {
                            if (windowLattice.ColumnNumber == (splitMethod.ColumnCount - 1)) return;
                            traceType = TraceType.Width;
                            traceIndex1 = windowLattice.ColumnNumber;
                            traceIndex2 = windowLattice.ColumnNumber + 1;
                            Cursor.Current = Cursors.SizeWE;
                        }
                        else if ((hitInfo.BorderSides & ToolStripStatusLabelBorderSides.Top) != 0)
                        {
                            if (windowLattice.RowNumber == 0) return;
                            traceType = TraceType.Height;
                            // Height drags store row numbers the same way: the pressed row, then
                            // the row above or below.
                            traceIndex1 = windowLattice.RowNumber;
                            traceIndex2 = windowLattice.RowNumber - 1;
                            Cursor.Current = Cursors.SizeNS;
                        }
                        else
                        {
                            if (windowLattice.RowNumber == (splitMethod.RowCount - 1)) return;
                            traceType = TraceType.Height;
                            traceIndex1 = windowLattice.RowNumber;
                            traceIndex2 = windowLattice.RowNumber + 1;
                            Cursor.Current = Cursors.SizeNS;
                        }
                        break;
                    default:
                        return;
                }
                // Set only when one of the cases above started a drag, so CancelTraceMouse has
                // something to end.
                bTraceMouse = true;
            }
        }

        /// <summary>
        /// 呈現windowLattice_MouseUp事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">MouseEventArgs類別的實體</param>
        private void windowLattice_MouseUp(object sender, MouseEventArgs e)
        {
            // A title drag that ends over a drop target swaps figures; the source is the selected
            // lattice, not necessarily sender.
            if (e.Button == MouseButtons.Left && traceType == TraceType.Location && dropTargetWindowLattice != null)
            {
                //exchange the figures of windowLattice
                figureManager.ExchangeFigure(selectedWindowLattice, dropTargetWindowLattice);
            }
            // Called on every button release, so any drag state and drop highlight are cleared
            // even when no swap happens.
            CancelTraceMouse();
        }

        /// <summary>
        /// 呈現windowLattice_CloseButtonClick事件處理常式(該事件為重建的事件)
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void windowLattice_CloseButtonClick(object sender, EventArgs e)
        {
            // Closes the tab of the figure this lattice currently shows; the figure record is
            // removed in tabStrip_TabClosed.
            WindowLattice windowLattice = (WindowLattice)sender;
            tabStrip.CloseAssignTab(windowLattice.FigureID);
        }

        /// <summary>
        /// 呈現windowLattice_UndoRedoInactive事件處理常式(該事件為重建的事件)
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">UndoRedoInactiveEventArgs類別的實體</param>
        private void windowLattice_UndoRedoInactive(object sender, UndoRedoInactiveEventArgs e)
        {
            // Passes the lattice's event on with the manager as sender.
            if (SelectedWindowLatticeUndoRedoInactive != null) SelectedWindowLatticeUndoRedoInactive(this, e);
        }

        /// <summary>
        /// 呈現windowLattice_SelectedObjectChanged事件處理常式(該事件為重建的事件)
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">SelectedObjectChangedEventArgs類別的實體</param>
        private void windowLattice_SelectedObjectChanged(object sender, SelectedObjectChangedEventArgs e)
        {
            // Passes the lattice's event on with the manager as sender and the original arguments.
            if (SelectedWindowLatticeSelectedObjectChanged != null) SelectedWindowLatticeSelectedObjectChanged(this, e);
        }

        /// <summary>
        /// 呈現windowLattice_FigurePropertyChanged事件處理常式(該事件為重建的事件)
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void windowLattice_FigurePropertyChanged(object sender, EventArgs e)
        {
            // Only property changes from the selected lattice are passed on; changes in other
            // cells are dropped.
            if (sender == selectedWindowLattice && SelectedWindowLatticeFigurePropertyChanged != null)
                SelectedWindowLatticeFigurePropertyChanged(this, e);
        }

        /// <summary>
        /// 加入1個Figure物件
        /// </summary>
        /// <param name="figure">Figure物件</param>
        public void AddFigure(Figure figure)
        {
            // Checked before the figure is added, so the strip appears only with the second
            // figure. Example: the first call sees a count of 0 (hidden); the second sees 1
            // (visible).
            tabStrip.Visible = figureManager.FigureCount > 0;
            tabStrip.EnableSelectedTab = true;
            //
            int figureNumber;
            // FigureManager chooses the lattice and returns both the new ID and the 1-based
            // display number, which can differ once figures have been deleted.
            int figureID = figureManager.AddFigure(figure, out figureNumber);
            // The tab key is the figure ID; the caption is "Figure n" or "Figure n: title", drawn
            // with the shared chart bitmap.
            if (figure.Text == "")
            {
                tabStrip.Add(figureID, new TabStrip.TabData("Figure " + figureNumber, bmpFigure, 150));
            }
            else
            {
                tabStrip.Add(figureID, new TabStrip.TabData("Figure " + figureNumber + ": " + figure.Text, bmpFigure, 150));
            }
        }

        /// <summary>
        /// 刪除被選擇視窗格子上的Figure圖形物件
        /// </summary>
        public void DeleteSelectedWindowLatticeFigure()
        {
            // Does nothing for an empty selected cell; otherwise it goes through the same
            // tab-close path as the close button.
            if (selectedWindowLattice.HasFigure) tabStrip.CloseAssignTab(selectedWindowLattice.FigureID);
        }

        /// <summary>
        /// 刪除所有Figure圖形物件
        /// </summary>
        public void DeleteAllFigure()
        {
            // Same steps as deleteAllMenuItem_Click: tab pages first, then every FigureManager
            // record.
            tabStrip.DeleteAllPage();
            figureManager.DeleteAllFigure();
        }

        /// <summary>
        /// 取消追蹤滑鼠
        /// </summary>
        private void CancelTraceMouse()
        {
            // Acts only while a drag is active, so a second call does nothing.
            if (bTraceMouse)
            {
                bTraceMouse = false;
                traceType = TraceType.None;
                //取消拖曳目標
                if (dropTargetWindowLattice != null)
                {
                    // Removes the drop highlight so no lattice stays marked after the drag.
                    dropTargetWindowLattice.IsDropTarget = false;
                    dropTargetWindowLattice = null;
                }
            }
        }

        /// <summary>
        /// 建立1個WindowLattice物件
        /// </summary>
        /// <returns>窗格物件</returns>
        private WindowLattice BuildWindowLattice()
        {
            // New lattices start without a title; Initial sets title visibility for the whole grid
            // once the split is in place.
            WindowLattice windowLattice = new WindowLattice();
            windowLattice.IsVisibleTitle = false;
            windowLattice.MouseDown += windowLattice_MouseDown;
            windowLattice.MouseMove += windowLattice_MouseMove;
            windowLattice.MouseUp += windowLattice_MouseUp;
            windowLattice.SelectChanged += windowLattice_SelectChanged;
            // Each lattice's own events are subscribed here and passed on through the manager's
            // SelectedWindowLattice events.
            windowLattice.CloseButtonClick += windowLattice_CloseButtonClick;           //事件重建
            windowLattice.UndoRedoInactive += windowLattice_UndoRedoInactive;           //事件重建
            windowLattice.SelectedObjectChanged += windowLattice_SelectedObjectChanged; //事件重建
            windowLattice.FigurePropertyChanged += windowLattice_FigurePropertyChanged; //事件重建
            // The lattice becomes a child of the container, which is what makes it appear and take
            // part in layout.
            container.Controls.Add(windowLattice);
            return windowLattice;
        }

        /// <summary>
        /// 更新排版格式
        /// </summary>
        private void UpdateLayout()
        {
            // Gives every visible cell the same size and hides the surplus lattices kept from a
            // larger earlier split. Example: a 403x300 container with 2 rows by 4 columns gives
            // cells of 100x150 at x = 0, 100, 200, 300.
            int rowCount = windowLattices.GetLength(0);
            int colCount = windowLattices.GetLength(1);
            int cellWidth = container.Width / splitMethod.ColumnCount;    //每欄寬
            int cellHeight = container.Height / splitMethod.RowCount;    //每列高
            int x = 0;
            int y = 0;
            for (int row = 0; row < splitMethod.RowCount; row++)
            {
                x = 0;
                for (int col = 0; col < splitMethod.ColumnCount; col++)
                {
                    windowLattices[row, col].Bounds = new Rectangle(x, y, cellWidth, cellHeight);
                    x += cellWidth;
                    windowLattices[row, col].Visible = true;
                }
                // Lattices to the right of the current column count in the visible rows are
                // hidden, not removed.
                for (int col = splitMethod.ColumnCount; col < colCount; col++)
                {
                    windowLattices[row, col].Visible = false;
                }
                y += cellHeight;
            }
            // Rows below the current row count are hidden across the whole array width.
            for (int row = splitMethod.RowCount; row < rowCount; row++)
            {
                for (int col = 0; col < colCount; col++)
                {
                    windowLattices[row, col].Visible = false;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initial()
        {
            // The flags are cleared so a new grid starts with equal shares and no earlier drag
            // widths carry over.
            cellWidthChangedFlags.SetAll(false);
            cellHeightChangedFlags.SetAll(false);
            // Titles, which are the handle for moving a figure, are shown only when there is more
            // than one cell, for example 1x2 or 2x1 but not 1x1.
            bool visibleTitle = splitMethod.RowCount > 1 || splitMethod.ColumnCount > 1;
            foreach (WindowLattice windowLattice in windowLattices)
            {
                windowLattice.IsVisibleTitle = visibleTitle;
                windowLattice.IsDropTarget = false;
            }
            // If nothing is selected yet or the selected cell lies outside the new split, the
            // selection moves to [0, 0] so there is always a selected cell in view.
            if (selectedWindowLattice == null ||
                selectedWindowLattice.RowNumber >= splitMethod.RowCount ||
                selectedWindowLattice.ColumnNumber >= splitMethod.ColumnCount)
            {
                if (selectedWindowLattice != null) selectedWindowLattice.IsSelected = false;
                windowLattices[0, 0].IsSelected = true;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// 釋放資源
        /// </summary>
        public void Dispose()
        {
            // Releases the tab bitmap and the context menu; the lattices are children of the
            // container and are not disposed here.
            if (bmpFigure != null) bmpFigure.Dispose();
            contextMenuStrip1.Dispose();
        }

        #endregion

        /// <summary>
        /// TraceType列舉型別
        /// </summary>
        private enum TraceType
        {
            /// <summary>
            /// None while hovering, Width for a column border drag, Height for a row border drag
            /// and Location for a title drag that moves figures.
            /// </summary>
            None,
            Width,
            Height,
            Location
        }

        /// <summary>
        /// FigureManager類別用於管理Figure物件
        /// </summary>
        private class FigureManager
        {
            /// <summary>
            /// WindowLatticeManager物件
            /// </summary>
            private WindowLatticeManager owner;

            /// <summary>
            /// 下一個Figure的識別號碼
            /// </summary>
            private int identify;
            //
            /// <summary>
            /// 以Figure物件為key數值索引來排序的有序集合
            /// </summary>
            private SortedList<int, FigureInfo> sortedList = new SortedList<int, FigureInfo>();

            /// <summary>
            /// 物件與其所在有序集合的對應字典
            /// </summary>
            private Dictionary<WindowLattice, List<int>> dictionary = new Dictionary<WindowLattice, List<int>>();

            /// <summary>
            /// 位元陣列, 用於決定是否有Figure物件或位置空缺
            /// </summary>
            private BitArray bitArray = new BitArray(32);
            //
            /// <summary>
            /// 物件與其各Figure的PlotPanelState對應字典
            /// </summary>
            private Dictionary<WindowLattice, Dictionary<int, PlotPanelState>> dictPlotPanelState = new Dictionary<WindowLattice, Dictionary<int, PlotPanelState>>();

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_owner">WindowLatticeManager物件</param>
            public FigureManager(WindowLatticeManager _owner)
            {
                // owner gives this nested class access to the manager's private grid, split and
                // selection. Figure IDs come from the identify counter and are not reused until
                // every figure is gone; display numbers are the lowest free 1-based positions in
                // bitArray. Each lattice's list in dictionary is a stack of figure IDs whose last
                // entry is the one shown, and dictPlotPanelState keeps the saved states of covered
                // figures for each lattice.
                owner = _owner;
            }

            /// <summary>
            /// 取得窗格物件所包含Figure物件的數量
            /// </summary>
            public int FigureCount
            {
                get
                {
                    // Counts every registered figure, whether shown or covered.
                    return sortedList.Count;
                }
            }

            /// <summary>
            /// 添加1個Figure物件
            /// </summary>
            /// <param name="figure">Figure物件</param>
            /// <param name="figureNumber">識別號碼出參</param>
            /// <returns>識別號碼</returns>
            public int AddFigure(Figure figure, out int figureNumber)
            {
                // A null figure, or a figure already registered (by reference), throws before any
                // state changes.
                if (figure == null) throw (new ApplicationException("AddFigure方法所傳入的figure不可為null參考!"));
                foreach (FigureInfo figureInfo in sortedList.Values)
                {
                    if (figureInfo.Figure == figure)
                    {
                        throw (new ApplicationException("AddFigure方法所傳入的figure不可重複加入!"));
                    }
                }
                WindowLattice windowLattice = null;
                // IDs keep rising from identify; after deletions they are not refilled, so IDs 0,
                // 1, 3 can be in use after figure 2 is deleted.
                int figureID = identify;
                identify++;
                // Placement: an empty selected lattice gets the figure; otherwise the first empty
                // visible cell in row-major order; otherwise the figure is stacked on [0, 0].
                if (owner.selectedWindowLattice.HasFigure)
                {
                    for (int i = 0; i < owner.splitMethod.RowCount; i++)
                    {
                        for (int j = 0; j < owner.splitMethod.ColumnCount; j++)
                        {
                            if (!owner.windowLattices[i, j].HasFigure)
                            {
                                windowLattice = owner.windowLattices[i, j];
                                break;
                            }
                        }
                        if (windowLattice != null) break;
                    }
                }
                else
                {
                    windowLattice = owner.selectedWindowLattice;
                }
                if (windowLattice == null)
                {
                    // When every cell is full, the figure shown in [0, 0] is covered, so its state
                    // is saved first so that SelectFigure or DeleteFigure can restore it later.
                    windowLattice = owner.windowLattices[0, 0];
                    PlotPanelState plotPanelState;
                    windowLattice.SaveState(out plotPanelState);
                    Dictionary<int, PlotPanelState> dict;
                    if (dictPlotPanelState.TryGetValue(windowLattice, out dict))
                    {
                        // A state already saved for that figure ID is kept, not replaced.
                        if (!dict.ContainsKey(windowLattice.FigureID)) dict.Add(windowLattice.FigureID, plotPanelState);
                    }
                    else
                    {
                        dict = new Dictionary<int, PlotPanelState>();
                        dict.Add(windowLattice.FigureID, plotPanelState);
                        dictPlotPanelState.Add(windowLattice, dict);
                    }
                }
                // Uses the lowest free bit. Example: bits 0 and 1 set and bit 2 clear gives figure
                // number 3.
                figureNumber = 0;
                for (int i = 0; i < bitArray.Length; i++)
                {
                    if (!bitArray[i])
                    {
                        figureNumber = i + 1;
                        bitArray.Set(i, true);
                        break;
                    }
                }
                // When all bits are set the array grows by 32. Example: with 32 numbers in use,
                // the new figure gets number 33 and the length becomes 64.
                if (figureNumber == 0)
                {
                    figureNumber = bitArray.Length + 1;
                    bitArray.Length += 32;
                    bitArray.Set(figureNumber - 1, true);
                }
                // Records which figure, lattice and number go with the ID; the sorted list keeps
                // IDs in ascending order for menus and for UpdateLayout.
                sortedList.Add(figureID, new FigureInfo(figure, windowLattice, figureNumber));
                List<int> list;
                // Appends the ID to the lattice's stack; the last ID is the one on display.
                if (dictionary.TryGetValue(windowLattice, out list))
                {
                    list.Add(figureID);
                }
                else
                {
                    list = new List<int>();
                    list.Add(figureID);
                    dictionary.Add(windowLattice, list);
                }
                // Shows the new figure in the chosen lattice, covering any figure that was shown
                // there.
                windowLattice.SetFigure(figure, figureID, figureNumber);
                return figureID;
            }

            /// <summary>
            /// 選擇指定Figure物件
            /// </summary>
            /// <param name="figureID">識別號碼</param>
            /// <returns>若選擇成功傳回true; 反之, 則傳回false</returns>
            public bool SelectFigure(int figureID)
            {
                // Figures not in the sorted list give false without side effects.
                FigureInfo figureInfo;
                if (sortedList.TryGetValue(figureID, out figureInfo))
                {
                    WindowLattice windowLattice = figureInfo.WindowLattice;
                    // When another figure is on display, its state is saved (unless one is already
                    // stored), the requested figure is restored from its saved state, and its ID
                    // moves to the end of the stack. The requested ID must have a saved state, or
                    // the dictionary indexer throws.
                    if (windowLattice.FigureID != figureID)
                    {
                        PlotPanelState plotPanelState;
                        windowLattice.SaveState(out plotPanelState);
                        Dictionary<int, PlotPanelState> dict = dictPlotPanelState[windowLattice];
                        if (!dict.ContainsKey(windowLattice.FigureID)) dict.Add(windowLattice.FigureID, plotPanelState);
                        windowLattice.RestoreFigure(dict[figureID], figureID, figureInfo.FigureNumber);
                        List<int> list = dictionary[windowLattice];
                        list.Remove(figureID);
                        list.Add(figureID);
                    }
                    // The lattice is selected even when the figure was already on display.
                    windowLattice.IsSelected = true;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 交換窗格中的Figure物件
            /// </summary>
            /// <param name="source">源物件</param>
            /// <param name="target">目標物件</param>
            /// <returns>若交換成功傳回true; 反之, 則傳回false</returns>
            public bool ExchangeFigure(WindowLattice source, WindowLattice target)
            {
                // The source must show a registered figure; otherwise nothing changes and the
                // result is false.
                FigureInfo figureInfo1;
                if (source.HasFigure && sortedList.TryGetValue(source.FigureID, out figureInfo1))
                {
                    if (target.HasFigure)
                    {
                        FigureInfo figureInfo2;
                        if (sortedList.TryGetValue(target.FigureID, out figureInfo2))
                        {
                            // Both lattices show figures: each shown figure's state is saved, and
                            // the saved-state entries change places so each lattice's dictionary
                            // holds the state of the figure it is about to show.
                            PlotPanelState plotPanelState;
                            figureInfo1.WindowLattice.SaveState(out plotPanelState);
                            PlotPanelState plotPanelState2;
                            figureInfo2.WindowLattice.SaveState(out plotPanelState2);
                            //
                            Dictionary<int, PlotPanelState> dict;
                            if (dictPlotPanelState.TryGetValue(figureInfo1.WindowLattice, out dict))
                            {
                                dict.Remove(source.FigureID);
                                dict.Add(target.FigureID, plotPanelState2);
                            }
                            else
                            {
                                dict = new Dictionary<int, PlotPanelState>();
                                dict.Add(target.FigureID, plotPanelState2);
                                dictPlotPanelState.Add(figureInfo1.WindowLattice, dict);
                            }
                            if (dictPlotPanelState.TryGetValue(figureInfo2.WindowLattice, out dict))
                            {
                                dict.Remove(target.FigureID);
                                dict.Add(source.FigureID, plotPanelState);
                            }
                            else
                            {
                                dict = new Dictionary<int, PlotPanelState>();
                                dict.Add(source.FigureID, plotPanelState);
                                dictPlotPanelState.Add(figureInfo2.WindowLattice, dict);
                            }
                            //
                            figureInfo1.WindowLattice = target;
                            sortedList[source.FigureID] = figureInfo1;
                            figureInfo2.WindowLattice = source;
                            sortedList[target.FigureID] = figureInfo2;
                            //
                            List<int> list;
                            // Only the top of each stack changes places; covered figures stay with
                            // their own lattice.
                            list = dictionary[target];
                            list.RemoveAt(list.Count - 1);
                            list.Add(source.FigureID);
                            list = dictionary[source];
                            list.RemoveAt(list.Count - 1);
                            list.Add(target.FigureID);
                            //
                            int sourceID = source.FigureID;
                            int targetID = target.FigureID;
                            source.SetFigure(null, -1, 0);
                            target.SetFigure(null, -1, 0);
                            //
                            source.TranslateState(plotPanelState, target);
                            target.TranslateState(plotPanelState2, source);
                            source.RestoreFigure(plotPanelState2, targetID, figureInfo2.FigureNumber);
                            target.RestoreFigure(plotPanelState, sourceID, figureInfo1.FigureNumber);
                        }
                        else
                        {
                            // The target shows an ID that is not registered: no state has been
                            // changed yet, so the exchange simply reports false.
                            return false;
                        }
                    }
                    else
                    {
                        //save figure1' PlotPanelState
                        PlotPanelState plotPanelState;
                        // Empty target: the source's shown figure moves there, and its saved-state
                        // entry in the source lattice is dropped.
                        figureInfo1.WindowLattice.SaveState(out plotPanelState);
                        Dictionary<int, PlotPanelState> dict;
                        if (dictPlotPanelState.TryGetValue(figureInfo1.WindowLattice, out dict))
                        {
                            dict.Remove(source.FigureID);
                        }
                        figureInfo1.WindowLattice = target;
                        sortedList[source.FigureID] = figureInfo1;
                        int sourceID = source.FigureID;
                        source.SetFigure(null, -1, 0);
                        source.TranslateState(plotPanelState, target);
                        target.RestoreFigure(plotPanelState, sourceID, figureInfo1.FigureNumber);
                        //
                        List<int> list;
                        // The moved ID is pushed onto the target's stack, creating it if the
                        // target never held a figure.
                        if (dictionary.TryGetValue(target, out list))
                        {
                            list.Add(sourceID);
                        }
                        else
                        {
                            list = new List<int>();
                            list.Add(sourceID);
                            dictionary.Add(target, list);
                        }
                        // The moved ID was the last entry of the source's stack; after it is
                        // removed, the source is left empty or shows the figure below it.
                        list = dictionary[source];
                        list.RemoveAt(list.Count - 1);
                        if (list.Count == 0)
                        {
                            source.SetFigure(null, -1, 0);
                        }
                        else
                        {
                            FigureInfo figureInfo;
                            int figureID = list[list.Count - 1];
                            sortedList.TryGetValue(figureID, out figureInfo);
                            // The figure that becomes visible again is restored from the saved
                            // state kept for the source lattice.
                            source.RestoreFigure(dict[figureID], figureID, figureInfo.FigureNumber);
                        }
                    }
                    // After either kind of move the target becomes the selected lattice.
                    target.IsSelected = true;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 刪除Figure物件
            /// </summary>
            /// <param name="figureID">識別號碼</param>
            /// <returns>若刪除成功傳回true; 反之, 則傳回false</returns>
            public bool DeleteFigure(int figureID)
            {
                FigureInfo figureInfo;
                // Unknown IDs give false. A saved state for a covered figure is released through
                // DestoryState before its entry is removed.
                if (sortedList.TryGetValue(figureID, out figureInfo))
                {
                    Dictionary<int, PlotPanelState> dict;
                    PlotPanelState plotPanelState;
                    if (dictPlotPanelState.TryGetValue(figureInfo.WindowLattice, out dict) &&
                         dict.TryGetValue(figureID, out plotPanelState))
                    {
                        figureInfo.WindowLattice.DestoryState(plotPanelState);
                        dict.Remove(figureID);
                    }
                    // Removes the ID from its lattice's stack. Example: stack [2, 5, 7] showing 7;
                    // deleting 7 leaves [2, 5], and 5 is restored from its saved state.
                    List<int> list = dictionary[figureInfo.WindowLattice];
                    list.Remove(figureID);
                    // A lattice with no figures left is cleared and dropped from dictionary, so
                    // later placements see it as empty.
                    if (list.Count == 0)
                    {
                        figureInfo.WindowLattice.SetFigure(null, -1, 0);
                        dictionary.Remove(figureInfo.WindowLattice);
                    }
                    else if (figureID == figureInfo.WindowLattice.FigureID)
                    {
                        int figureID2 = list[list.Count - 1];
                        FigureInfo figureInfo2 = sortedList[figureID2];
                        figureInfo.WindowLattice.RestoreFigure(dict[figureID2], figureID2, figureInfo2.FigureNumber);
                    }
                    // The display number is freed for the next AddFigure, and once no figures
                    // remain the ID counter starts again at 0.
                    sortedList.Remove(figureID);
                    bitArray.Set(figureInfo.FigureNumber - 1, false);
                    if (sortedList.Count == 0) identify = 0;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 刪除全部Figure物件
            /// </summary>
            public void DeleteAllFigure()
            {
                // Only lattices that have held figures are visited; each one releases all saved
                // states and is cleared.
                foreach (WindowLattice windowLattice in dictionary.Keys)
                {
                    windowLattice.DestoryAllState();
                    windowLattice.SetFigure(null, -1, 0);
                }
                dictPlotPanelState.Clear();
                sortedList.Clear();
                dictionary.Clear();
                bitArray.SetAll(false);
                // After this, IDs start at 0 and display numbers at 1 again.
                identify = 0;
            }

            /// <summary>
            /// 更新演算
            /// </summary>
            public void UpdateLayout()
            {
                // The shown figure of each lattice is saved and every lattice is cleared, so all
                // states are in dictPlotPanelState before figures are handed out again.
                PlotPanelState plotPanelState;
                Dictionary<int, PlotPanelState> dict;
                foreach (WindowLattice windowLattice in dictionary.Keys)
                {
                    if (windowLattice.HasFigure)
                    {
                        windowLattice.SaveState(out plotPanelState);
                        if (dictPlotPanelState.TryGetValue(windowLattice, out dict))
                        {
                            if (!dict.ContainsKey(windowLattice.FigureID)) dict.Add(windowLattice.FigureID, plotPanelState);
                        }
                        else
                        {
                            dict = new Dictionary<int, PlotPanelState>();
                            dict.Add(windowLattice.FigureID, plotPanelState);
                            dictPlotPanelState.Add(windowLattice, dict);
                        }
                        windowLattice.SetFigure(null, -1, 0);
                    }
                }
                dictionary.Clear();
                int index1 = 0;
                int index2 = 0;
                List<int> keys = new List<int>();
                List<FigureInfo> currList = new List<FigureInfo>();
                bool suppressLayout = false;
                // Figures are dealt in ascending ID order, row-major over the visible grid. Once
                // every cell is used, index1 and index2 stay at 0, so the remaining figures stack
                // onto [0, 0]. Example: a 2x2 grid with IDs 0 to 5 puts 0 to 3 in the four cells
                // and 4 and 5 on [0, 0], which ends up showing 5.
                foreach (KeyValuePair<int, FigureInfo> kvp in sortedList)
                {
                    WindowLattice windowLattice1 = owner.windowLattices[index1, index2];
                    FigureInfo figureInfo = kvp.Value;
                    // Each figure's saved state is found under the lattice it held before the
                    // redistribution.
                    dict = dictPlotPanelState[figureInfo.WindowLattice];
                    plotPanelState = dict[kvp.Key];
                    // When a figure changes lattice, its saved state moves to the new lattice's
                    // dictionary and is passed through TranslateState toward that lattice.
                    if (windowLattice1 != figureInfo.WindowLattice)
                    {
                        dict.Remove(kvp.Key);
                        if (dictPlotPanelState.TryGetValue(windowLattice1, out dict))
                        {
                            dict.Add(kvp.Key, plotPanelState);
                        }
                        else
                        {
                            dict = new Dictionary<int, PlotPanelState>();
                            dict.Add(kvp.Key, plotPanelState);
                            dictPlotPanelState.Add(windowLattice1, dict);
                        }
                        figureInfo.WindowLattice.TranslateState(plotPanelState, windowLattice1);
                    }
                    figureInfo.WindowLattice = windowLattice1;
                    currList.Add(figureInfo);
                    keys.Add(kvp.Key);
                    // Every figure is restored in turn, so in a lattice that receives several, the
                    // last one restored is the one shown and the last entry of its stack.
                    windowLattice1.RestoreFigure(plotPanelState, kvp.Key, figureInfo.FigureNumber);
                    List<int> list;
                    if (dictionary.TryGetValue(windowLattice1, out list))
                    {
                        list.Add(kvp.Key);
                    }
                    else
                    {
                        list = new List<int>();
                        list.Add(kvp.Key);
                        dictionary.Add(windowLattice1, list);
                    }
                    // Once suppressLayout is set, the cell indexes stop advancing and every
                    // further figure goes to [0, 0].
                    if (!suppressLayout)
                    {
                        index2++;
                        if (index2 >= owner.splitMethod.ColumnCount)
                        {
                            index1++;
                            if (index1 >= owner.splitMethod.RowCount)
                            {
                                suppressLayout = true;
                                index1 = index2 = 0;
                            }
                            else
                            {
                                index2 = 0;
                            }
                        }
                    }
                }
                // Updated FigureInfo values are written back after the loop, because changing
                // sortedList during the foreach would invalidate its enumerator.
                for (int i = 0; i < keys.Count; i++)
                {
                    sortedList[keys[i]] = currList[i];
                }
            }

            /// <summary>
            /// 取得所有Figure物件的簡易資訊
            /// </summary>
            /// <returns>FigureSimpleInfo[]結構</returns>
            public FigureSimpleInfo[] GetAllFigureSimpleInformation()
            {
                // Entries follow ascending ID order, with the number as a label such as "Figure 2"
                // and the title from Figure.Text.
                FigureSimpleInfo[] infos = new FigureSimpleInfo[sortedList.Count];
                int i = 0;
                foreach (KeyValuePair<int, FigureInfo> kvp in sortedList)
                {
                    infos[i++] = new FigureSimpleInfo(kvp.Key, "Figure " + kvp.Value.FigureNumber, kvp.Value.Figure.Text);
                }
                return infos;
            }

            /// <summary>
            /// FigureInfo結構用於儲存Figure, WindowLattice, FigureNumber訊息
            /// </summary>
            private struct FigureInfo
            {
                /// <summary>
                /// Figure物件
                /// </summary>
                private Figure figure;

                /// <summary>
                /// WindowLattice物件
                /// </summary>
                private WindowLattice windowLattice;

                /// <summary>
                /// Figure的數字
                /// </summary>
                private int figureNumber;

                /// <summary>
                /// 利用類別的建構函式初始化結構的新實體
                /// </summary>
                /// <param name="_figure">Figure物件</param>
                /// <param name="_windowLattice">WindowLattice物件</param>
                /// <param name="_figureNumber">Figure的數字</param>
                public FigureInfo(Figure _figure, WindowLattice _windowLattice, int _figureNumber)
                {
                    // Being a struct, a FigureInfo read from sortedList is a copy; callers store
                    // changes back with the indexer, as ExchangeFigure and UpdateLayout do.
                    figure = _figure;
                    windowLattice = _windowLattice;
                    figureNumber = _figureNumber;
                }

                /// <summary>
                /// 取得或設定Figure值
                /// </summary>
                public Figure Figure
                {
                    get
                    {
                        return figure;
                    }
                    set
                    {
                        figure = value;
                    }
                }

                /// <summary>
                /// 取得或設定WindowLattice值
                /// </summary>
                public WindowLattice WindowLattice
                {
                    get
                    {
                        return windowLattice;
                    }
                    set
                    {
                        windowLattice = value;
                    }
                }

                /// <summary>
                /// 取得或設定FigureNumber值
                /// </summary>
                public int FigureNumber
                {
                    get
                    {
                        return figureNumber;
                    }
                    set
                    {
                        figureNumber = value;
                    }
                }
            }

            /// <summary>
            /// FigureSimpleInfo結構用於儲存Figure的識別號碼ID, 數字以及標題
            /// </summary>
            public struct FigureSimpleInfo
            {
                /// <summary>
                /// 識別號碼
                /// </summary>
                private int figureID;

                /// <summary>
                /// 數字
                /// </summary>
                private string figureNumber;

                /// <summary>
                /// 標題
                /// </summary>
                private string figureTitle;

                /// <summary>
                /// 利用類別的建構函式初始化結構的新實體
                /// </summary>
                /// <param name="_figureID">識別號碼</param>
                /// <param name="_figureNumber">數字</param>
                /// <param name="_figureTitle">標題</param>
                public FigureSimpleInfo(int _figureID, string _figureNumber, string _figureTitle)
                {
                    // figureNumber holds the display label such as "Figure 4", not the integer
                    // number.
                    figureID = _figureID;
                    figureNumber = _figureNumber;
                    figureTitle = _figureTitle;
                }

                /// <summary>
                /// 取得或設定FigureID值
                /// </summary>
                public int FigureID
                {
                    get
                    {
                        return figureID;
                    }
                    set
                    {
                        figureID = value;
                    }
                }

                /// <summary>
                /// 取得或設定FigureNumber值
                /// </summary>
                public string FigureNumber
                {
                    get
                    {
                        return figureNumber;
                    }
                    set
                    {
                        figureNumber = value;
                    }
                }

                /// <summary>
                /// 取得或設定FigureTitle值
                /// </summary>
                public string FigureTitle
                {
                    get
                    {
                        return figureTitle;
                    }
                    set
                    {
                        figureTitle = value;
                    }
                }
            }
        }

        /// <summary>
        /// SplitMethod結構用於決定行和列的數量
        /// </summary>
        public struct SplitMethod
        {
            /// <summary>
            /// 範圍--列, 該數量不能小於1
            /// </summary>
            private int rowCount;

            /// <summary>
            /// 範圍--欄, 該數量不能小於1
            /// </summary>
            private int columnCount;

            /// <summary>
            /// 利用類別的建構函式初始化結構的新實體
            /// </summary>
            /// <param name="_rowCount">範圍--列, 該數量不能小於1</param>
            /// <param name="_columnCount">範圍--欄, 該數量不能小於1</param>
            public SplitMethod(int _rowCount, int _columnCount)
            {
                // No check is made here; the WindowLatticeSplitMethod setter rejects counts below
                // 1, and the default (0, 0) makes the first real assignment always count as a
                // change.
                rowCount = _rowCount;
                columnCount = _columnCount;
            }

            /// <summary>
            /// 取得或設定RowCount值, 該值不能小於1
            /// </summary>
            public int RowCount
            {
                set
                {
                    rowCount = value;
                }
                get
                {
                    return rowCount;
                }
            }

            /// <summary>
            /// 取得或設定ColumnCount值, 該值不能小於1
            /// </summary>
            public int ColumnCount
            {
                set
                {
                    columnCount = value;
                }
                get
                {
                    return columnCount;
                }
            }
        }
    }
}
