namespace GalvoNor
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem miCommunication;
        private System.Windows.Forms.ToolStripMenuItem miFunction;
        private System.Windows.Forms.ToolStripMenuItem miLanguage;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miOnline;
        private System.Windows.Forms.ToolStripMenuItem miOffline;
        private System.Windows.Forms.ToolStripMenuItem miParameterList;
        private System.Windows.Forms.ToolStripMenuItem miAutoGainTuning;
        private System.Windows.Forms.ToolStripMenuItem miFFT;
        private System.Windows.Forms.ToolStripMenuItem miMotorResponse;
        private System.Windows.Forms.ToolStripMenuItem miChinese;
        private System.Windows.Forms.ToolStripMenuItem miEnglish;
        private System.Windows.Forms.ToolStripMenuItem miAbout;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusOnline;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusOnline = new System.Windows.Forms.ToolStripStatusLabel();
            this.miCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.miFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.miLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.miOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.miParameterList = new System.Windows.Forms.ToolStripMenuItem();
            this.miAutoGainTuning = new System.Windows.Forms.ToolStripMenuItem();
            this.miFFT = new System.Windows.Forms.ToolStripMenuItem();
            this.miMotorResponse = new System.Windows.Forms.ToolStripMenuItem();
            this.miChinese = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCommunication,
            this.miFunction,
            this.miLanguage,
            this.miHelp});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // miCommunication
            // 
            this.miCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOnline,
            this.miOffline});
            this.miCommunication.Name = "miCommunication";
            this.miCommunication.Text = "通訊(&C)";
            // 
            // miOnline
            // 
            this.miOnline.Name = "miOnline";
            this.miOnline.Text = "連線(&O)";
            this.miOnline.Click += new System.EventHandler(this.miOnline_Click);
            // 
            // miOffline
            // 
            this.miOffline.Name = "miOffline";
            this.miOffline.Text = "離線(&F)";
            this.miOffline.Click += new System.EventHandler(this.miOffline_Click);
            // 
            // miFunction
            // 
            this.miFunction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miParameterList,
            this.miAutoGainTuning,
            this.miFFT,
            this.miMotorResponse});
            this.miFunction.Name = "miFunction";
            this.miFunction.Text = "功能(&F)";
            // 
            // miParameterList
            // 
            this.miParameterList.Name = "miParameterList";
            this.miParameterList.Text = "參數列表(&P)";
            this.miParameterList.Click += new System.EventHandler(this.miParameterList_Click);
            // 
            // miAutoGainTuning
            // 
            this.miAutoGainTuning.Name = "miAutoGainTuning";
            this.miAutoGainTuning.Text = "自動增益調整(&A)";
            this.miAutoGainTuning.Click += new System.EventHandler(this.miAutoGainTuning_Click);
            // 
            // miFFT
            // 
            this.miFFT.Name = "miFFT";
            this.miFFT.Text = "FFT 分析(&T)";
            this.miFFT.Click += new System.EventHandler(this.miFFT_Click);
            // 
            // miMotorResponse
            // 
            this.miMotorResponse.Name = "miMotorResponse";
            this.miMotorResponse.Text = "馬達響應(&M)";
            this.miMotorResponse.Click += new System.EventHandler(this.miMotorResponse_Click);
            // 
            // miLanguage
            // 
            this.miLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miChinese,
            this.miEnglish});
            this.miLanguage.Name = "miLanguage";
            this.miLanguage.Text = "語言(&L)";
            // 
            // miChinese
            // 
            this.miChinese.Name = "miChinese";
            this.miChinese.Text = "中文";
            this.miChinese.Click += new System.EventHandler(this.miLanguage_Click);
            // 
            // miEnglish
            // 
            this.miEnglish.Name = "miEnglish";
            this.miEnglish.Text = "English";
            this.miEnglish.Click += new System.EventHandler(this.miLanguage_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAbout});
            this.miHelp.Name = "miHelp";
            this.miHelp.Text = "說明(&H)";
            // 
            // miAbout
            // 
            this.miAbout.Name = "miAbout";
            this.miAbout.Text = "關於(&A)...";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusOnline});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusOnline
            // 
            this.statusOnline.Name = "statusOnline";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 740);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "GalvoNor";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
