using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg
{
    internal partial class ParameterListForm : FunctionForm
    {
        #region 視窗設計工具產生的程式碼
        /// <summary>
        /// 建立控制項、設定外觀與版面、連接事件處理函式
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbNewParameterFile = new System.Windows.Forms.ToolStripButton();
            this.tbOpenParameterFile = new System.Windows.Forms.ToolStripButton();
            this.tbSaveParameterFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbReadAllParameter = new System.Windows.Forms.ToolStripButton();
            this.tbWriteParameters = new System.Windows.Forms.ToolStripButton();
            this.tbCompareParameter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbPrintAllParameter = new System.Windows.Forms.ToolStripButton();
            this.tbPreviewPrintAllParameter = new System.Windows.Forms.ToolStripButton();
            this.tbPrintDifferentParameter = new System.Windows.Forms.ToolStripButton();
            this.tbPreviewPrintDifferentParameter = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel7 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.ckSmallHelper = new System.Windows.Forms.CheckBox();
            this.excelTable1 = new SDAControl.ExcelTable();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReadAllParameter = new System.Windows.Forms.Button();
            this.btnWriteSingleParameter = new System.Windows.Forms.Button();
            this.btnWriteParameters = new System.Windows.Forms.Button();
            this.btnRefreshInitialValue = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tbOpenFileMessage = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbCompareMessage = new System.Windows.Forms.TextBox();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1: 0 唯讀, 1 Servo OFF 才能寫入, 2 重新送電後生效, 3 開檔訊息頁, 4 比較訊息頁 (空白的替代圖示)
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNewParameterFile,
            this.tbOpenParameterFile,
            this.tbSaveParameterFile,
            this.toolStripSeparator1,
            this.tbReadAllParameter,
            this.tbWriteParameters,
            this.tbCompareParameter,
            this.toolStripSeparator2,
            this.tbPrintAllParameter,
            this.tbPreviewPrintAllParameter,
            this.tbPrintDifferentParameter,
            this.tbPreviewPrintDifferentParameter});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Click += new System.EventHandler(this.Control_Click);
            // 
            // tbNewParameterFile
            // 
            this.tbNewParameterFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNewParameterFile.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbNewParameterFile.Name = "tbNewParameterFile";
            this.tbNewParameterFile.Text = "新增參數檔";
            this.tbNewParameterFile.Click += new System.EventHandler(this.tbNewParameterFile_Click);
            // 
            // tbOpenParameterFile
            // 
            this.tbOpenParameterFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpenParameterFile.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbOpenParameterFile.Name = "tbOpenParameterFile";
            this.tbOpenParameterFile.Text = "開啟參數檔";
            this.tbOpenParameterFile.Click += new System.EventHandler(this.tbOpenParameterFile_Click);
            // 
            // tbSaveParameterFile
            // 
            this.tbSaveParameterFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSaveParameterFile.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbSaveParameterFile.Enabled = false;
            this.tbSaveParameterFile.Name = "tbSaveParameterFile";
            this.tbSaveParameterFile.Text = "儲存參數檔";
            this.tbSaveParameterFile.Click += new System.EventHandler(this.tbSaveParameterFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tbReadAllParameter
            // 
            this.tbReadAllParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbReadAllParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbReadAllParameter.Enabled = false;
            this.tbReadAllParameter.Name = "tbReadAllParameter";
            this.tbReadAllParameter.Text = "讀取全部參數";
            this.tbReadAllParameter.Click += new System.EventHandler(this.btnReadAllParameter_Click);
            // 
            // tbWriteParameters
            // 
            this.tbWriteParameters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbWriteParameters.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbWriteParameters.Enabled = false;
            this.tbWriteParameters.Name = "tbWriteParameters";
            this.tbWriteParameters.Text = "寫入參數";
            this.tbWriteParameters.Click += new System.EventHandler(this.btnWriteParameters_Click);
            // 
            // tbCompareParameter
            // 
            this.tbCompareParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCompareParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbCompareParameter.Enabled = false;
            this.tbCompareParameter.Name = "tbCompareParameter";
            this.tbCompareParameter.Text = "比較參數";
            this.tbCompareParameter.Click += new System.EventHandler(this.tbCompareParameter_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // tbPrintAllParameter
            // 
            this.tbPrintAllParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPrintAllParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbPrintAllParameter.Enabled = false;
            this.tbPrintAllParameter.Name = "tbPrintAllParameter";
            this.tbPrintAllParameter.Text = "列印全部參數";
            this.tbPrintAllParameter.Click += new System.EventHandler(this.tbPrintAllParameter_Click);
            // 
            // tbPreviewPrintAllParameter
            // 
            this.tbPreviewPrintAllParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPreviewPrintAllParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbPreviewPrintAllParameter.Enabled = false;
            this.tbPreviewPrintAllParameter.Name = "tbPreviewPrintAllParameter";
            this.tbPreviewPrintAllParameter.Text = "預覽列印全部參數";
            this.tbPreviewPrintAllParameter.Click += new System.EventHandler(this.tbPreviewPrintAllParameter_Click);
            // 
            // tbPrintDifferentParameter
            // 
            this.tbPrintDifferentParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPrintDifferentParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbPrintDifferentParameter.Enabled = false;
            this.tbPrintDifferentParameter.Name = "tbPrintDifferentParameter";
            this.tbPrintDifferentParameter.Text = "列印變更參數";
            this.tbPrintDifferentParameter.Click += new System.EventHandler(this.tbPrintDifferentParameter_Click);
            // 
            // tbPreviewPrintDifferentParameter
            // 
            this.tbPreviewPrintDifferentParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPreviewPrintDifferentParameter.Image = global::GalvoNor.Properties.Resources.Blank;
            this.tbPreviewPrintDifferentParameter.Enabled = false;
            this.tbPreviewPrintDifferentParameter.Name = "tbPreviewPrintDifferentParameter";
            this.tbPreviewPrintDifferentParameter.Text = "預覽列印變更參數";
            this.tbPreviewPrintDifferentParameter.Click += new System.EventHandler(this.tbPreviewPrintDifferentParameter_Click);
            // 
            // statusStrip1: 圖示與顏色的說明, Tag 是語系檔的鍵
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6,
            this.toolStripStatusLabel7});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Click += new System.EventHandler(this.Control_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Image = this.imageList1.Images[0];
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Tag = "ReadOnlyParameter";
            this.toolStripStatusLabel1.Text = "唯讀參數";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Image = this.imageList1.Images[1];
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Tag = "ServoOffParameter";
            this.toolStripStatusLabel2.Text = "Servo OFF 時才能寫入";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Image = this.imageList1.Images[2];
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Tag = "RestartParameter";
            this.toolStripStatusLabel3.Text = "重新送電後生效";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Tag = "ChangedValue";
            this.toolStripStatusLabel4.Text = "紅色: 尚未寫入的設定值";
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.ForeColor = System.Drawing.Color.Gray;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Tag = "NotReadValue";
            this.toolStripStatusLabel5.Text = "灰色: 無法讀取的參數";
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Tag = "EditValueHint";
            this.toolStripStatusLabel6.Text = "按一下設定值即可修改";
            // 
            // toolStripStatusLabel7
            // 
            this.toolStripStatusLabel7.Name = "toolStripStatusLabel7";
            this.toolStripStatusLabel7.Tag = "HexValueHint";
            this.toolStripStatusLabel7.Text = "16進位的設定值為4位數";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 38);
            this.label1.Name = "label1";
            this.label1.Text = "參數群組";
            this.label1.Click += new System.EventHandler(this.Control_Click);
            // 
            // cbGroup
            // 
            this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroup.Location = new System.Drawing.Point(112, 34);
            this.cbGroup.MaxDropDownItems = 17;
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(260, 22);
            this.cbGroup.SelectionChangeCommitted += new System.EventHandler(this.cbGroup_SelectionChangeCommitted);
            this.cbGroup.Click += new System.EventHandler(this.Control_Click);
            // 
            // ckSmallHelper
            // 
            this.ckSmallHelper.AutoSize = true;
            this.ckSmallHelper.Checked = true;
            this.ckSmallHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSmallHelper.Location = new System.Drawing.Point(386, 36);
            this.ckSmallHelper.Name = "ckSmallHelper";
            this.ckSmallHelper.Text = "小幫手";
            this.ckSmallHelper.CheckedChanged += new System.EventHandler(this.ckSmallHelper_CheckedChanged);
            this.ckSmallHelper.Click += new System.EventHandler(this.Control_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 66);
            this.label2.Name = "label2";
            this.label2.Text = "請先新增、開啟參數檔或讀取驅動器的參數, 再按一下設定值修改";
            this.label2.Click += new System.EventHandler(this.Control_Click);
            // 
            // btnReadAllParameter
            // 
            this.btnReadAllParameter.Enabled = false;
            this.btnReadAllParameter.Location = new System.Drawing.Point(522, 30);
            this.btnReadAllParameter.Name = "btnReadAllParameter";
            this.btnReadAllParameter.Size = new System.Drawing.Size(88, 50);
            this.btnReadAllParameter.Text = "讀取全部參數";
            this.btnReadAllParameter.Click += new System.EventHandler(this.btnReadAllParameter_Click);
            // 
            // btnWriteSingleParameter
            // 
            this.btnWriteSingleParameter.Enabled = false;
            this.btnWriteSingleParameter.Location = new System.Drawing.Point(612, 30);
            this.btnWriteSingleParameter.Name = "btnWriteSingleParameter";
            this.btnWriteSingleParameter.Size = new System.Drawing.Size(88, 50);
            this.btnWriteSingleParameter.Text = "寫入單一參數";
            this.btnWriteSingleParameter.Click += new System.EventHandler(this.btnWriteSingleParameter_Click);
            // 
            // btnWriteParameters
            // 
            this.btnWriteParameters.Enabled = false;
            this.btnWriteParameters.Location = new System.Drawing.Point(702, 30);
            this.btnWriteParameters.Name = "btnWriteParameters";
            this.btnWriteParameters.Size = new System.Drawing.Size(88, 50);
            this.btnWriteParameters.Text = "寫入參數";
            this.btnWriteParameters.Click += new System.EventHandler(this.btnWriteParameters_Click);
            // 
            // btnRefreshInitialValue
            // 
            this.btnRefreshInitialValue.Enabled = false;
            this.btnRefreshInitialValue.Location = new System.Drawing.Point(792, 30);
            this.btnRefreshInitialValue.Name = "btnRefreshInitialValue";
            this.btnRefreshInitialValue.Size = new System.Drawing.Size(88, 50);
            this.btnRefreshInitialValue.Text = "回復出廠值";
            this.btnRefreshInitialValue.Click += new System.EventHandler(this.btnRefreshInitialValue_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(882, 30);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 50);
            this.btnClose.Text = "關閉";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // excelTable1
            // 
            this.excelTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.excelTable1.ImageList = this.imageList1;
            this.excelTable1.Name = "excelTable1";
            this.excelTable1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.excelTable1_MouseDown);
            this.excelTable1.ScrollBarScroll += new System.Windows.Forms.ScrollEventHandler(this.excelTable1_ScrollBarScroll);
            // 
            // panel1: 參數表格的容器
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.excelTable1);
            this.panel1.Location = new System.Drawing.Point(0, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(962, 510);
            // 
            // tabControl1: 訊息視窗, 建構子把它移到 popManager
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.ItemSize = new System.Drawing.Size(120, 22);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(375, 250);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tbOpenFileMessage);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "開檔訊息";
            // 
            // tbOpenFileMessage
            // 
            this.tbOpenFileMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOpenFileMessage.Font = new System.Drawing.Font("Courier New", 9F);
            this.tbOpenFileMessage.Multiline = true;
            this.tbOpenFileMessage.Name = "tbOpenFileMessage";
            this.tbOpenFileMessage.ReadOnly = true;
            this.tbOpenFileMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbOpenFileMessage.WordWrap = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbCompareMessage);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "比較訊息";
            // 
            // tbCompareMessage
            // 
            this.tbCompareMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCompareMessage.Font = new System.Drawing.Font("Courier New", 9F);
            this.tbCompareMessage.Multiline = true;
            this.tbCompareMessage.Name = "tbCompareMessage";
            this.tbCompareMessage.ReadOnly = true;
            this.tbCompareMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbCompareMessage.WordWrap = false;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(800, 600);
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ParameterListForm
            // 
            this.ClientSize = new System.Drawing.Size(990, 620);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRefreshInitialValue);
            this.Controls.Add(this.btnWriteParameters);
            this.Controls.Add(this.btnWriteSingleParameter);
            this.Controls.Add(this.btnReadAllParameter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ckSmallHelper);
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ParameterListForm";
            this.Text = "參數列表";
            this.Click += new System.EventHandler(this.Control_Click);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
