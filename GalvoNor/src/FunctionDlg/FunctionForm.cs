/*
 * Base window for the function dialogs. When it loads, it moves to the form's top-left corner and
 * takes its title and the text of every named control, at any depth, from the language-file
 * section whose name is formName. F1 opens a topic from the help file, chosen by Help_Path. The
 * online-mode and continuing-communication hooks do nothing here so subclasses can override them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 功能視窗的基底類別: 語系、連線模式與連續通訊旗標的通知
    /// </summary>
    internal class FunctionForm : Form, IFunctionForm
    {
        /// <summary>
        /// 語系檔中的區段名稱
        /// </summary>
        private string formName;

        public FunctionForm(string formName)
        {
            this.formName = formName;
        }

        /// <summary>
        /// 說明檔中的頁面名稱
        /// </summary>
        protected virtual string Help_Path
        {
            get { return ""; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Location = Point.Empty;
            LanguageChanged(GlobalVariable.LanguageFilePath);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            // The help file is resolved against the current working directory; with the default
            // empty Help_Path the topic becomes "help\.htm".
            Help.ShowHelp(this, Path.GetFullPath("SDA_help.chm"), HelpNavigator.Topic, Path.Combine("help", Help_Path + ".htm"));
        }

        /// <summary>
        /// 當語系改變時, 從語系檔讀取視窗標題與各元件的文字 (鍵名為元件名稱)
        /// </summary>
        public virtual void LanguageChanged(string filePath)
        {
            StringBuilder sb = new StringBuilder(256);
            // The current Text is the default, so a missing key leaves the title unchanged; values
            // longer than the 256-character buffer come back truncated.
            GlobalVariable.GetPrivateProfileString(formName, formName, Text, sb, sb.Capacity, filePath);
            Text = sb.ToString();
            LanguageChanged(Controls, sb, filePath);
        }

        private void LanguageChanged(Control.ControlCollection controls, StringBuilder sb, string filePath)
        {
            foreach (Control control in controls)
            {
                // Unnamed controls are skipped; the text changes only when characters were read
                // and they differ from what is shown.
                if (control.Name != "" &&
                    GlobalVariable.GetPrivateProfileString(formName, control.Name, control.Text, sb, sb.Capacity, filePath) &&
                    sb.ToString() != control.Text)
                {
                    control.Text = sb.ToString();
                }
                // Children are visited even when their parent was skipped, so nested controls
                // inside unnamed containers still get translated.
                LanguageChanged(control.Controls, sb, filePath);
            }
        }

        public virtual void OnlineModeChanged(bool bOnline)
        {
        }

        public virtual void ContinuingCommunicationFlagIsSet()
        {
        }

        public virtual void ContinuingCommunicationFlagIsCleared()
        {
        }

        /// <summary>
        /// 通訊失敗時顯示錯誤訊息
        /// </summary>
        protected void ConnectingFailed(string errMsg)
        {
            MessageBox.Show(this, errMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
