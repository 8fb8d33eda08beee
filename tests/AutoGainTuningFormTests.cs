/*
 * Drives the auto gain tuning form against a drive reached over USB station 1. Tests call its
 * private event handlers and read its private controls through reflection, then check both the
 * on-screen text and values read back from drive registers. The constructor loads zh-TW message
 * strings and opens the USB link, and Dispose closes it, so each test opens and closes its own
 * connection. Register values travel as four ASCII hex digits. Tests that change drive settings
 * put them back in finally blocks, and modal message boxes are counted and dismissed through
 * ParameterListFormTests.Answering.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EUControl;
using GalvoNor;
using GalvoNor.FunctionDlg;
using GalvoNor.Properties;
using Xunit;

namespace GalvoNor.Tests
{
    /// <summary>
    /// 自動增益調整畫面: 以畫面自己的事件處理函式操作, 連線到驅動器替代程式 (USB 站號 1)
    /// </summary>
    public class AutoGainTuningFormTests : IDisposable
    {
        public AutoGainTuningFormTests()
        {
            // The language is set before any form is created, because the assertions compare
            // against zh-TW texts such as the servo button captions.
            GlobalVariable.CurrentLanguage = "zh-TW";
            GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath("zh-TW");
            GlobalVariable.LoadMessageString();
            // CommunicationDevice 1 goes with the USB link opened below. The auto-detect test
            // moves it away from 1 to make reads fail, then sets it back.
            Settings.Default.CommunicationDevice = 1;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
        }

        public void Dispose()
        {
            GlobalVariable.USB.Close();
        }

        private static T Field<T>(object form, string name)
        {
            // Looks up a private instance field by name; if the name does not exist, GetField
            // returns null and the call throws, which fails the test.
            return (T)typeof(AutoGainTuningForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(object form, string name, params object[] args)
        {
            typeof(AutoGainTuningForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static void Click(object form, string name)
        {
            // Handlers get a null sender and EventArgs.Empty, so this suits only handlers that do
            // not use their sender.
            Call(form, name, null, EventArgs.Empty);
        }

        private static string Read(int group, int command)
        {
            string errMsg;
            byte[] buffer = new byte[4];
            // Reads four bytes and decodes them as ASCII, for example "0096"; a failed read fails
            // the test with the driver's error message.
            Assert.True(Communication.DSPtoPC(group, command, buffer, 0, 4, out errMsg), errMsg);
            return Encoding.ASCII.GetString(buffer);
        }

        private static void Write(int group, int command, string value)
        {
            string errMsg;
            // Exactly four bytes are sent, so value must be a four-character hex string such as
            // "0002".
            Assert.True(Communication.PCtoDSP(group, command, Encoding.ASCII.GetBytes(value), 0, 4, out errMsg), errMsg);
        }

        /// <summary>
        /// 執行 action, 期間出現的模態視窗 (訊息框) 按否關閉; 傳回關閉的個數
        /// </summary>
        private static int Answering(Action action)
        {
            int count = 0;
            // Each box shown during the action adds one to the count and is answered No by
            // returning false.
            ParameterListFormTests.Answering(f => { count++; return false; }, action);
            return count;
        }

        [Fact]
        public void ServoOnThenOffChangesTheDriveAndTheShownStatus()
        {
            using (AutoGainTuningForm form = new AutoGainTuningForm())
            {
                form.Show();
                Button btnServoOn = Field<Button>(form, "btnServoOn");
                Label labServoStatus = Field<Label>(form, "labServoStatus");

                Click(form, "btnServoOn_Click");
                // ReadDSPState is called directly to refresh the status label, and DoEvents then
                // processes pending window messages before the captions are checked.
                Call(form, "ReadDSPState");
                Application.DoEvents();
                Assert.Equal("0001", Read(7, 0x33));
                Assert.Equal("0001", Read(2, 0x00));
                Assert.Equal("關閉伺服", btnServoOn.Text);
                Assert.Equal("伺服啟動", labServoStatus.Text);

                Click(form, "btnServoOn_Click");
                Call(form, "ReadDSPState");
                Application.DoEvents();
                Assert.Equal("0000", Read(2, 0x00));
                Assert.Equal("啟動伺服", btnServoOn.Text);
                Assert.Equal("伺服關閉", labServoStatus.Text);
                // After the servo is turned off, the button is left disabled.
                Assert.False(btnServoOn.Enabled);
            }
        }

        [Fact]
        public void DownloadWritesTheEnteredValuesToTheirRegisters()
        {
            using (AutoGainTuningForm form = new AutoGainTuningForm())
            {
                Field<NumericalTextBox>(form, "ntbAccTime").Text = "150";
                Field<NumericalTextBox>(form, "ntbDecTime").Text = "250";
                Field<NumericalTextBox>(form, "ntbSCurveTime").Text = "30";
                Field<NumericalTextBox>(form, "ntbJogSpeed").Text = "600";
                Field<ComboBox>(form, "cbRespond").SelectedIndex = 9;

                Click(form, "btnDownload_Click");

                // Entered decimals appear in hex: 150 = 0x96, 250 = 0xFA, 30 = 0x1E and 600 =
                // 0x258. Response combo index 9 is written as 000A, one more than the index.
                Assert.Equal("0096", Read(7, 0x41));
                Assert.Equal("00FA", Read(7, 0x42));
                Assert.Equal("001E", Read(7, 0x43));
                Assert.Equal("0258", Read(7, 0x32));
                Assert.Equal("000A", Read(7, 0x35));
            }
        }

        [Fact]
        public void AnOutOfRangeEntryIsRefused()
        {
            using (AutoGainTuningForm form = new AutoGainTuningForm())
            {
                NumericalTextBox ntbAccTime = Field<NumericalTextBox>(form, "ntbAccTime");
                ErrorProvider errorProvider1 = Field<ErrorProvider>(form, "errorProvider1");
                CancelEventArgs e = new CancelEventArgs();
                ntbAccTime.Text = "20001";
                // Validating is invoked directly. 20001 is one past the 0-20000 range, so the
                // event is cancelled and the error text is message 30 plus the range; 20000 is
                // accepted and the error is cleared.
                Call(form, "Input_Validating", ntbAccTime, e);
                Assert.True(e.Cancel);
                Assert.Equal(GlobalVariable.MessageString[30] + "(0-20000)", errorProvider1.GetError(ntbAccTime));

                e = new CancelEventArgs();
                ntbAccTime.Text = "20000";
                Call(form, "Input_Validating", ntbAccTime, e);
                Assert.False(e.Cancel);
                Assert.Equal("", errorProvider1.GetError(ntbAccTime));
            }
        }

        [Fact]
        public void ChoosingSemiAutoWritesPa02AndOpensItsPanels()
        {
            using (AutoGainTuningForm form = new AutoGainTuningForm())
            {
                form.Show();
                try
                {
                    // Selecting combo index 2 writes 0003 to group 3, command 0x01, which is one
                    // more than the index. The finally block writes 0002 back whether or not the
                    // assertions pass.
                    Field<ComboBox>(form, "comboAutoManualSwitch").SelectedIndex = 2;
                    Assert.Equal("0003", Read(3, 0x01));
                    Assert.Equal("半自動模式", Field<Label>(form, "labTunningMode").Text);
                    Assert.True(Field<Panel>(form, "panelPb06").Enabled);
                    Assert.False(Field<Panel>(form, "panelPbs").Enabled);
                }
                finally
                {
                    Write(3, 0x01, "0002");
                }
            }
        }

        [Fact]
        public void UploadShowsEachGainParameterInItsOwnRow()
        {
            string pb07 = Read(3, 0x33);
            try
            {
                // 0x4D is 77 in decimal, which must show in both the PB07 label and its text box.
                // PB01's expected text is the drive's current value parsed as a hex short.
                Write(3, 0x33, "004D");
                using (AutoGainTuningForm form = new AutoGainTuningForm())
                {
                    Click(form, "btnUpload_Click");
                    Assert.Equal("77", Field<Label>(form, "labPB07").Text);
                    Assert.Equal("77", Field<NumericalTextBox>(form, "ntbPB07").Text);
                    Assert.Equal(short.Parse(Read(3, 0x2D), System.Globalization.NumberStyles.HexNumber).ToString(), Field<Label>(form, "labPB01").Text);
                }
            }
            finally
            {
                Write(3, 0x33, pb07);
            }
        }

        [Fact]
        public void TheModeComboShowsPa02AtOpenAndAfterALanguageChange()
        {
            // The reverse mapping: with 0003 in the register the combo opens at index 2, and
            // reloading the language must keep that selection.
            Write(3, 0x01, "0003");
            try
            {
                using (AutoGainTuningForm form = new AutoGainTuningForm())
                {
                    form.Show();
                    ComboBox comboAutoManualSwitch = Field<ComboBox>(form, "comboAutoManualSwitch");
                    Assert.Equal(2, comboAutoManualSwitch.SelectedIndex);
                    GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath("en-US");
                    form.LanguageChanged(GlobalVariable.LanguageFilePath);
                    Assert.Equal(2, comboAutoManualSwitch.SelectedIndex);
                }
            }
            finally
            {
                Write(3, 0x01, "0002");
            }
        }

        [Fact]
        public void WritingPbValuesWithAnEmptyInputAsksForANumber()
        {
            string pb06 = Read(3, 0x32);
            string pb07 = Read(3, 0x33);
            using (AutoGainTuningForm form = new AutoGainTuningForm())
            {
                form.Show();
                // 輸入盒的初始狀態是空的
                Field<NumericalTextBox>(form, "texPb06Input").Text = "";
                // An empty Pb06 input gives exactly one message box. With one empty box among the
                // four Pb inputs, comPbs also shows one box, and neither register is changed.
                Assert.Equal(1, Answering(() => Click(form, "comPb06_Click")));
                Field<NumericalTextBox>(form, "texPb07Input").Text = "30";
                Field<NumericalTextBox>(form, "texPb08Input").Text = "";
                Field<NumericalTextBox>(form, "texPb09Input").Text = "20";
                Assert.Equal(1, Answering(() => Click(form, "comPbs_Click")));
                Assert.Equal(pb06, Read(3, 0x32));
                Assert.Equal(pb07, Read(3, 0x33));
            }
        }

        [Fact]
        public void AutoDetectStopsOnAnUnknownTuningState()
        {
            // 4/0x11 (自動調整狀態) 讀回 PA42: 0010 不是 0000~0006、0075 或 00E8
            Write(3, 41, "0010");
            // The finally block writes 0000 back and puts CommunicationDevice back to 1 even if
            // the form hangs or an assertion fails.
            try
            {
                using (AutoGainTuningForm form = new AutoGainTuningForm())
                {
                    form.Show();
                    Field<CheckBox>(form, "chkActivate").Checked = false;
                    CheckBox ckAutoDetect = Field<CheckBox>(form, "ckAutoDetect");
                    // 畫面停住時, 10 秒後改用未開啟的 RS232 讓讀取失敗而結束迴圈
                    bool rescued = false;
                    int boxes;
                    using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false))
                    {
                        // The watchdog waits 10 seconds. If the form is still busy, it switches
                        // the device to the unopened RS232 port so that the next read fails and
                        // ends the loop.
                        System.Threading.Thread rescue = new System.Threading.Thread(() =>
                        {
                            if (!done.WaitOne(10000))
                            {
                                rescued = true;
                                Settings.Default.CommunicationDevice = 0;
                            }
                        });
                        rescue.IsBackground = true;
                        rescue.Start();
                        // Checking the box starts auto detection on this thread, and the call
                        // returns only when the loop stops; the unknown state should stop it after
                        // a single message box.
                        boxes = Answering(() => ckAutoDetect.Checked = true);
                        // Signalling done lets the watchdog exit without switching devices. Join
                        // makes sure rescued is read only after the thread has finished.
                        done.Set();
                        rescue.Join();
                    }
                    // The device is put back before the assertions, so a failed assertion cannot
                    // leave it at 0.
                    Settings.Default.CommunicationDevice = 1;
                    // rescued staying false shows that the loop stopped on its own and not because
                    // of the forced read failure.
                    Assert.False(rescued);
                    Assert.Equal(1, boxes);
                    Assert.False(ckAutoDetect.Checked);
                    // Both the checkbox and the form's private bAutoDectect flag must be cleared
                    // once detection stops.
                    Assert.False(Field<bool>(form, "bAutoDectect"));
                }
            }
            finally
            {
                Settings.Default.CommunicationDevice = 1;
                Write(3, 41, "0000");
            }
        }
    }
}
