/*
 * Exercises ParameterListForm by calling its private event handlers and reading its private fields
 * through reflection, instead of clicking on screen. Handlers that open modal windows are run
 * inside Answering, whose Windows Forms timer ticks inside the modal loop and passes each modal
 * form to an answer function; FileDialogAnswer, ChoiceAnswer and Print's lambda decide how each
 * window is filled and closed. The constructor resets the static language and Settings.Default
 * values first, because they are shared across tests. Online tests open the USB link on station 1,
 * preset values with Communication.PCtoDSP, wait until the form's timer1 stops, and check the
 * result with DSPtoPC.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalvoNor;
using GalvoNor.FunctionDlg;
using GalvoNor.Properties;
using Xunit;

namespace GalvoNor.Tests
{
    /// <summary>
    /// 參數列表: 以畫面自己的事件處理函式操作; 檔案對話框、訊息框與選擇對話框
    /// 在它們的模態迴圈中由計時器回答, 連線的測試使用驅動器替代程式 (USB 站號 1)
    /// </summary>
    public class ParameterListFormTests
    {
        /// <summary>
        /// Per-test temporary folder, used as the default folder for both the open and the save
        /// file dialog.
        /// </summary>
        private readonly string dir;

        public ParameterListFormTests()
        {
            // The language file path is set before LoadMessageString, so the loaded messages are
            // the zh-TW ones that the Chinese assertions below compare against.
            GlobalVariable.CurrentLanguage = "zh-TW";
            GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath("zh-TW");
            GlobalVariable.LoadMessageString();
            // 其他測試可能改過設定: 先設好畫面用到的設定
            Settings.Default.CurrentFont = "Regular";
            // Online stays false so the form does not talk to the driver; only the two online
            // tests switch it on and set it back in their finally blocks.
            Settings.Default.CommunicationDevice = 1;
            Settings.Default.Station = 1;
            Settings.Default.Online = false;
            // The "N" format gives 32 hex digits without hyphens. xUnit builds a new instance for
            // each test, so each test gets its own folder.
            dir = Path.Combine(Path.GetTempPath(), "ParameterListFormTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Both dialogs start in the test folder, so a relative or bare file name would also
            // resolve there.
            Settings.Default.OpenParameterFileDirectory = Settings.Default.SaveParameterFileDirectory = dir;
        }

        // 測試的資料夾留著不刪: Mono 的檔案對話框會記住上次的資料夾, 資料夾不在時對話框會停住

        #region 輔助函式
        private static FieldInfo FieldInfo(string name)
        {
            // Returns null when no private instance field has this name, and the callers then fail
            // with a NullReferenceException.
            return typeof(ParameterListForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private static T Field<T>(ParameterListForm form, string name)
        {
            // The cast throws InvalidCastException if the field's runtime type is not T.
            return (T)FieldInfo(name).GetValue(form);
        }

        private static object Call(ParameterListForm form, string name, params object[] args)
        {
            // Any exception thrown by the handler reaches the test wrapped in a
            // TargetInvocationException.
            return typeof(ParameterListForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static void Click(ParameterListForm form, string name)
        {
            // Handlers are called with a null sender, so this works only for handlers that ignore
            // their sender.
            Call(form, name, null, EventArgs.Empty);
        }

        private static string Value(ParameterListForm form, int group, int number)
        {
            // settingValues is indexed by group and then by row within the group. For example,
            // Value(form, 0, 4) is PA-05, because row 4 of group PA is listed as "PA-05".
            return Field<string[][]>(form, "settingValues")[group][number];
        }

        /// <summary>
        /// 開啟參數列表並按「新增參數檔」(全部為初始值)
        /// </summary>
        private static ParameterListForm OpenNewParameterList()
        {
            // Show runs the form's Load before the click, so the handler works on a fully set-up
            // form.
            ParameterListForm form = new ParameterListForm();
            form.Show();
            Click(form, "tbNewParameterFile_Click");
            return form;
        }

        /// <summary>
        /// 執行 action; 期間出現的模態視窗交給 answer 回答 (回傳 false 時關閉它並傳回 No)
        /// </summary>
        internal static void Answering(Func<Form, bool> answer, Action action)
        {
            // A Windows Forms timer is used because its Tick is dispatched by whichever message
            // loop is running, including the nested loop of ShowDialog inside action. Tick
            // therefore still fires while action is blocked.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    // ToArray takes a snapshot first, because closing a form changes
                    // Application.OpenForms during the loop. The Visible and Modal filter skips
                    // the form under test, since it was opened with Show.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
                    {
                        if (!answer(f))
                        {
                            // Setting DialogResult and then closing ends the modal loop, so the
                            // handler's ShowDialog or message box call returns No.
                            f.DialogResult = DialogResult.No;
                            f.Close();
                        }
                    }
                };
                // The timer has to start before action, because action does not return until every
                // modal window it opens is closed. If action throws, Stop is skipped, but the
                // using block still disposes the timer.
                timer.Start();
                action();
                timer.Stop();
            }
        }

        /// <summary>
        /// 在檔案對話框填入路徑並按下儲存或開啟
        /// </summary>
        private static Func<Form, bool> FileDialogAnswer(string path)
        {
            return f =>
            {
                // The file-name box is taken to be the topmost control whose exact type is
                // ComboBox. The exact-type check leaves out ComboBox subclasses.
                ComboBox fileName = Controls(f).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).FirstOrDefault();
                // The button is matched by its English caption. If either control is missing, the
                // window is not a file dialog and is closed with No.
                Button button = Controls(f).OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                if (fileName == null || button == null)
                {
                    return false;
                }
                fileName.Text = path;
                // PerformClick accepts the typed path the same way a user's click would.
                button.PerformClick();
                return true;
            };
        }

        /// <summary>
        /// 在選擇對話框勾選指定的選項並按確定
        /// </summary>
        private static Func<Form, bool> ChoiceAnswer(string radioButtonName)
        {
            return f =>
            {
                // Options are matched by control Name, so the answer does not depend on the
                // display language.
                RadioButton rb = Controls(f).OfType<RadioButton>().FirstOrDefault(r => r.Name == radioButtonName);
                if (rb == null)
                {
                    return false;
                }
                rb.Checked = true;
                // Setting DialogResult on a modal form closes it, so the handler sees OK with the
                // chosen option checked. Any window without that radio button is closed with No
                // instead.
                f.DialogResult = DialogResult.OK;
                return true;
            };
        }

        /// <summary>
        /// Walks all descendants depth first, yielding each parent before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                {
                    yield return child;
                }
            }
        }

        private static void Save(ParameterListForm form, string path, int typeIndex)
        {
            // The type index is stored before the dialog opens. The tests pair index 1 with .par
            // files and index 3 with .txt files.
            Settings.Default.SaveParameterFileTypeIndex = typeIndex;
            Answering(FileDialogAnswer(path), () => Click(form, "tbSaveParameterFile_Click"));
        }

        private static void Open(ParameterListForm form, string path, int typeIndex)
        {
            Settings.Default.OpenParameterFileTypeIndex = typeIndex;
            Answering(FileDialogAnswer(path), () => Click(form, "tbOpenParameterFile_Click"));
        }

        /// <summary>
        /// 在表格中按一下第 row 列的設定值, 輸入 text, 傳回驗證的結果 (錯誤時的訊息框按確定)
        /// </summary>
        private static bool Edit(ParameterListForm form, int row, string text)
        {
            SDAControl.ExcelTable table = Field<SDAControl.ExcelTable>(form, "excelTable1");
            // Aims at the vertical middle of the given data row. For example, with a header height
            // of 30 and a row height of 20, row 4 gives 30 + 80 + 10 = 120. The x coordinate is
            // fixed at 480.
            int y = table.HeaderStyles.Height + row * table.RowStyles.Height + table.RowStyles.Height / 2;
            Call(form, "excelTable1_MouseDown", table, new MouseEventArgs(MouseButtons.Left, 1, 480, y, 0));
            // The text is written directly into the edit box field, and then validation is run on
            // it.
            Field<TextBox>(form, "settingValueTextBox").Text = text;
            bool result = false;
            // The call runs inside the lambda so that any message box raised by a refused value is
            // answered while validation is running.
            Answering(f => false, () => result = (bool)Call(form, "ValidataSettingValue"));
            return result;
        }

        /// <summary>
        /// 處理訊息直到背景通訊結束
        /// </summary>
        private static void WaitCommunication(ParameterListForm form)
        {
            // timer1 stays enabled while background communication runs. DoEvents lets its Tick
            // handlers and other queued messages run between 10 ms sleeps.
            Timer timer1 = Field<Timer>(form, "timer1");
            DateTime limit = DateTime.Now.AddSeconds(30);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            while (timer1.Enabled && DateTime.Now < limit);
            // After 30 seconds the loop gives up, and this assertion fails the test instead of
            // letting it hang.
            Assert.False(timer1.Enabled);
        }

        private static string Read(int group, int command)
        {
            string errMsg;
            // Four bytes hold the four ASCII hex digits of one value, such as "0064".
            byte[] buffer = new byte[4];
            // errMsg is passed as the assertion message, so a failed transfer shows the
            // communication error.
            Assert.True(Communication.DSPtoPC(group, command, buffer, 0, 4, out errMsg), errMsg);
            return Encoding.ASCII.GetString(buffer);
        }

        /// <summary>
        /// 按下列印或預覽列印: 列印對話框按確定, 預覽視窗顯示約 2 秒 (20 次計時) 後關閉
        /// </summary>
        private static void Print(ParameterListForm form, string handler)
        {
            // ticks counts the calls for the preview window. Calls 1 to 19 return true and leave
            // it open; call 20 returns false and closes it with No.
            int ticks = 0;
            Answering(f =>
            {
                if (f is PrintPreviewDialog)
                {
                    return ++ticks < 20;
                }
                // Any other modal window, such as the print dialog, is accepted with OK.
                f.DialogResult = DialogResult.OK;
                return true;
            }, () => Click(form, handler));
        }

        /// <summary>
        /// CUPS-PDF 寫入列印者的家目錄 (passwd 的, 不是 HOME) 下的 PDF 資料夾
        /// </summary>
        private static int PdfCount()
        {
            // /etc/passwd lines are colon-separated, and field 5 is the home directory. First
            // throws if the current user has no entry, so this only works where that file lists
            // the user.
            string home = File.ReadAllLines("/etc/passwd").Select(line => line.Split(':')).First(f => f[0] == Environment.UserName)[5];
            string pdfDir = Path.Combine(home, "PDF");
            // A missing PDF folder counts as zero, so the baseline can be taken before anything
            // has ever been printed.
            return Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").Length : 0;
        }
        #endregion

        [Fact]
        public void OpeningTheFormListsGroupPA()
        {
            using (ParameterListForm form = new ParameterListForm())
            {
                form.Show();
                ComboBox cbGroup = Field<ComboBox>(form, "cbGroup");
                // 13 groups are expected, with group PA selected first and its 45 rows loaded.
                Assert.Equal(13, cbGroup.Items.Count);
                Assert.Equal("PA:基本參數", cbGroup.Text);
                SDAControl.ExcelTable table = Field<SDAControl.ExcelTable>(form, "excelTable1");
                Assert.Equal(45, table.Items.Count);
                Assert.Equal("PA-05", table.Items[4].Text);
                Assert.Equal("內部轉矩限制值1", table.Items[4].SubItems[1].Text);
                // 移除項目時捲軸隨剩下的列數更新
                VScrollBar scrollBar = table.Controls.OfType<VScrollBar>().Single();
                Assert.True(scrollBar.Visible);
                // The rows are removed one by one until a single row is left, and that row must
                // fit without the scrollbar.
                while (table.Items.Count > 1)
                {
                    table.Items.RemoveAt(0);
                }
                Assert.False(scrollBar.Visible);
            }
        }

        [Theory]
        [InlineData("a.par", 1)]
        [InlineData("a.txt", 3)]
        public void SaveThenOpenRoundTripsTheValues(string fileName, int typeIndex)
        {
            string path = Path.Combine(dir, fileName);
            using (ParameterListForm form = OpenNewParameterList())
            {
                // Rows 4, 1 and 9 are PA-05, PA-02 and PA-10. Each Edit must pass validation
                // before the save.
                Assert.True(Edit(form, 4, "55"));
                Assert.True(Edit(form, 1, "0003"));
                Assert.True(Edit(form, 9, "-123"));
                Save(form, path, typeIndex);
                Assert.True(File.Exists(path));

                // New File resets every value to its initial value. Any prompt it shows is closed
                // with No, and PA-05 then reads 100 again.
                Answering(f => false, () => Click(form, "tbNewParameterFile_Click"));
                Assert.Equal("100", Value(form, 0, 4));

                Open(form, path, typeIndex);
                Assert.Equal("55", Value(form, 0, 4));
                Assert.Equal("0003", Value(form, 0, 1));
                Assert.Equal("-123", Value(form, 0, 9));
                // Row 13 was never edited, so this checks that the file also restores an unchanged
                // value (10000).
                Assert.Equal("10000", Value(form, 0, 13));
                // The title ends with a hyphen and the file name without its extension, for
                // example "-a".
                Assert.EndsWith("-" + Path.GetFileNameWithoutExtension(fileName), form.Text);
            }
        }

        [Fact]
        public void OpeningAFileWithoutTheMakersHeaderFails()
        {
            string path = Path.Combine(dir, "other.par");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // BinaryWriter writes the string with a length prefix. This file has a valid
                // layout but a different header, so only the header check can reject it.
                w.Write("Other Driver 1.0.0");
            }
            using (ParameterListForm form = new ParameterListForm())
            {
                form.Show();
                Open(form, path, 1);
                Assert.Contains("這不是原廠驅動器的參數檔!", Field<TextBox>(form, "tbOpenFileMessage").Text);
                // An empty PA-05 shows that nothing was loaded, and hasParameterFile stays false.
                Assert.Equal("", Value(form, 0, 4));
                Assert.False(Field<bool>(form, "hasParameterFile"));
            }
        }

        [Fact]
        public void AnOutOfRangeValueInATextFileBecomesTheDefault()
        {
            string path = Path.Combine(dir, "range.txt");
            using (ParameterListForm form = OpenNewParameterList())
            {
                Assert.True(Edit(form, 4, "55"));
                Save(form, path, 3);
                // Group 1 captures "PA-05", the spacing, "TL1" and more spacing, and the saved 55
                // is replaced by 150. The braces in ${1} are needed because "$1150" would be read
                // as a reference to group 1150.
                File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), @"(PA-05\s+TL1\s+)55", "${1}150"));

                Open(form, path, 3);
                // On opening, the out-of-range 150 is replaced by PA-05's default of 100, and the
                // message shows "150 ==> 100".
                Assert.Equal("100", Value(form, 0, 4));
                Assert.Contains("PA-05: 設定值超出範圍，將自動設成出廠預設值! (150 ==> 100)", Field<TextBox>(form, "tbOpenFileMessage").Text);
            }
        }

        [Theory]
        [InlineData(4, "150")]
        [InlineData(1, "0005")]
        public void AValueOutOfItsRangeIsRefused(int row, string text)
        {
            using (ParameterListForm form = OpenNewParameterList())
            {
                // After a refused edit, both the backing array and the table's sub-item 5 (the
                // displayed setting value) must still hold the old value.
                string before = Value(form, 0, row);
                Assert.False(Edit(form, row, text));
                Assert.Equal(before, Value(form, 0, row));
                Assert.Equal(before, Field<SDAControl.ExcelTable>(form, "excelTable1").Items[row].SubItems[5].Text);
            }
        }

        [Fact]
        public void CompareWithTheDefaultsReportsAChangedValue()
        {
            using (ParameterListForm form = OpenNewParameterList())
            {
                Assert.True(Edit(form, 4, "55"));
                // The rbInitialValue option compares the current values with the initial values.
                // Only PA-05 was changed, so exactly one difference is reported.
                Answering(ChoiceAnswer("rbInitialValue"), () => Click(form, "tbCompareParameter_Click"));
                string message = Field<TextBox>(form, "tbCompareMessage").Text;
                // Both values are right-aligned to 10 characters, for example "PA-05:" + "
                // 55" + " <==> " + "       100".
                Assert.Contains("PA-05:" + "55".PadLeft(10) + " <==> " + "100".PadLeft(10), message);
                Assert.Contains("不同的參數個數: 1", message);
            }
        }

        [Fact]
        public void ReadAllThenWriteChangedThroughTheStandIn()
        {
            using (MainForm mainForm = new MainForm())
            {
                // The station is set before Open. Online is switched on only after the link is
                // open, and the finally block reverses both.
                GlobalVariable.USB.Station = 1;
                GlobalVariable.USB.Open();
                Settings.Default.Online = true;
                try
                {
                    string errMsg;
                    // Group 3, commands 4 and 9, receive "0064" and "FF85". The assertions after
                    // Read All expect these to show as PA-05 = 100 and PA-10 = -123, so driver
                    // group 3 backs group PA here.
                    Assert.True(Communication.PCtoDSP(3, 4, Encoding.ASCII.GetBytes("0064"), 0, 4, out errMsg), errMsg);
                    Assert.True(Communication.PCtoDSP(3, 9, Encoding.ASCII.GetBytes("FF85"), 0, 4, out errMsg), errMsg);
                    using (ParameterListForm form = new ParameterListForm())
                    {
                        form.Show();
                        Click(form, "btnReadAllParameter_Click");
                        WaitCommunication(form);
                        Assert.Equal("100", Value(form, 0, 4));
                        Assert.Equal("-123", Value(form, 0, 9));

                        // Only PA-05 is changed to 77, and the rbChangedParameter option writes
                        // just the changed parameters.
                        Assert.True(Edit(form, 4, "77"));
                        Answering(ChoiceAnswer("rbChangedParameter"), () => Click(form, "btnWriteParameters_Click"));
                        WaitCommunication(form);
                        // "004D" is the four hex digits of 77. After a successful write, the
                        // changed flag for PA-05 is cleared.
                        Assert.Equal("004D", Read(3, 4));
                        Assert.False(Field<BitArray[]>(form, "parameterChangedFlags")[0][4]);
                    }
                }
                finally
                {
                    Settings.Default.Online = false;
                    GlobalVariable.USB.Close();
                }
            }
        }

        [Fact]
        public void EnglishToolbarShowsImagesWithEnglishTooltips()
        {
            using (ParameterListForm form = new ParameterListForm())
            {
                form.Show();
                GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath("en-US");
                // The language file path is switched before LanguageChanged is called, because the
                // form is given that path. The next test's constructor sets zh-TW again.
                form.LanguageChanged(GlobalVariable.LanguageFilePath);
                ToolStrip toolStrip = Field<ToolStrip>(form, "toolStrip1");
                // In English every toolbar button shows only its image, and the text is moved into
                // the tooltip.
                Assert.All(toolStrip.Items.OfType<ToolStripButton>(), item => Assert.Equal(ToolStripItemDisplayStyle.Image, item.DisplayStyle));
                Assert.Equal("New File", toolStrip.Items["tbNewParameterFile"].ToolTipText);
                Assert.Equal("Preview Changed", toolStrip.Items["tbPreviewPrintDifferentParameter"].ToolTipText);
                // The label must end at or before the group combo box, so longer English text does
                // not overlap it.
                Assert.True(Field<Label>(form, "label1").Right <= Field<ComboBox>(form, "cbGroup").Left);
            }
        }

        [Fact]
        public void PreviewAndPrintOneAfterTheOther()
        {
            // A baseline is taken because the PDF folder may already hold files from earlier runs.
            int before = PdfCount();
            using (ParameterListForm form = OpenNewParameterList())
            {
                Assert.True(Edit(form, 4, "55"));
                Print(form, "tbPreviewPrintAllParameter_Click");
                Print(form, "tbPrintAllParameter_Click");
                Print(form, "tbPreviewPrintDifferentParameter_Click");
                Print(form, "tbPrintDifferentParameter_Click");
            }
            // 兩次列印各一個 PDF, 預覽不產生 PDF (之後的工作也該在 3 秒內出現)
            for (int i = 0; i < 300 && PdfCount() < before + 2; i++)
            {
                // The loop polls every 100 ms for up to 300 rounds (about 30 seconds) until both
                // print jobs have produced files.
                System.Threading.Thread.Sleep(100);
            }
            System.Threading.Thread.Sleep(3000);
            // Exactly two new files are expected. A third would mean that a preview also printed.
            Assert.Equal(before + 2, PdfCount());
        }

        [Fact]
        public void AServoOnRefusedWriteLeavesTheShownGroupAlone()
        {
            using (MainForm mainForm = new MainForm())
            {
                GlobalVariable.USB.Station = 1;
                GlobalVariable.USB.Open();
                Settings.Default.Online = true;
                string errMsg;
                try
                {
                    // Group 7, command 0x33, is set to "0001" before the form reads the driver,
                    // and the finally block writes "0000" back so later tests start from that
                    // value.
                    Assert.True(Communication.PCtoDSP(7, 0x33, Encoding.ASCII.GetBytes("0001"), 0, 4, out errMsg), errMsg);
                    using (ParameterListForm form = new ParameterListForm())
                    {
                        form.Show();
                        Click(form, "btnReadAllParameter_Click");
                        WaitCommunication(form);
                        // PA-02 伺服啟動時不能寫入; 改了它之後切到 PB 群組再寫入變更的參數
                        Assert.True(Edit(form, 1, "0003"));
                        ComboBox cbGroup = Field<ComboBox>(form, "cbGroup");
                        // Setting SelectedIndex from code does not raise SelectionChangeCommitted,
                        // so the handler is called explicitly to make the table show group PB.
                        cbGroup.SelectedIndex = 1;
                        Call(form, "cbGroup_SelectionChangeCommitted", cbGroup, EventArgs.Empty);
                        SDAControl.ExcelTable table = Field<SDAControl.ExcelTable>(form, "excelTable1");
                        // The displayed PB-02 value is kept so it can be checked after the write.
                        string pb02 = table.Items[1].SubItems[5].Text;
                        Answering(ChoiceAnswer("rbChangedParameter"), () =>
                        {
                            // The wait runs inside Answering, so message boxes raised during the
                            // background write are closed with No while communication goes on.
                            Click(form, "btnWriteParameters_Click");
                            WaitCommunication(form);
                        });
                        Assert.Equal("PB-02", table.Items[1].Text);
                        Assert.Equal(pb02, table.Items[1].SubItems[5].Text);
                        // The refused PA-02 edit is replaced by the value read from the driver,
                        // which must not be the edited "0003". The table meanwhile still shows
                        // group PB, with PB-02 unchanged.
                        Assert.Equal(Read(3, 1), Value(form, 0, 1));
                        Assert.NotEqual("0003", Read(3, 1));
                    }
                }
                finally
                {
                    Communication.PCtoDSP(7, 0x33, Encoding.ASCII.GetBytes("0000"), 0, 4, out errMsg);
                    Settings.Default.Online = false;
                    GlobalVariable.USB.Close();
                }
            }
        }
    }
}
