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
            GlobalVariable.CurrentLanguage = "zh-TW";
            GlobalVariable.LanguageFilePath = GlobalVariable.GetLanguageFilePath("zh-TW");
            GlobalVariable.LoadMessageString();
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
            return (T)typeof(AutoGainTuningForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(object form, string name, params object[] args)
        {
            typeof(AutoGainTuningForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static void Click(object form, string name)
        {
            Call(form, name, null, EventArgs.Empty);
        }

        private static string Read(int group, int command)
        {
            string errMsg;
            byte[] buffer = new byte[4];
            Assert.True(Communication.DSPtoPC(group, command, buffer, 0, 4, out errMsg), errMsg);
            return Encoding.ASCII.GetString(buffer);
        }

        private static void Write(int group, int command, string value)
        {
            string errMsg;
            Assert.True(Communication.PCtoDSP(group, command, Encoding.ASCII.GetBytes(value), 0, 4, out errMsg), errMsg);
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
    }
}
