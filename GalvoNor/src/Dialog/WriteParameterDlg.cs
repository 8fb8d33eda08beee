/*
 * Shows a modal choice between writing only the changed parameters and writing all of them, with
 * the changed-only option checked by default. The caller reads the choice through
 * IsWriteChangedParameter after the dialog closes. The layout is built in code around the base
 * dialog's OK and Cancel buttons, and on load both captions are looked up in the language file.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GalvoNor.Dialog
{
    /// <summary>
    /// 寫入參數的對話框: 選擇只寫入變更過的參數, 或寫入全部參數。
    /// </summary>
    internal class WriteParameterDlg : EUControl.BaseDialog
    {
        private RadioButton rbChangedParameter;
        private RadioButton rbAllParameter;

        public WriteParameterDlg()
            : base("WriteParameterDlg", GlobalVariable.CurrentLanguage, GlobalVariable.LanguageFilePath)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 是否只寫入變更過的參數 (否則寫入全部參數)
        /// </summary>
        public bool IsWriteChangedParameter
        {
            // Both radio buttons sit in the same container, so false means the all-parameters
            // option is selected.
            get { return rbChangedParameter.Checked; }
        }

        private void InitializeComponent()
        {
            this.rbChangedParameter = new RadioButton();
            this.rbAllParameter = new RadioButton();
            this.SuspendLayout();
            // 
            // rbChangedParameter
            // 
            this.rbChangedParameter.Checked = true;
            this.rbChangedParameter.Location = new Point(20, 16);
            this.rbChangedParameter.Name = "rbChangedParameter";
            this.rbChangedParameter.Size = new Size(260, 24);
            this.rbChangedParameter.Text = "寫入變更過的參數";
            // 
            // rbAllParameter
            // 
            this.rbAllParameter.Location = new Point(20, 46);
            this.rbAllParameter.Name = "rbAllParameter";
            this.rbAllParameter.Size = new Size(260, 24);
            this.rbAllParameter.Text = "寫入全部參數";
            // 
            // 按鈕
            // 
            this.btnOk.Location = new Point(136, 84);
            this.btnCancel.Location = new Point(210, 84);
            // 
            // WriteParameterDlg
            // 
            this.ClientSize = new Size(290, 120);
            this.Controls.Add(this.rbChangedParameter);
            this.Controls.Add(this.rbAllParameter);
            this.Text = "寫入參數";
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // One 256-character buffer serves both lookups, and longer captions are cut off at its
            // capacity.
            StringBuilder sb = new StringBuilder(256);
            // The existing caption is the default, so when the key or section is missing the
            // built-in text stays.
            GlobalVariable.GetPrivateProfileString("WriteParameterDlg", "rbChangedParameter", rbChangedParameter.Text, sb, sb.Capacity, GlobalVariable.LanguageFilePath);
            rbChangedParameter.Text = sb.ToString();
            GlobalVariable.GetPrivateProfileString("WriteParameterDlg", "rbAllParameter", rbAllParameter.Text, sb, sb.Capacity, GlobalVariable.LanguageFilePath);
            rbAllParameter.Text = sb.ToString();
        }
    }
}
