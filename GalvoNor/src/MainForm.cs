/*
 * Acts as the MDI main window: it opens or closes the drive link, opens function windows, and
 * switches the interface language. The connection state is stored in Settings.Default.Online and
 * passed to every open IFunctionForm child through OnlineModeChanged. The continuous-communication
 * flag reaches the children the same way, through its property setter. A newly opened child gets
 * both states at once, so it matches the windows already open. A language switch reloads the
 * GlobalVariable message strings first, then this window's texts, then each child's, all from the
 * same language file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalvoNor.FunctionDlg;
using GalvoNor.Properties;

namespace GalvoNor
{
    /// <summary>
    /// 主視窗: 連線/離線、開啟功能視窗、切換語系
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// 啟動連續通訊的委派
        /// </summary>
        public delegate void StartCommunicationDelegate();

        /// <summary>
        /// Backing field for ContinuingCommunicationFlag. Assign it only through the property, or
        /// the open children are not told about the change.
        /// </summary>
        private bool continuingCommunicationFlag;
        /// <summary>
        /// Start-up status texts. LanguageChanged replaces them from the language file, and each
        /// current value is the default when the file lacks the key.
        /// </summary>
        private string strOnline = "已連線";
        private string strOffline = "離線";

        public MainForm()
        {
            InitializeComponent();
            GlobalVariable.MainForm = this;
            GlobalVariable.LoadMessageString();
            // Reads this window's texts from the current language file. The designer texts are
            // kept for any key the file lacks.
            LanguageChanged(GlobalVariable.LanguageFilePath);
            // The app always starts offline: the saved Online setting is overwritten with false,
            // Online is enabled and Offline is disabled.
            SetOnlineMode(false);
        }

        /// <summary>
        /// 連續通訊旗標: 設定時通知每個開啟中的功能視窗
        /// </summary>
        public bool ContinuingCommunicationFlag
        {
            get { return continuingCommunicationFlag; }
            set
            {
                // The field is stored before the children are notified, so a child that reads
                // ContinuingCommunicationFlag in its callback sees the new value.
                continuingCommunicationFlag = value;
                // Only MDI children that implement IFunctionForm are notified; any other child
                // window is skipped.
                foreach (IFunctionForm form in MdiChildren.OfType<IFunctionForm>())
                {
                    if (value)
                    {
                        form.ContinuingCommunicationFlagIsSet();
                    }
                    else
                    {
                        form.ContinuingCommunicationFlagIsCleared();
                    }
                }
            }
        }

        /// <summary>
        /// 依 Settings.CommunicationDevice 開啟 RS232 或 USB
        /// </summary>
        private void miOnline_Click(object sender, EventArgs e)
        {
            try
            {
                // Any stored device value other than RS232 opens the USB link.
                if (Settings.Default.CommunicationDevice == (int)Communication.Device.RS232)
                {
                    GlobalVariable.RS232.PortName = Settings.Default.PortName;
                    GlobalVariable.RS232.BaudRate = Settings.Default.BaudRate;
                    GlobalVariable.RS232.Open();
                }
                else
                {
                    GlobalVariable.USB.Station = Settings.Default.Station;
                    GlobalVariable.USB.Open();
                }
            }
            catch (Exception ex)
            {
                // If opening throws, the error is shown and the method returns before
                // SetOnlineMode, so the app stays offline and Online stays enabled for a retry.
                MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            SetOnlineMode(true);
        }

        private void miOffline_Click(object sender, EventArgs e)
        {
            // Both links are checked, so whichever is open gets closed no matter what
            // CommunicationDevice says now.
            if (GlobalVariable.RS232.IsOpen)
            {
                GlobalVariable.RS232.Close();
            }
            if (GlobalVariable.USB.IsOpen)
            {
                GlobalVariable.USB.Close();
            }

            SetOnlineMode(false);
        }

        /// <summary>
        /// 設定連線狀態, 顯示於狀態列並通知功能視窗
        /// </summary>
        private void SetOnlineMode(bool bOnline)
        {
            // Keeping the mode in Settings.Default.Online lets ShowFunctionForm give windows
            // opened later the current mode.
            Settings.Default.Online = bOnline;
            // Online and Offline are never enabled together, so a link that is already open cannot
            // be opened again.
            miOnline.Enabled = !bOnline;
            miOffline.Enabled = bOnline;
            statusOnline.Text = bOnline ? strOnline : strOffline;
            foreach (IFunctionForm form in MdiChildren.OfType<IFunctionForm>())
            {
                form.OnlineModeChanged(bOnline);
            }
        }

        /// <summary>
        /// 顯示功能視窗 (每種只開一個); 新開的視窗得知連線模式與連續通訊旗標
        /// </summary>
        private void ShowFunctionForm<T>() where T : Form, IFunctionForm, new()
        {
            // Looks for an open window of exactly this type. FirstOrDefault gives null when there
            // is none, and a new one is created.
            T form = MdiChildren.OfType<T>().FirstOrDefault();
            if (form == null)
            {
                form = new T { MdiParent = this };
                form.Show();
                // A new window is told the current mode and flag only after Show; windows already
                // open got them as the changes happened.
                form.OnlineModeChanged(Settings.Default.Online);
                if (ContinuingCommunicationFlag)
                {
                    form.ContinuingCommunicationFlagIsSet();
                }
            }
            // For a window that already exists, Show makes it visible again if it was hidden, and
            // Activate brings it to the front.
            form.Show();
            form.Activate();
        }

        private void miParameterList_Click(object sender, EventArgs e)
        {
            ShowFunctionForm<ParameterListForm>();
        }

        private void miAutoGainTuning_Click(object sender, EventArgs e)
        {
            ShowFunctionForm<AutoGainTuningForm>();
        }

        private void miFFT_Click(object sender, EventArgs e)
        {
            ShowFunctionForm<FFTForm>();
        }

        private void miMotorResponse_Click(object sender, EventArgs e)
        {
            ShowFunctionForm<MotorResponseSingleForm>();
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal dialog once ShowDialog returns.
            using (AboutDlg dlg = new AboutDlg())
            {
                dlg.ShowDialog(this);
            }
        }

        private void miLanguage_Click(object sender, EventArgs e)
        {
            // Any sender other than miEnglish selects zh-TW.
            GlobalVariable.CurrentLanguage = sender == miEnglish ? "en-US" : "zh-TW";
            GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath(GlobalVariable.CurrentLanguage);
            // Order matters: the new path is set first, because the message strings, this window
            // and every child all read from it.
            GlobalVariable.LoadMessageString();
            LanguageChanged(GlobalVariable.LanguageFilePath);
            foreach (IFunctionForm form in MdiChildren.OfType<IFunctionForm>())
            {
                form.LanguageChanged(GlobalVariable.LanguageFilePath);
            }
        }

        /// <summary>
        /// 從語系檔讀取主視窗與選單的文字 (鍵名為元件名稱)
        /// </summary>
        private void LanguageChanged(string filePath)
        {
            // One 256-character buffer is reused for every lookup. A text longer than the buffer
            // comes back truncated.
            StringBuilder sb = new StringBuilder(256);
            // Section MainForm, key = component name. The current text is passed as the default,
            // so a missing key leaves the text unchanged.
            GlobalVariable.GetPrivateProfileString("MainForm", "MainForm", Text, sb, sb.Capacity, filePath);
            Text = sb.ToString();
            GlobalVariable.GetPrivateProfileString("MainForm", "StatusOnline", strOnline, sb, sb.Capacity, filePath);
            strOnline = sb.ToString();
            GlobalVariable.GetPrivateProfileString("MainForm", "StatusOffline", strOffline, sb, sb.Capacity, filePath);
            strOffline = sb.ToString();
            // The status bar is refreshed at once, because strOnline and strOffline may have just
            // changed.
            statusOnline.Text = Settings.Default.Online ? strOnline : strOffline;
            // Only top-level menus and their direct drop-down items are translated; deeper
            // submenus are not visited.
            foreach (ToolStripMenuItem menu in menuStrip1.Items)
            {
                GlobalVariable.GetPrivateProfileString("MainForm", menu.Name, menu.Text, sb, sb.Capacity, filePath);
                menu.Text = sb.ToString();
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    GlobalVariable.GetPrivateProfileString("MainForm", item.Name, item.Text, sb, sb.Capacity, filePath);
                    item.Text = sb.ToString();
                }
            }
        }
    }
}
