/*
 * Shows a modal choice between two radio options that cannot both be checked, with the
 * initial-value option checked by default. The caller reads the choice through
 * IsCompareInitialValue after the dialog closes. The layout is built in code around the base
 * dialog's OK and Cancel buttons. On load, each option's caption is replaced with text from the
 * language file, and the built-in text is kept when no entry is found.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GalvoNor.Dialog
{
    /// <summary>
    /// 比較參數的對話框: 選擇和初始值 (出廠預設值) 比較, 或和驅動器目前的參數比較。
    /// </summary>
    internal class CompareParameterDlg : EUControl.BaseDialog
    {
        private RadioButton rbInitialValue;
        private RadioButton rbDriverValue;

        public CompareParameterDlg()
            : base("CompareParameterDlg", GlobalVariable.CurrentLanguage, GlobalVariable.LanguageFilePath)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 是否和初始值比較 (否則和驅動器的參數比較)
        /// </summary>
        public bool IsCompareInitialValue
        {
            // Only the first option is tested: both buttons share one container, so false means
            // the driver option is selected.
            get { return rbInitialValue.Checked; }
        }

        private void InitializeComponent()
        {
            this.rbInitialValue = new RadioButton();
            this.rbDriverValue = new RadioButton();
            this.SuspendLayout();
            // 
            // rbInitialValue
            // 
            this.rbInitialValue.Checked = true;
            this.rbInitialValue.Location = new Point(20, 16);
            this.rbInitialValue.Name = "rbInitialValue";
            this.rbInitialValue.Size = new Size(260, 24);
            this.rbInitialValue.Text = "和初始值比較";
            // 
            // rbDriverValue
            // 
            this.rbDriverValue.Location = new Point(20, 46);
            this.rbDriverValue.Name = "rbDriverValue";
            this.rbDriverValue.Size = new Size(260, 24);
            this.rbDriverValue.Text = "和驅動器的參數比較";
            // 
            // 按鈕
            // 
            this.btnOk.Location = new Point(136, 84);
            this.btnCancel.Location = new Point(210, 84);
            // 
            // CompareParameterDlg
            // 
            this.ClientSize = new Size(290, 120);
            this.Controls.Add(this.rbInitialValue);
            this.Controls.Add(this.rbDriverValue);
            this.Text = "比較參數";
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // One 256-character buffer is reused for both lookups, and a caption longer than its
            // capacity is cut off.
            StringBuilder sb = new StringBuilder(256);
            // The current caption is passed as the default, so a missing section or key leaves the
            // built-in text unchanged.
            GlobalVariable.GetPrivateProfileString("CompareParameterDlg", "rbInitialValue", rbInitialValue.Text, sb, sb.Capacity, GlobalVariable.LanguageFilePath);
            rbInitialValue.Text = sb.ToString();
            GlobalVariable.GetPrivateProfileString("CompareParameterDlg", "rbDriverValue", rbDriverValue.Text, sb, sb.Capacity, GlobalVariable.LanguageFilePath);
            rbDriverValue.Text = sb.ToString();
        }
    }
}
