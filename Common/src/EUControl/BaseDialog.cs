/*
 * Base form for dialogs, with OK and Cancel buttons wired as the accept and cancel buttons, an
 * ErrorProvider, and a fixed border that is centered on its parent. At load time it replaces the
 * title and the two button captions with strings read from an INI language file. The section used
 * is the dialog name, and the current text is the fallback for each key.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using EUClass;

namespace EUControl
{
    /// <summary>
    /// 對話框的基底類別: 確定/取消按鈕、錯誤提示與語系文字
    /// </summary>
    public class BaseDialog : Form
    {
        private string dialogName;
        private string languageFile;
        protected Button btnOk;
        protected Button btnCancel;
        protected ErrorProvider errorProvider1;
        /// <summary>
        /// The ErrorProvider is registered with this container, so Dispose releases it with the
        /// form.
        /// </summary>
        private IContainer components = new Container();

        /// <summary>
        /// 建立對話框
        /// </summary>
        /// <param name="name">語系檔中的區段名稱</param>
        /// <param name="language">目前的語系</param>
        /// <param name="languageFile">語系檔的完整路徑</param>
        public BaseDialog(string name, string language, string languageFile)
        {
            this.dialogName = name;
            this.languageFile = languageFile;
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Because DialogResult is set, a click on either button closes a modal dialog with
            // that result without any handler of its own.
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 24);
            this.btnOk.Text = "確定";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 24);
            this.btnCancel.Text = "取消";
            this.errorProvider1.ContainerControl = this;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 載入時從語系檔讀取標題與按鈕文字
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            StringBuilder sb = new StringBuilder(256);
            // The dialog name is used both as the section and as the key for the title. The
            // current text is passed as the default, so a missing key or file leaves the text
            // unchanged. The 256-character buffer is reused, since each call overwrites its
            // contents; longer strings are cut off.
            Language.GetPrivateProfileString(dialogName, dialogName, Text, sb, sb.Capacity, languageFile);
            Text = sb.ToString();
            Language.GetPrivateProfileString(dialogName, "btnOk", btnOk.Text, sb, sb.Capacity, languageFile);
            btnOk.Text = sb.ToString();
            Language.GetPrivateProfileString(dialogName, "btnCancel", btnCancel.Text, sb, sb.Capacity, languageFile);
            btnCancel.Text = sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
