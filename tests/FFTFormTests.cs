/*
 * Drives FFTForm through reflection, reaching its private fields and handlers by name. Get, Set
 * and Call are shared with other test classes through using static. Online opens the USB link the
 * way the main form does, and ClickAndReadMessageBox closes any message box a handler shows and
 * returns its text. The tests capture data through RetrieveData from the online drive, feed
 * synthetic samples into BuildChart to check the spectrum and time charts, and check that Start
 * refuses invalid channel choices. Tests that call Online close the link in finally.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalvoNor.FunctionDlg;
using GalvoNor.Properties;
using SDAClass;
using SDAPlotForm;
using Xunit;

namespace GalvoNor.Tests
{
    public class FFTFormTests
    {
        /// <summary>
        /// Finds instance members of any visibility; static members are not found.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public FFTFormTests()
        {
            GlobalVariable.LoadMessageString();
        }

        internal static object Get(object obj, string name)
        {
            // GetField returns null for an unknown name, so a misspelt name fails with
            // NullReferenceException rather than a clear message.
            return obj.GetType().GetField(name, Any).GetValue(obj);
        }

        internal static void Set(object obj, string name, object value)
        {
            FieldInfo field = obj.GetType().GetField(name, Any);
            // Lets callers pass a plain int for an enum field: Enum.ToObject turns 3 into the enum
            // value 3. Other values are stored as given and must match the field type.
            field.SetValue(obj, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
        }

        internal static object Call(object obj, string name, params object[] args)
        {
            // GetMethod with only a name throws AmbiguousMatchException if the method is
            // overloaded.
            return obj.GetType().GetMethod(name, Any).Invoke(obj, args);
        }

        /// <summary>與 MainForm 一樣以 USB 連線到驅動器替代程式</summary>
        internal static void Online()
        {
            Settings.Default.CommunicationDevice = 1;
            GlobalVariable.USB.Station = 1;
            GlobalVariable.USB.Open();
        }

        /// <summary>按下按鈕, 關閉期間出現的訊息方塊並傳回它的文字 (沒有訊息方塊則為 null)</summary>
        internal static string ClickAndReadMessageBox(Form form, string handler)
        {
            string text = null;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped. The
            // modal message box shown by the handler runs that pump, so the tick reaches the box
            // while Call is still blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Boxes are found by the type name MessageBoxForm, and the list is copied before
                // any is closed; if several appear, the text of the last one closed is returned.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    text = (string)Get(box, "msgbox_text");
                    box.Close();
                }
            };
            timer.Start();
            Call(form, handler, form, EventArgs.Empty);
            // The timer is disposed only after the handler returns, so a box shown at any point
            // during the handler is answered.
            timer.Dispose();
            return text;
        }

        /// <summary>頻譜圖表中最大值的點</summary>
        private static PointD Peak(Chart chart)
        {
            Series series = chart[0];
            // Starts from the first point; a later point replaces it only when strictly higher, so
            // ties keep the earliest.
            PointD peak = series[0];
            for (int i = 1; i < series.Count; i++)
            {
                if (series[i].Y > peak.Y) peak = series[i];
            }
            return peak;
        }

        [Fact]
        public void CaptureOfBothChannelsThroughRetrieveDataYields1024SamplesEach()
        {
            Online();
            try
            {
                using (FFTForm form = new FFTForm())
                {
                    // Set converts 3 to the field's enum type if the field is an enum.
                    Set(form, "captureType", 3);
                    Set(form, "data_current", new int[1024]);
                    Set(form, "data_speed", new int[1024]);
                    DateTime end = DateTime.Now.AddSeconds(10);
                    // Each RetrieveData call moves the capture one step. Polling stops when
                    // bRetrieveFinished is set or after ten seconds, and any false return fails
                    // the test with the form's errMsg.
                    while (!(bool)Get(form, "bRetrieveFinished") && DateTime.Now < end)
                    {
                        Assert.True((bool)Call(form, "RetrieveData", 0, 0), (string)Get(form, "errMsg"));
                        Thread.Sleep(1);
                    }
                    Assert.True((bool)Get(form, "bRetrieveFinished"));
                    Assert.Equal(1024, (int)Get(form, "readDataNum"));
                    // 最後一塊 (第 37 塊的 16 點) 也讀到了: 兩個通道的尾端都有訊號
                    Assert.Contains(((int[])Get(form, "data_current")).Skip(1008), v => v != 0);
                    Assert.Contains(((int[])Get(form, "data_speed")).Skip(1008), v => v != 0);
                }
            }
            finally
            {
                GlobalVariable.USB.Close();
            }
        }

        [Fact]
        public void BuildChartPutsTheSpectrumPeakAtTheToneFrequencyAndAmplitude()
        {
            // 第 100 格 (10 kHz 取樣: 0.9765625 kHz), 振幅 0.25 (Q13 原始值 2048)
            int[] data = Enumerable.Range(0, 1024).Select(i => (int)Math.Round(2048 * Math.Sin(2 * Math.PI * 100 * i / 1024))).ToArray();
            using (FFTForm form = new FFTForm())
            {
                Set(form, "data_current", data);
                Call(form, "BuildChart");
                Chart chart = (Chart)Get(form, "frequencyChart_current");
                // 1024 real samples give 512 frequency points, the one-sided half of the spectrum.
                Assert.Equal(512, chart[0].Count);
                PointD peak = Peak(chart);
                Assert.Equal(10 * 100 / 1024.0, peak.X, 9);
                // The raw Q13 amplitude 2048 gives 2048 / 8192 = 0.25 as the expected peak height,
                // checked to three decimals.
                Assert.Equal(0.25, peak.Y, 3);

                // Switching to dB keeps the peak in the same bin; its height becomes
                // 20·log10(0.25) ≈ -12.04.
                Set(form, "bDBunit_current", true);
                Call(form, "BuildChart");
                chart = (Chart)Get(form, "frequencyChart_current");
                Assert.Equal(10 * 100 / 1024.0, Peak(chart).X, 9);
                Assert.Equal(20 * Math.Log10(0.25), Peak(chart).Y, 2);
            }
        }

        [Fact]
        public void TimeChartsAreInTheDriveTypesUserUnits()
        {
            // 驅動器型號 1: 2^13 = 300 % (電流), 2^13 = 5000 rpm (速度)
            int[] one = Enumerable.Repeat(8192, 1024).ToArray();
            using (FFTForm form = new FFTForm())
            {
                Set(form, "indexDriverType", 0);
                Set(form, "data_current", one);
                Set(form, "data_speed", one);
                Call(form, "BuildChart");
                Series current = ((Chart)Get(form, "timeChart_current"))[0];
                Series speed = ((Chart)Get(form, "timeChart_speed"))[0];
                Assert.Equal(300, current[5].Y, 9);
                // Index 5 lying at 0.5 for current and at 2.0 for speed means the points are 0.1
                // and 0.4 apart on the x axis.
                Assert.Equal(0.5, current[5].X, 9);
                Assert.Equal(5000, speed[5].Y, 9);
                Assert.Equal(2.0, speed[5].X, 9);
            }
        }

        [Fact]
        public void StartWithNoChannelChosenWarnsAndDoesNotCapture()
        {
            using (FFTForm form = new FFTForm())
            {
                form.Show();
                Assert.Equal(GlobalVariable.MessageString[73], ClickAndReadMessageBox(form, "btnStart_Click"));
                // bBtnStartPush staying false and asyncResult staying null show that no capture
                // was started.
                Assert.False((bool)Get(form, "bBtnStartPush"));
                Assert.Null(Get(form, "asyncResult"));
            }
        }

        [Fact]
        public void StartWithTheSameItemOnBothChannelsWarnsAndDoesNotCapture()
        {
            using (FFTForm form = new FFTForm())
            {
                form.Show();
                ((ComboBox)Get(form, "cbRetrieveItem1")).SelectedIndex = 1;
                ((ComboBox)Get(form, "cbRetrieveItem2")).SelectedIndex = 1;
                // Choosing index 1 in both item boxes must be rejected with MessageString[76].
                Assert.Equal(GlobalVariable.MessageString[76], ClickAndReadMessageBox(form, "btnStart_Click"));
                Assert.False((bool)Get(form, "bBtnStartPush"));
            }
        }

        [Fact]
        public void OpenedFromTheMainFormWhileOfflineStartIsDisabled()
        {
            using (MainForm mainForm = new MainForm())
            {
                mainForm.Show();
                // The handler is invoked directly. The new form must be the only FFTForm MDI
                // child, and because the link was never opened its Start button is disabled.
                Call(mainForm, "miFFT_Click", mainForm, EventArgs.Empty);
                FFTForm form = mainForm.MdiChildren.OfType<FFTForm>().Single();
                Assert.False(((Control)Get(form, "btnStart")).Enabled);
            }
        }
    }
}
