/*
 * Keeps a PlotPanel in step with the Figure it shows and routes user input to the chart-drawing
 * panels it hosts. A saved state holds a figure together with its draw panels, undo/redo manager,
 * tool and save settings. RestoreState swaps a saved state into the live fields and moves the
 * figure event subscriptions to it, while TranslateState hands a saved state to another PlotPanel.
 * Figure events update the matching DrawPanel through dictChart, relayout or repaint, and raise
 * FigurePropertyChanged unless bSuppressFigurePropertyChangedEvent is set. listDrawPanel doubles
 * as the z-order: its last element is painted last, hit-tested first and gets key presses, and
 * mouse input goes to captureDrawPanel while it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Text;
using System.Drawing.Drawing2D;
using EUClass;
using SDAClass;
using SDAInterface;
using EUControl;
namespace SDAPlotForm.Component
{
    //檔  名:   PlotPanel.cs
    //說  明:   繪圖面板(圖表)
    public partial class PlotPanel : UserControl, ILanguage
    {
        #region Method
        /// <summary>回復指定的状態</summary>
        /// <param name="state">指定的狀態</param>
        /// <returns>回復狀態是否成功</returns>
        public bool RestoreState(PlotPanelState state)
        {
            // Only a state that was saved into listPlotPanelState and that holds a different
            // figure can be restored; restoring the figure already shown, or a state unknown to
            // this panel, returns false and changes nothing.
            if (state.Figure != figure && listPlotPanelState.Contains(state))
            {
                // When saveStateFlag is set, the current figure already has a saved entry, so the
                // live tool, identify and save settings are written back into it before they are
                // overwritten below. That entry keeps the draw panels and undo manager, so nothing
                // is disposed in this branch.
                if (saveStateFlag)
                {
                    // The saved entry is found by comparing figures by reference; if no saved
                    // state holds the current figure, nothing is written back.
                    foreach (PlotPanelState tempState in listPlotPanelState)
                        if (tempState.Figure == figure)
                        {
                            tempState.Identify = identify;
                            tempState.Tool = tool;
                            tempState.SaveDirectory = saveDirectory;
                            tempState.SaveFilePath = saveFilePath;
                            tempState.SaveTypeIndex = saveTypeIndex;
                            break;
                        }
                }
                else
                {
                    // Without a saved entry, the live undo manager and draw panels belong to no
                    // state and would be orphaned by the swap, so they are disposed before being
                    // replaced.
                    undoRedoManager.Dispose();
                    foreach (DrawPanel drawPanel in listDrawPanel)
                        drawPanel.Dispose();
                }
                // The restored state's collections are taken over by reference, so later edits
                // made through this panel also change the objects kept in the saved state.
                dictChart = state.DictionaryChart;
                listDrawPanel = state.ListDrawPanel;
                dictIndentify = state.DictionaryIndentify;
                undoRedoManager = state.UndoRedoManager;
                tool = state.Tool;
                identify = state.Identify;
                // Mouse tracking and capture are reset because captureDrawPanel may point into the
                // draw panels of the figure being left.
                bTraceMouse = false;
                captureDrawPanel = null;
                saveFilePath = state.SaveFilePath;
                saveTypeIndex = state.SaveTypeIndex;
                saveDirectory = state.SaveDirectory;
                // Handlers are detached from the outgoing figure so its later events no longer
                // reach this panel. Removing a freshly built delegate works because delegates
                // compare equal when their target and method are the same.
                if (figure != null)
                {
                    figure.ChartCollectionItemModified -= new EventHandler<ChartCollection.ChartModifiedEventArgs>(figure_ChartCollectionItemModified);
                    figure.ChartCollectionModified -= new EventHandler<ListWithEvents<Chart>.ListModifiedEventArgs>(figure_ChartCollectionModified);
                    figure.ChartCollectionItemPropertyChanged -= new EventHandler<ChartCollection.ChartPropertyChangedEventArgs>(figure_ChartCollectionItemPropertyChanged);
                    figure.ChartCollectionItemSeriesCountChanged -= new EventHandler<ChartCollection.ChartEventArgs>(figure_ChartCollectionItemSeriesCountChanged);
                    figure.TextChanged -= new EventHandler(figure_TextChanged);
                    figure.BackColorChanged -= new EventHandler(figure_BackColorChanged);
                    figure.CellRangeChanged -= new EventHandler<Figure.CellRangeChangedEventArgs>(figure_CellRangeChanged);
                }
                // The same seven handlers are attached to the restored figure, so every figure
                // event handler below always works on the figure currently shown.
                figure = state.Figure;
                figure.ChartCollectionItemModified += new EventHandler<ChartCollection.ChartModifiedEventArgs>(figure_ChartCollectionItemModified);
                figure.ChartCollectionModified += new EventHandler<ListWithEvents<Chart>.ListModifiedEventArgs>(figure_ChartCollectionModified);
                figure.ChartCollectionItemPropertyChanged += new EventHandler<ChartCollection.ChartPropertyChangedEventArgs>(figure_ChartCollectionItemPropertyChanged);
                figure.ChartCollectionItemSeriesCountChanged += new EventHandler<ChartCollection.ChartEventArgs>(figure_ChartCollectionItemSeriesCountChanged);
                figure.TextChanged += new EventHandler(figure_TextChanged);
                figure.BackColorChanged += new EventHandler(figure_BackColorChanged);
                figure.CellRangeChanged += new EventHandler<Figure.CellRangeChangedEventArgs>(figure_CellRangeChanged);
                this.BackColor = figure.BackColor;
                // The last draw panel is the topmost one, so any mouse motion it was tracking is
                // cancelled before the restored view becomes active.
                if (listDrawPanel.Count > 0)
                    listDrawPanel[listDrawPanel.Count - 1].CancelMouseMotion();
                // The property grid is told about the new selection object, since the shown figure
                // and its panels have changed.
                OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(PropertyGridObj));
                // After a restore, the current figure is backed by an entry in listPlotPanelState,
                // so the next restore takes the write-back branch instead of disposing.
                saveStateFlag = true;
                this.Invalidate();
                return true;
            }
            return false;
        }
        /// <summary>轉移PlotPanel原先儲存的狀態到目標的物件</summary>
        /// <param name="state">欲進行轉移的狀態</param>
        /// <param name="targetPlotPanel">轉移的目的物件</param>
        public void TranslateState(PlotPanelState state, PlotPanel targetPlotPanel)
        {
            // Moving a state to the panel that already owns it is a no-op.
            if (this == targetPlotPanel)
                return;
            bool bResult = false;
            int index = 0;
            // The position of the state is found by reference comparison, so RemoveAt below
            // removes this exact object even if another entry would compare equal some other way.
            foreach (PlotPanelState tempState in listPlotPanelState)
            {
                if (tempState == state)
                {
                    bResult = true;
                    break;
                }
                index++;
            }
            // The state must come from this panel's saved list; otherwise an ApplicationException
            // is thrown before anything is changed.
            if (!bResult)
                throw new ApplicationException("所要轉移的狀態必須存在來源的PlotPanel，即必須傳入從來源的PlotPanel呼叫SaveState方法後所得到的狀態!");
            // The figure currently shown by the source panel cannot be moved, because its live
            // fields still use those draw panels and undo manager.
            if (state.Figure == figure)
                throw new ApplicationException("所要轉移的狀態其圖表設定不能和來源PlotPanel目前圖表相同!");
            // The target may neither show the same figure nor already have it saved, so that one
            // figure is never owned by two states of the same panel.
            if (state.Figure == targetPlotPanel.figure)
                throw new ApplicationException("所要轉移的狀態其圖表設定不能和目標PlotPanel目前圖表或儲存狀態的串列的圖表相同!");
            foreach (PlotPanelState otherState in targetPlotPanel.listPlotPanelState)
                if (state.Figure == otherState.Figure)
                    throw new ApplicationException("所要轉移的狀態其圖表設定不能和目標PlotPanel目前圖表或儲存狀態的串列的圖表相同!");
            // All checks run before this line, so a thrown exception leaves both panels unchanged.
            listPlotPanelState.RemoveAt(index);
            // Each draw panel is reparented to the target, and its selection event is moved from
            // this panel's handler to the target's, so property-grid updates reach the new owner.
            foreach (DrawPanel drawPanel in state.ListDrawPanel)
            {
                drawPanel.Parent = targetPlotPanel;
                drawPanel.SelectedObjectChanged -= new EventHandler<DrawPanel.SelectedObjectChangedEventArgs>(drawPanel_SelectedObjectChanged);
                drawPanel.SelectedObjectChanged += new EventHandler<DrawPanel.SelectedObjectChangedEventArgs>(targetPlotPanel.drawPanel_SelectedObjectChanged);
            }
            // The undo manager is re-owned as well, and the state is then appended to the target's
            // saved list, where the target's RestoreState can find it.
            state.UndoRedoManager.Owner = targetPlotPanel;
            targetPlotPanel.listPlotPanelState.Add(state);
        }
        /// <summary>根據物件的cellRange值來將它的重心平均作圖</summary>
        private void LayoutChart()                                      
        {
            // 計算列數，採用無條件進位                                                                                          
            int rows = (int)Math.Ceiling(figure.Charts.Count / (double)figure.CellRange.Width);      
            // 求得要作圖的大小                                                                                                 
            Size size = new Size();                                                                                             
            // colSpan is the number of columns actually used: CellRange.Width, or the chart count
            // when there are fewer charts than columns. At least one chart is required, because
            // colSpan and rows are used as divisors.
            int colSpan = figure.CellRange.Width, remX, remY, row, col = 0;                             
            if (figure.Charts.Count < figure.CellRange.Width)
                colSpan = figure.Charts.Count;
            Size desireSize = this.ClientSize;                                                                                   
            // The client area is split evenly, and the remainders remX and remY are handed out one
            // pixel at a time to the first columns and rows, so the cells exactly fill the client
            // area.
            size.Width = Math.DivRem(desireSize.Width, colSpan, out remX);                                                       
            size.Height = Math.DivRem(ClientSize.Height, rows, out remY);                                                        
            int remColSpan = 0, remRow = 0, index = 0;                                                                          
            Point location = Point.Empty;                                                                                       
            // Example: ClientSize 1003x601, CellRange.Width 3, five charts gives rows 2 and
            // colSpan 3, base size 334x300 with remX 1 and remY 1. Row 0 is 301 high with widths
            // 335, 334, 334. Row 1 is 300 high with widths 335 and 334, starting at Y 301.
            for (row = 0; row < rows; row++)                                                                                    
            {                                                                                                                   
                desireSize = size;                                                                                              
                if (remRow < remY)                                                                                              
                {                                                                                                               
                    desireSize.Height += 1;                                                                                     
                    remRow++;                                                                                                   
                }                                                                                                               
                remColSpan = 0;                                                                                                 
                for (col = 0; col < colSpan && index < listDrawPanel.Count; col++)                                                      
                {                                                                                                               
                    // The width is reset for every column because the previous cell may have
                    // received the extra remainder pixel; the row height set above is kept for the
                    // whole row.
                    desireSize.Width = size.Width;
                    if (remColSpan < remX)                                                                                      
                    {                                                                                                           
                        desireSize.Width += 1;                                                                                  
                        remColSpan++;                                                                                           
                    }                                                                                                           
                    listDrawPanel[index].ReLayout(location, desireSize);                                                        
                    index++;                                                                                                    
                    location.X += desireSize.Width;                                                                             
                }                                                                                                               
                // Each row starts again at the left edge and moves down by that row's height,
                // which still holds any extra remainder pixel.
                location.X = 0;                                                                                                 
                location.Y += desireSize.Height;                                                                                
            }                                                                                                                   
        }
        /// <summary>將double型態的數值切除掉格式後的小數部分放入字串型態的變數中返回</summary>
        /// <param name="val">欲轉換的雙倍精確度浮點數</param>
        private string FormatScaleString(double val)
        {
            // Rounds to four decimals. A nonzero value that rounds to zero, for example 0.00003 or
            // -0.00003, is shown as "0.0000" rather than "0", so it does not look like an exact
            // zero. Otherwise 1.23456 becomes "1.2346", formatted by double.ToString in the
            // current culture.
            double val2 = Math.Round(val, 4);
            if (val2 == 0 && val != 0)
                return "0.0000";
            else
                return val2.ToString();
        }
        /// <summary>
        /// Looks a draw panel up by its identify number; the dictionary indexer throws
        /// KeyNotFoundException for an unknown number.
        /// </summary>
        private DrawPanel GetDrawPanel(uint _identify)
        {
            return dictIndentify[_identify];
        }
        /// <summary>
        /// A selection change inside any hosted draw panel is re-raised from this panel with
        /// PropertyGridObj as the object to show.
        /// </summary>
        private void drawPanel_SelectedObjectChanged(object sender, DrawPanel.SelectedObjectChangedEventArgs e)
        {
            OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(PropertyGridObj));
        }
        /// <summary>
        /// The panel background always mirrors the figure, even while FigurePropertyChanged is
        /// suppressed; only the notification is skipped.
        /// </summary>
        private void figure_BackColorChanged(object sender, EventArgs e)
        {
            this.BackColor = figure.BackColor;
            if (!bSuppressFigurePropertyChangedEvent)
                if (FigurePropertyChanged != null)
                    FigurePropertyChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// FigureTextChanged is raised on every title change, while the general
        /// FigurePropertyChanged notification still obeys the suppression flag.
        /// </summary>
        private void figure_TextChanged(object sender, EventArgs e)
        {
            OnFigureTextChanged(EventArgs.Empty);
            if (!bSuppressFigurePropertyChangedEvent)
                if (FigurePropertyChanged != null)
                    FigurePropertyChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// A grid change relayouts only when there is at least one chart, since LayoutChart divides
        /// by the column and row counts. Mouse tracking is dropped because every panel may move.
        /// </summary>
        private void figure_CellRangeChanged(object sender, Figure.CellRangeChangedEventArgs e)
        {
            if (figure.Charts.Count > 0)
            {
                bTraceMouse = false;
                LayoutChart();            
                this.Invalidate();
            }
        }
        private void figure_ChartCollectionItemModified(object sender, ChartCollection.ChartModifiedEventArgs e)
        {
            // Only series-property modifications are handled here: the legend is rebuilt and only
            // that chart's bounds are repainted. Other modification kinds are ignored and raise no
            // notification.
            if (e.Modification == ChartCollection.ChartModification.SeriesProperty)
            {
                dictChart[e.Chart].UpdateLegend();
                this.Invalidate(dictChart[e.Chart].Bounds);
                if (!bSuppressFigurePropertyChangedEvent)
                    if (FigurePropertyChanged != null)
                        FigurePropertyChanged(this, EventArgs.Empty);
            }
        }
        private void figure_ChartCollectionItemPropertyChanged(object sender, ChartCollection.ChartPropertyChangedEventArgs e)
        {
            // The chart must have a draw panel in dictChart, or the indexer throws. Each known
            // property name copies the one matching value from the Chart to its DrawPanel.
            DrawPanel drawPanel = dictChart[e.Chart];
            switch (e.PropertyName)
            {
                case "DescriptionX":
                    drawPanel.TextLabelX = e.Chart.DescriptionX;
                    break;
                case "DescriptionY":
                    drawPanel.TextLabelY = e.Chart.DescriptionY;
                    break;
                case "Title":
                    drawPanel.TextLabelTitle = e.Chart.Title;
                    break;
                case "XAxisFontProperty":
                    drawPanel.FontPropertyLabelX = e.Chart.XAxisFontProperty;
                    break;
                case "YAxisFontProperty":
                    drawPanel.FontPropertyLabelY = e.Chart.YAxisFontProperty;
                    break;
                case "TitleFontProperty":
                    drawPanel.FontPropertyLabelTitle = e.Chart.TitleFontProperty;
                    break;
                case "ScaleFontProperty":
                    drawPanel.ScaleFontProperty = e.Chart.ScaleFontProperty;
                    break;
                case "XAxisBackColor":
                    drawPanel.BackColorLabelX = e.Chart.XAxisBackColor;
                    break;
                case "XAxisFrameColor":
                    drawPanel.FrameColorLabelX = e.Chart.XAxisFrameColor;
                    break;
                case "XAxisForeColor":
                    drawPanel.ForeColorLabelX = e.Chart.XAxisForeColor;
                    break;
                case "YAxisBackColor":
                    drawPanel.BackColorLabelY = e.Chart.YAxisBackColor;
                    break;
                case "YAxisFrameColor":
                    drawPanel.FrameColorLabelY = e.Chart.YAxisFrameColor;
                    break;
                case "YAxisForeColor":
                    drawPanel.ForeColorLabelY = e.Chart.YAxisForeColor;
                    break;
                case "TitleBackColor":
                    drawPanel.BackColorLabelTitle = e.Chart.TitleBackColor;
                    break;
                case "TitleFrameColor":
                    drawPanel.FrameColorLabelTitle = e.Chart.TitleFrameColor;
                    break;
                case "TitleForeColor":
                    drawPanel.ForeColorLabelTitle = e.Chart.TitleForeColor;
                    break;
                case "BackColor":
                    drawPanel.BackColor = e.Chart.BackColor;
                    break;
                case "ScaleColor":
                    drawPanel.ScaleColor = e.Chart.ScaleColor;
                    break;
                case "DrawGridLineX":
                    drawPanel.DrawGridLineX = e.Chart.DrawGridLineX;
                    break;
                case "DrawGridLineY":
                    drawPanel.DrawGridLineY = e.Chart.DrawGridLineY;
                    break;
                case "DrawBoxLine":
                    drawPanel.DrawBoxLine = e.Chart.DrawBoxLine;
                    break;
                case "IsReverseX":
                    drawPanel.IsReverseX = e.Chart.IsReverseX;
                    break;
                case "IsReverseY":
                    drawPanel.IsReverseY = e.Chart.IsReverseY;
                    break;
                case "ShowLegend":
                    drawPanel.ShowLegend = e.Chart.ShowLegend;
                    break;
                case "LegendOrientationType":
                    drawPanel.LegendOrientationType = e.Chart.LegendOrientationType;
                    break;
                case "LegendLocationMode":
                    drawPanel.LegendLocationMode = e.Chart.LegendLocationMode;
                    break;
                case "LegendFontProperty":
                    drawPanel.LegendFontProperty = e.Chart.LegendFontProperty;
                    break;
                case "LegendBackColor":
                    drawPanel.LegendBackColor = e.Chart.LegendBackColor;
                    break;
                case "LegendFontColor":
                    drawPanel.LegendFontColor = e.Chart.LegendFontColor;
                    break;
                case "LegendFrameColor":
                    drawPanel.LegendFrameColor = e.Chart.LegendFrameColor;
                    break;
                case "LegendLineLength":
                    drawPanel.LegendLineLength = e.Chart.LegendLineLength;
                    break;
            }
            // An unlisted property name copies nothing but still raises FigurePropertyChanged when
            // notifications are not suppressed.
            if (!bSuppressFigurePropertyChangedEvent)
                if (FigurePropertyChanged != null)
                    FigurePropertyChanged(this, EventArgs.Empty);
        }
        private void figure_ChartCollectionItemSeriesCountChanged(object sender, ChartCollection.ChartEventArgs e)
        {
            // The topmost panel's selection is read before InitialChart rebuilds the chart, so the
            // selection state from before the rebuild decides whether the property grid falls back
            // to pgFigure. This assumes listDrawPanel is not empty.
            bool bSelected = listDrawPanel[listDrawPanel.Count - 1].Selected;
            dictChart[e.Chart].InitialChart();
            if (bSelected)
                OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(pgFigure));
            this.Invalidate();
        }
        /// <summary>
        /// Panels are drawn in list order, so the last one ends up on top; this matches the hit
        /// tests below, which scan from the end.
        /// </summary>
        private void PlotPanel_Paint(object sender, PaintEventArgs e)
        {
            foreach (DrawPanel drawPanel in listDrawPanel)
                drawPanel.OnPaint(e.Graphics);
        }
        private void PlotPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // The control takes focus so that key presses reach PlotPanel_KeyDown. bTraceMouse is
            // set before the empty-figure check, so it is on even when no chart exists.
            this.Focus();
            bTraceMouse = true;
            if (figure == null || figure.Charts.Count == 0)
                return;
            // 移動時增加此if，表不用再作Hittest打亂為了移動的動作索引值
            if (captureDrawPanel == null)
            {
                DrawPanel tempDrawPanel;
                // The scan goes from topmost to bottom, so where panels overlap, the one drawn on
                // top wins.
                for (int index = listDrawPanel.Count - 1; index >= 0; index--)
                {
                    tempDrawPanel = listDrawPanel[index];
                    if (tempDrawPanel.HitTest(e.Location))
                    {
                        // A hit on a lower panel brings it to the front by moving it to the end of
                        // the list. The old top panel's selection is cancelled first, and a
                        // repaint shows the new stacking order.
                        if (index != listDrawPanel.Count - 1)
                        {
                            listDrawPanel[listDrawPanel.Count - 1].CancelSelectObject();
                            listDrawPanel.RemoveAt(index);
                            listDrawPanel.Add(tempDrawPanel);
                            this.Invalidate();
                        }
                        // The hit panel captures the mouse and is remembered in captureDrawPanel,
                        // so following moves, releases and presses go to it until capture changes.
                        tempDrawPanel.Capture = true;
                        tempDrawPanel.OnMouseDown(e);
                        captureDrawPanel = tempDrawPanel;
                        return;
                    }
                }
                // A click on empty space clears the top panel's selection and points the property
                // grid back at the figure. With a single panel this step is skipped, so that panel
                // keeps its selection.
                if (listDrawPanel.Count > 1)
                {
                    tempDrawPanel = listDrawPanel[listDrawPanel.Count - 1];
                    if (tempDrawPanel.Selected)
                    {
                        tempDrawPanel.CancelSelectObject();
                        OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(pgFigure)); 
                        return;
                    }
                }
            }
            else
                captureDrawPanel.OnMouseDown(e);
        }
        private void PlotPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (figure == null || figure.Charts.Count == 0)
                return;
            // Without a capturing panel, the move goes only to the topmost panel under the cursor;
            // with one, it goes to that panel wherever the cursor is.
            if (captureDrawPanel == null)
            {
                for (int index = listDrawPanel.Count - 1; index >= 0; index--)
                {
                    DrawPanel tempDrawPanel = listDrawPanel[index];
                    if (tempDrawPanel.HitTest(e.Location))
                    {
                        tempDrawPanel.OnMouseMove(e);
                        break;
                    }
                }
            }
            else
                captureDrawPanel.OnMouseMove(e);
        }
        /// <summary>
        /// Routes the release in the same way as MouseMove: to the capturing panel if one is set,
        /// otherwise to the topmost panel under the cursor.
        /// </summary>
        private void PlotPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (figure == null || figure.Charts.Count == 0)
                return;
            if (captureDrawPanel == null)
            {
                for (int index = listDrawPanel.Count - 1; index >= 0; index--)
                {
                    DrawPanel tempDrawPanel = listDrawPanel[index];
                    if (tempDrawPanel.HitTest(e.Location))
                    {
                        tempDrawPanel.OnMouseUp(e);
                        break;
                    }
                }
            }
            else
                captureDrawPanel.OnMouseUp(e);
        }
        /// <summary>
        /// Losing capture ends the current press. The capturing panel is notified first and then
        /// cleared, so hit-testing routes the next press again.
        /// </summary>
        private void PlotPanel_MouseCaptureChanged(object sender, EventArgs e)
        {
            bTraceMouse = false;
            if (figure == null || figure.Charts.Count == 0)
                return;
            if (captureDrawPanel != null)
            {
                captureDrawPanel.OnMouseCaptureChanged(e);
                captureDrawPanel = null;
            }
        }
        /// <summary>
        /// A double-click is passed on only while a panel holds capture; otherwise it is dropped.
        /// </summary>
        private void PlotPanel_DoubleClick(object sender, EventArgs e)
        {
            if (figure == null || figure.Charts.Count == 0)
                return;
            if (captureDrawPanel != null)
                captureDrawPanel.OnDoubleClick(e);
        }
        /// <summary>
        /// Keys always go to the topmost panel, which is the last one clicked or brought forward.
        /// ProcessDialogKey keeps arrows and Delete arriving here.
        /// </summary>
        private void PlotPanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (figure != null && figure.Charts.Count > 0)
                listDrawPanel[listDrawPanel.Count - 1].OnKeyDown(e);
        }
        /// <summary>
        /// Re-raises the undo manager's inactive notification with this panel as the sender.
        /// </summary>
        private void undoRedoManager_UndoRedoInactive(object sender, UndoRedoInactiveEventArgs e)
        {
            if (UndoRedoInactive != null)
                UndoRedoInactive(this, e);
        }
        /// <summary>
        /// Returning false tells WinForms the key was not handled as a dialog key, so it is
        /// delivered as a normal KeyDown; all other keys keep the default handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // 防止方向鍵與Delete鍵被當作對話方塊按鍵處理，導致焦點移到下一個控制項
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Delete:
                    return false;
            }
            return base.ProcessDialogKey(keyData);
        }
        // 右鍵LineContextMenu編輯選單Opening
        private void LineContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Menu texts are refreshed from the static localized strings on every opening, so a
            // language change takes effect the next time the menu is shown.
            lineColorMenuItem.Text = strLineColor;
            lineStyleMenuItem.Text = strLineStyle;
            lineWidthMenuItem.Text = strLineWidth;
            if (LineContextMenu.SourceDrawPanel != null)
            {
                PenProperty penProperty = LineContextMenu.SourceDrawPanel.SelectedSeriesPenProperty;
                DashStyle dashStyle;
                foreach (ToolStripMenuItem menuItem in lineStyleMenuItem.DropDownItems)
                {
                    // Each style item's Tag must hold a DashStyle; the item matching the selected
                    // series' pen style is checked and the rest are cleared.
                    dashStyle = (DashStyle)menuItem.Tag;
                    menuItem.Checked = dashStyle == penProperty.PenStyle;
                }
                // The pen width is truncated to an integer and compared with each width item's
                // Text, so those texts must parse as integers or int.Parse throws FormatException.
                int penWidth = (int)penProperty.PenWidth;
                foreach (ToolStripMenuItem menuItem in lineWidthMenuItem.DropDownItems)
                    menuItem.Checked = int.Parse(menuItem.Text) == penWidth;
            }
        }
        // 右鍵LineContextMenu編輯選單下的LineColorMenuItem_Click
        private void LineColorMenuItem_Click(object sender, EventArgs e)
        {
            if (LineContextMenu.SourceDrawPanel != null)
            {
                PenProperty penProperty = LineContextMenu.SourceDrawPanel.SelectedSeriesPenProperty;
                // The dialog opens on the series' current color, and the new color is applied only
                // when the user confirms with OK.
                colorDialog1.Color = penProperty.PenColor;
                if (colorDialog1.ShowDialog() == DialogResult.OK)
                    LineContextMenu.SourceDrawPanel.SetSelectedSeriesLineColor(colorDialog1.Color);
            }
        }
        // 右鍵LineContextMenu編輯選單下的LineStyleMenuItem_Paint
        private void LineStyleMenuItem_Paint(object sender, PaintEventArgs e)
        {
            if (LineContextMenu.SourceDrawPanel != null)
            {
                PenProperty lineProperty = LineContextMenu.SourceDrawPanel.SelectedSeriesPenProperty;
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                // The sample line spans the width of the parent drop-down's display area and one
                // item's height.
                Rectangle rect = ((ToolStripMenuItem)menuItem.OwnerItem).DropDown.DisplayRectangle;
                rect.Height = menuItem.Size.Height;

                using (Pen pen = new Pen(lineProperty.PenColor, 3))
                {
                    pen.DashStyle = (DashStyle)menuItem.Tag; // 設定樣式
                    // The sample is drawn 3 pixels thick in the series color with the item's own
                    // dash style, centred vertically. For an item 22 pixels high, (22 - 3) / 2 + 1
                    // places it at y = 10.
                    e.Graphics.DrawLine(pen, rect.Left, (rect.Height - 3) / 2 + 1, rect.Right - 1, (rect.Height - 3) / 2 + 1);
                }
            }
        }
        // 右鍵LineContextMenu編輯選單下的LineStyleMenuItem_Click
        private void LineStyleMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Tag supplies the DashStyle applied to the selected series.
            if (LineContextMenu.SourceDrawPanel != null)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                LineContextMenu.SourceDrawPanel.SetSelectedSeriesLineStyle((DashStyle)menuItem.Tag);
            }
        }
        // 右鍵LineContextMenu編輯選單下的LineWidthMenuItem_Click
        private void LineWidthMenuItem_Click(object sender, EventArgs e)
        {
            // The width comes from the clicked item's text, which must parse as an integer.
            if (LineContextMenu.SourceDrawPanel != null)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                LineContextMenu.SourceDrawPanel.SetSelectedSeriesLineWidth(int.Parse(menuItem.Text));
            }
        }
        private void DataCursorContextMenu_Opening(object sender, CancelEventArgs e)
        {
            dataCursorStyleMenuItem.Text = strDataCursorStyle;
            createNewDataCursorMenuItem.Text = strCreateNewCursor;
            deleteCurrentDataCursorMenuItem.Text = strDeleteCurrentCursor;
            deleteAllDataCursorMenuItem.Text = strDeleteAllCursor;
            numericLeftBottomMenuItem.Text = strDisplayLeftBottom;
            numericLeftTopMenuItem.Text = strDisplayLeftTop;
            numericRightBottomMenuItem.Text = strDisplayRightBottom;
            numericRightTopMenuItem.Text = strDisplayRightTop;
            // The style item whose Tag equals the source panel's NewDataCursorStyle is checked;
            // each Tag must be a DrawPanel.DataCursorStyle for the cast to succeed.
            if (DataCursorContextMenu.SourceDrawPanel != null)
                foreach (ToolStripMenuItem menuItem in dataCursorStyleMenuItem.DropDownItems)
                    menuItem.Checked = DataCursorContextMenu.SourceDrawPanel.NewDataCursorStyle == (DrawPanel.DataCursorStyle)menuItem.Tag;
        }
        /// <summary>
        /// Only sets IsCreateNewDataCursor on the source panel; no cursor is created in this
        /// handler.
        /// </summary>
        private void createNewDataCursorMenuItem_Click(object sender, EventArgs e)
        {
            if (DataCursorContextMenu.SourceDrawPanel != null)
                DataCursorContextMenu.SourceDrawPanel.IsCreateNewDataCursor = true;
        }
        /// <summary>
        /// Like the other cursor items, this does nothing when the menu has no source panel.
        /// </summary>
        private void deleteCurrentDataCursorMenuItem_Click(object sender, EventArgs e)
        {
            if (DataCursorContextMenu.SourceDrawPanel != null)
                DataCursorContextMenu.SourceDrawPanel.DeleteCurrentDataCursor();
        }
        private void deleteAllDataCursorMenuItem_Click(object sender, EventArgs e)
        {
            if (DataCursorContextMenu.SourceDrawPanel != null)
                DataCursorContextMenu.SourceDrawPanel.DeleteAllDataCursor();
        }
        /// <summary>
        /// Sets the source panel's NewDataCursorStyle from the clicked item's Tag, which must be a
        /// DrawPanel.DataCursorStyle.
        /// </summary>
        private void numericLocationMenuItem_Click(object sender, EventArgs e)
        {
            if (DataCursorContextMenu.SourceDrawPanel != null)
                DataCursorContextMenu.SourceDrawPanel.NewDataCursorStyle = (DrawPanel.DataCursorStyle)((ToolStripMenuItem)sender).Tag;
        }
        /// <summary>
        /// The null check skips raising when nobody subscribes; derived classes can override this
        /// to react before or instead of the event.
        /// </summary>
        protected virtual void OnFigureTextChanged(EventArgs e)
        {
            if (FigureTextChanged != null)
                FigureTextChanged(this, e);
        }
        /// <summary>
        /// The argument carries the object the property grid should show, which is PropertyGridObj
        /// or pgFigure in the handlers above.
        /// </summary>
        protected virtual void OnSelectedObjectChanged(SelectedObjectChangedEventArgs e)
        {
            if (SelectedObjectChanged != null)
                SelectedObjectChanged(this, e);
        }

        /// <summary> 語言變更 </summary>
        public void LanguageChanged(string filePath, string applicationName)
        {
            // Delegates to the static loader because the localized strings are static fields, so
            // one call updates the texts for every PlotPanel instance.
            LanguageChangedForPlotPanel(filePath, applicationName);
        }
        public static void LanguageChangedForPlotPanel(string filePath, string applicationName)
        {
            // One 256-character buffer is reused for every key: each value is read from the
            // applicationName section of the file at filePath, copied into its static field, and
            // then the buffer is emptied.
            StringBuilder Sb = new StringBuilder(256);

            GlobalVariable.GetPrivateProfileString(applicationName, "strMessageTitle", "", Sb, Sb.Capacity, filePath);
            strMessageTitle = Sb.ToString();
            // Clearing the buffer keeps leftover text from one key out of the next read.
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strSaveFailedForExtensionError", "", Sb, Sb.Capacity, filePath);
            strSaveFailedForExtensionError = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            // PropertyGridString
            GlobalVariable.GetPrivateProfileString(applicationName, "strLineColor", "", Sb, Sb.Capacity, filePath);
            strLineColor = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strLineStyle", "", Sb, Sb.Capacity, filePath);
            strLineStyle = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strLineWidth", "", Sb, Sb.Capacity, filePath);
            strLineWidth = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDataCursorStyle", "", Sb, Sb.Capacity, filePath);
            strDataCursorStyle = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strCreateNewCursor", "", Sb, Sb.Capacity, filePath);
            strCreateNewCursor = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDeleteCurrentCursor", "", Sb, Sb.Capacity, filePath);
            strDeleteCurrentCursor = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDeleteAllCursor", "", Sb, Sb.Capacity, filePath);
            strDeleteAllCursor = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDisplayLeftTop", "", Sb, Sb.Capacity, filePath);
            strDisplayLeftTop = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDisplayLeftBottom", "", Sb, Sb.Capacity, filePath);
            strDisplayLeftBottom = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDisplayRightTop", "", Sb, Sb.Capacity, filePath);
            strDisplayRightTop = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            GlobalVariable.GetPrivateProfileString(applicationName, "strDisplayRightBottom", "", Sb, Sb.Capacity, filePath);
            strDisplayRightBottom = Sb.ToString();
            Sb.Remove(0, Sb.Length);

            // The property-grid strings are loaded from the same file and section after the
            // panel's own strings.
            PropertyGridString.LanguageChanged(filePath, applicationName);
        }
        #endregion

        #region Protected Method
        /// <summary>釋放所使用的資源</summary>
        /// <param name="disposing">是否將自己所使用資源完全釋放的參數</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null)
                components.Dispose();
            if (disposing)
            {
                colorDialog1.Dispose();
                undoRedoManager.Dispose();
                // Besides the live undo manager, the undo manager of each saved state is disposed,
                // since those states are kept only by this panel.
                foreach (PlotPanelState state in listPlotPanelState)
                    state.UndoRedoManager.Dispose();
            }
            // 呼叫基底類別執行個體做為每個物件釋放佈署的記憶體空間之一
            base.Dispose(disposing);
        }
        #endregion
    }
}
