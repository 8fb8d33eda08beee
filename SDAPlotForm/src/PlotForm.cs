/*
 * Hosts the plotting window: a tool strip, a tab strip and a docked property grid around a
 * container that a WindowLatticeManager fills with figure tabs and grid cells. Toolbar commands
 * act on the PlotPanel of the cell the manager reports as selected. The manager's selection,
 * figure-deletion and selected-object events all lead to UpdateToolBar, so the checked tool and
 * the property-grid object follow that cell. Toolbar, help-menu and message strings are reloaded
 * from a language-file section, and printing scales the selected panel onto the page margins.
 */
using System;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using EUControl;
using SDAPlotForm.Component;

namespace SDAPlotForm
{
    /// <summary>
    /// PlotForm為繪圖視窗, 每個Figure一個頁籤, 依列數x欄數把Figure分格顯示, 工具列作用於被選擇的視窗格子
    /// </summary>
    public partial class PlotForm : Form
    {
        /// <summary>
        /// 工具列文字所在的語言檔區段
        /// </summary>
        private const string LanguageSection = "PlotForm";

        //要多語系的字串
        public static string strMessageTitle = "繪圖視窗";
        /// <summary>
        /// Public static so that other code can read the translated text; LanguageChanged
        /// overwrites these values.
        /// </summary>
        public static string strDelete = "刪除";
        public static string strDeleteAll = "全部刪除";

        /// <summary>
        /// 視窗失去作用時的事件
        /// </summary>
        public event EventHandler PlotFormDeactivate;

        /// <summary>
        /// WindowLatticeManager物件
        /// </summary>
        private WindowLatticeManager windowLatticeManager;

        /// <summary>
        /// PlotForm類別的建構函式
        /// </summary>
        public PlotForm()
        {
            // Stored as a static reference before any controls are created.
            GlobalVariable.PlotForm = this;
            InitializeComponent();
            // Must come after InitializeComponent, which creates tabStrip1 and
            // windowLatticeContainer that the manager receives.
            windowLatticeManager = new WindowLatticeManager(tabStrip1, windowLatticeContainer);
            // Three different events share one handler, because each only needs the toolbar and
            // property grid to be re-read from the selected cell.
            windowLatticeManager.SelectedWindowLatticeChanged += windowLatticeManager_Changed;
            windowLatticeManager.SelectedWindowLatticeFigureDeleted += windowLatticeManager_Changed;
            windowLatticeManager.SelectedWindowLatticeSelectedObjectChanged += windowLatticeManager_Changed;
            windowLatticeManager.SelectedWindowLatticeFigurePropertyChanged += windowLatticeManager_SelectedWindowLatticeFigurePropertyChanged;
            windowLatticeManager.SelectedWindowLatticeUndoRedoInactive += windowLatticeManager_SelectedWindowLatticeUndoRedoInactive;
            // Runs once so the buttons and grid match the initial cell; it dereferences
            // SelectedWindowLattice right after the manager is built.
            UpdateToolBar();
        }

        /// <summary>
        /// 取得被選擇視窗格子的PlotPanel(唯讀)
        /// </summary>
        private PlotPanel SelectedPlotPanel
        {
            get
            {
                // Dereferences SelectedWindowLattice without a null check, so every caller needs a
                // selected cell to exist.
                return windowLatticeManager.SelectedWindowLattice.PlotPanel;
            }
        }

        /// <summary>
        /// 加入1個Figure物件, 並以新頁籤顯示
        /// </summary>
        /// <param name="figure">Figure物件</param>
        public void AddFigure(Figure figure)
        {
            windowLatticeManager.AddFigure(figure);
        }

        /// <summary>
        /// 語系變更: 工具列文字讀自[PlotForm]區段, 繪圖面板文字讀自section區段
        /// </summary>
        /// <param name="filePath">語言檔路徑</param>
        /// <param name="section">繪圖面板文字所在的區段</param>
        public void LanguageChanged(string filePath, string section)
        {
            StringBuilder sb = new StringBuilder(256);
            // Each toolbar item's Name is its key in the PlotForm section, and its current Text is
            // the fallback value.
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                // Separators have no text to translate.
                if (item is ToolStripSeparator) continue;
                GlobalVariable.GetPrivateProfileString(LanguageSection, item.Name, item.Text, sb, sb.Capacity, filePath);
                item.Text = sb.ToString();
                // The builder is emptied after each read so the next key starts from an empty
                // buffer.
                sb.Remove(0, sb.Length);
            }
            GlobalVariable.GetPrivateProfileString(LanguageSection, "helpMenu", helpMenu.Text, sb, sb.Capacity, filePath);
            helpMenu.Text = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString(LanguageSection, "strMessageTitle", strMessageTitle, sb, sb.Capacity, filePath);
            strMessageTitle = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString(LanguageSection, "strDelete", strDelete, sb, sb.Capacity, filePath);
            strDelete = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString(LanguageSection, "strDeleteAll", strDeleteAll, sb, sb.Capacity, filePath);
            strDeleteAll = sb.ToString();
            sb.Remove(0, sb.Length);
            // Panel texts come from the caller's section, not from the PlotForm section used
            // above.
            PlotPanel.LanguageChangedForPlotPanel(filePath, section);
        }

        /// <summary>
        /// 視窗失去作用時引發PlotFormDeactivate事件
        /// </summary>
        /// <param name="e">EventArgs類別的實體</param>
        protected override void OnDeactivate(EventArgs e)
        {
            // The base handler runs first, and then subscribers are notified.
            base.OnDeactivate(e);
            if (PlotFormDeactivate != null) PlotFormDeactivate(this, e);
        }

