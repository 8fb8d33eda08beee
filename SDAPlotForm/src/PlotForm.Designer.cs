namespace SDAPlotForm
{
    partial class PlotForm
    {
        /// <summary>
        /// 設計工具所需的變數
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                windowLatticeManager.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbSelect = new System.Windows.Forms.ToolStripButton();
            this.tbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tbDataCursor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbUndo = new System.Windows.Forms.ToolStripButton();
            this.tbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tbPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSplit = new System.Windows.Forms.ToolStripDropDownButton();
            this.splitDrawDown = new SDAPlotForm.CustomControl.ToolStripCustomSplitDrawDown();
            this.tbProperty = new System.Windows.Forms.ToolStripButton();
            this.tbHelp = new System.Windows.Forms.ToolStripButton();
            this.tabStrip1 = new EUControl.TabStrip();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.windowLatticeContainer = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.helpMenu });
            this.menuStrip1.Name = "menuStrip1";
            // 
            // helpMenu
            // 
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Text = "說明(&H)";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tbSelect, this.tbZoomIn, this.tbZoomOut, this.tbDataCursor, this.toolStripSeparator1,
                this.tbUndo, this.tbRedo, this.toolStripSeparator2,
                this.tbSave, this.tbSaveAs, this.tbPrint, this.toolStripSeparator3,
                this.tbSplit, this.tbProperty, this.tbHelp });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tbSelect
            // 
            this.tbSelect.Name = "tbSelect";
            this.tbSelect.Tag = SDAPlotForm.Component.PlotPanel.ToolType.Select;
            this.tbSelect.Text = "選取";
            this.tbSelect.Click += new System.EventHandler(this.tbTool_Click);
            // 
            // tbZoomIn
            // 
            this.tbZoomIn.Name = "tbZoomIn";
            this.tbZoomIn.Tag = SDAPlotForm.Component.PlotPanel.ToolType.ZoomIn;
            this.tbZoomIn.Text = "放大";
            this.tbZoomIn.Click += new System.EventHandler(this.tbTool_Click);
            // 
            // tbZoomOut
            // 
            this.tbZoomOut.Name = "tbZoomOut";
            this.tbZoomOut.Tag = SDAPlotForm.Component.PlotPanel.ToolType.ZoomOut;
            this.tbZoomOut.Text = "縮小";
            this.tbZoomOut.Click += new System.EventHandler(this.tbTool_Click);
            // 
            // tbDataCursor
            // 
            this.tbDataCursor.Name = "tbDataCursor";
            this.tbDataCursor.Tag = SDAPlotForm.Component.PlotPanel.ToolType.DataCursor;
            this.tbDataCursor.Text = "資料游標";
            this.tbDataCursor.Click += new System.EventHandler(this.tbTool_Click);
            // 
            // tbUndo
            // 
            this.tbUndo.Name = "tbUndo";
            this.tbUndo.Text = "復原";
            this.tbUndo.Click += new System.EventHandler(this.tbUndo_Click);
            // 
            // tbRedo
            // 
            this.tbRedo.Name = "tbRedo";
            this.tbRedo.Text = "取消復原";
            this.tbRedo.Click += new System.EventHandler(this.tbRedo_Click);
            // 
            // tbSave
            // 
            this.tbSave.Name = "tbSave";
            this.tbSave.Text = "儲存";
            this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // tbSaveAs
            // 
            this.tbSaveAs.Name = "tbSaveAs";
            this.tbSaveAs.Text = "另存圖表為...";
            this.tbSaveAs.Click += new System.EventHandler(this.tbSaveAs_Click);
            // 
            // tbPrint
            // 
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Text = "列印";
            this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
            // 
            // tbSplit
            // 
            this.tbSplit.DropDown = this.splitDrawDown;
            this.tbSplit.Name = "tbSplit";
            this.tbSplit.Text = "分割視窗";
            // 
            // splitDrawDown
            // 
            this.splitDrawDown.CellSize = 16;
            this.splitDrawDown.SelectedChanged += new EUControl.TableSplitControl.SelectedChangedEventHandler(this.splitDrawDown_SelectedChanged);
            // 
            // tbProperty
            // 
            this.tbProperty.CheckOnClick = true;
            this.tbProperty.Name = "tbProperty";
            this.tbProperty.Text = "屬性";
            this.tbProperty.CheckedChanged += new System.EventHandler(this.tbProperty_CheckedChanged);
            // 
            // tbHelp
            // 
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Text = "說明";
            // 
            // tabStrip1
            // 
            this.tabStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabStrip1.Name = "tabStrip1";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(220, 400);
            this.propertyGrid1.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Name = "splitter1";
            this.splitter1.Visible = false;
            // 
            // windowLatticeContainer
            // 
            this.windowLatticeContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowLatticeContainer.Name = "windowLatticeContainer";
            this.windowLatticeContainer.Size = new System.Drawing.Size(600, 400);
            // 
            // PlotForm
            // 
            this.ClientSize = new System.Drawing.Size(600, 480);
            this.Controls.Add(this.windowLatticeContainer);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.tabStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PlotForm";
            this.Text = "繪圖視窗";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        protected System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbSelect;
        private System.Windows.Forms.ToolStripButton tbZoomIn;
        private System.Windows.Forms.ToolStripButton tbZoomOut;
        private System.Windows.Forms.ToolStripButton tbDataCursor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbUndo;
        private System.Windows.Forms.ToolStripButton tbRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbSave;
        private System.Windows.Forms.ToolStripButton tbSaveAs;
        private System.Windows.Forms.ToolStripButton tbPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton tbSplit;
        private SDAPlotForm.CustomControl.ToolStripCustomSplitDrawDown splitDrawDown;
        private System.Windows.Forms.ToolStripButton tbProperty;
        protected System.Windows.Forms.ToolStripButton tbHelp;
        protected EUControl.TabStrip tabStrip1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Splitter splitter1;
        protected System.Windows.Forms.Panel windowLatticeContainer;
    }
}