        /// <summary>
        /// 依被選擇的視窗格子更新工具按鈕的勾選及屬性格的物件
        /// </summary>
        private void UpdateToolBar()
        {
            PlotPanel plotPanel = SelectedPlotPanel;
            // Only these four buttons carry a ToolType Tag. A button is checked when its tag
            // equals the panel's current tool, so when the tool is None no button is checked.
            foreach (ToolStripButton button in new ToolStripButton[] { tbSelect, tbZoomIn, tbZoomOut, tbDataCursor })
            {
                button.Checked = plotPanel.Tool == (PlotPanel.ToolType)button.Tag;
            }
            // Rebinds the grid so it edits whatever object the selected cell currently exposes.
            propertyGrid1.SelectedObject = plotPanel.PropertyGridObj;
        }

        /// <summary>
        /// 呈現windowLatticeManager_Changed事件處理常式(被選擇的視窗格子、其Figure或選取物件改變時)
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void windowLatticeManager_Changed(object sender, EventArgs e)
        {
            UpdateToolBar();
        }

        /// <summary>
        /// 呈現windowLatticeManager_SelectedWindowLatticeFigurePropertyChanged事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void windowLatticeManager_SelectedWindowLatticeFigurePropertyChanged(object sender, EventArgs e)
        {
            // Re-reads the values of the bound object without rebinding it.
            propertyGrid1.Refresh();
        }

        /// <summary>
        /// 呈現windowLatticeManager_SelectedWindowLatticeUndoRedoInactive事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">UndoRedoInactiveEventArgs類別的實體</param>
        private void windowLatticeManager_SelectedWindowLatticeUndoRedoInactive(object sender, PlotPanel.UndoRedoInactiveEventArgs e)
        {
            // Shows the reason text carried by the event in a warning box.
            MessageBox.Show(this, e.Reason, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// 呈現tbTool_Click事件處理常式: 切換被選擇視窗格子的工具, 再按一次取消
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbTool_Click(object sender, EventArgs e)
        {
            PlotPanel.ToolType tool = (PlotPanel.ToolType)((ToolStripButton)sender).Tag;
            // Clicking the active tool again switches to None. For example, with ZoomIn active,
            // pressing ZoomIn clears the tool, while pressing ZoomOut switches to ZoomOut.
            SelectedPlotPanel.Tool = (SelectedPlotPanel.Tool == tool) ? PlotPanel.ToolType.None : tool;
            UpdateToolBar();
        }

        /// <summary>
        /// 呈現tbUndo_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbUndo_Click(object sender, EventArgs e)
        {
            SelectedPlotPanel.Undo();
        }

        /// <summary>
        /// 呈現tbRedo_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbRedo_Click(object sender, EventArgs e)
        {
            SelectedPlotPanel.Redo();
        }

        /// <summary>
        /// 呈現tbSave_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbSave_Click(object sender, EventArgs e)
        {
            SelectedPlotPanel.Save();
        }

        /// <summary>
        /// 呈現tbSaveAs_Click事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbSaveAs_Click(object sender, EventArgs e)
        {
            SelectedPlotPanel.SaveAs();
        }

        /// <summary>
        /// 呈現tbPrint_Click事件處理常式: 選擇印表機後列印被選擇視窗格子的圖表
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbPrint_Click(object sender, EventArgs e)
        {
            try
            {
                using (PrintDocument printDocument = new PrintDocument())
                using (PrintDialog printDialog = new PrintDialog())
                {
                    printDocument.PrintPage += printDocument_PrintPage;
                    printDialog.Document = printDocument;
                    // Printing starts only when the dialog returns OK; cancelling does nothing.
                    if (printDialog.ShowDialog(this) == DialogResult.OK) printDocument.Print();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog or from printing is shown as a message instead of
                // propagating.
                MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 呈現printDocument_PrintPage事件處理常式
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">PrintPageEventArgs類別的實體</param>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // 保持比例縮放圖表, 放進頁面的邊界內
            float scale = Math.Min(e.MarginBounds.Width / (float)SelectedPlotPanel.ClientSize.Width, e.MarginBounds.Height / (float)SelectedPlotPanel.ClientSize.Height);
            // The scale is the smaller of the width and height ratios. Margins of 650x900 and a
            // 600x400 panel give min(1.083, 2.25) = 1.083, so the chart fills the margin width and
            // is about 433 units high.
            e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
            // ScaleTransform prepends to the translation by default. The panel's coordinates are
            // therefore scaled first and then moved to the margin's top-left corner, so the offset
            // itself is not scaled.
            e.Graphics.ScaleTransform(scale, scale);
            // HasMorePages is left false, so the job prints a single page.
            SelectedPlotPanel.Print(e.Graphics);
        }

        /// <summary>
        /// 呈現splitDrawDown_SelectedChanged事件處理常式: 依選擇的列數x欄數分割視窗格子
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="ea">SelectedChangedEventArgs類別的實體</param>
        private void splitDrawDown_SelectedChanged(object sender, TableSplitControl.SelectedChangedEventArgs ea)
        {
            // The drop-down reports a row count and a column count, for example 2 and 3 for a 2x3
            // grid of six cells.
            windowLatticeManager.WindowLatticeSplitMethod = new WindowLatticeManager.SplitMethod(ea.RowCount, ea.ColumnCount);
        }

        /// <summary>
        /// 呈現tbProperty_CheckedChanged事件處理常式: 顯示或隱藏屬性格
        /// </summary>
        /// <param name="sender">參考啟始事件的物件</param>
        /// <param name="e">EventArgs類別的實體</param>
        private void tbProperty_CheckedChanged(object sender, EventArgs e)
        {
            // The grid and its splitter are shown and hidden together, so the splitter is never
            // visible without the grid.
            propertyGrid1.Visible = splitter1.Visible = tbProperty.Checked;
        }
    }
}
