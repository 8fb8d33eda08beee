/*
 * Tests MotorResponseSingleForm in two ways: a full two-channel capture from the online drive,
 * read back from the plot the form draws, and the warning shown when Start is pressed with no
 * channel chosen. The reflection helpers and Online come from FFTFormTests through using static.
 * The USB link opened by Online is closed in finally.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalvoNor.FunctionDlg;
using SDAClass;
using SDAPlotForm;
using SDAPlotForm.Component;
using Xunit;
using static GalvoNor.Tests.FFTFormTests;

namespace GalvoNor.Tests
{
    public class MotorResponseTests
    {
        public MotorResponseTests()
        {
            GlobalVariable.LoadMessageString();
        }

        private static PlotPanel FindPlotPanel(Control parent)
        {
            // Searches the control tree depth-first, returning the first PlotPanel met, or null if
            // there is none.
            foreach (Control child in parent.Controls)
            {
                PlotPanel panel = child as PlotPanel ?? FindPlotPanel(child);
                if (panel != null) return panel;
            }
            return null;
        }

        [Fact]
        public void CaptureOfTwoChannelsYieldsTheDriveTypesPointCountScaledAsTheFormScales()
        {
            Online();
            // A MainForm exists for the whole capture; it is disposed, and the link closed, in the
            // finally.
            MainForm main = new MainForm();
            try
            {
                using (MotorResponseSingleForm form = new MotorResponseSingleForm())
                {
                    form.Show();
                    // 通道 1 馬達速度 (Q13, 5000 rpm), 通道 2 位置回授 (32 位元 pulse); 取樣 0.2 ms
                    ((ComboBox)Get(form, "cbRetrieveItem1")).SelectedIndex = 5;
                    ((ComboBox)Get(form, "cbRetrieveItem2")).SelectedIndex = 2;
                    ((TrackBar)Get(form, "trackBar1")).Value = 2;
                    Call(form, "btnStart_Click", form, EventArgs.Empty);
                    DateTime end = DateTime.Now.AddSeconds(15);
                    // Pressing Start sets bBtnStartPush, and the capture has ended when the flag
                    // drops back. DoEvents lets queued UI messages run while polling, for at most
                    // 15 seconds.
                    while ((bool)Get(form, "bBtnStartPush") && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1);
                    }
                    Assert.False((bool)Get(form, "bBtnStartPush"));

                    Figure figure = FindPlotPanel(form).Figure;
                    Assert.Equal(2, figure.Charts.Count);
                    Series speed = figure.Charts[0][0], position = figure.Charts[1][0];
                    Assert.Equal(512, speed.Count);
                    Assert.Equal(512, position.Count);
                    // 512 points 0.2 ms apart put point 511 at 0.2 × 511 = 102.2.
                    Assert.Equal(0.2 * 511, speed[511].X, 9);
                    // 替代程式的馬達: 速度振幅 4000 (Q13) = 2441 rpm, 位置振幅約 10865 pulse (正負兩側);
                    // 每週期 8 點, 取樣點最多偏離峰值 22.5 度 (cos = 0.92)
                    double maxSpeed = Enumerable.Range(0, 512).Max(i => Math.Abs(speed[i].Y));
                    // The upper bound is 4000 / 8192 × 5000 + 1 ≈ 2442.4 rpm; 2441 × 0.92 ≈ 2246
                    // stays above the lower bound of 2200.
                    Assert.InRange(maxSpeed, 2200, 4000.0 / 8192 * 5000 + 1);
                    // 10865 × 0.92 ≈ 9996, so the range 9900 to 11000 allows for the sampling
                    // offset on both sides.
                    Assert.InRange(Enumerable.Range(0, 512).Max(i => position[i].Y), 9900, 11000);
                    Assert.InRange(Enumerable.Range(0, 512).Min(i => position[i].Y), -11000, -9900);
                }
            }
            finally
            {
                main.Dispose();
                GlobalVariable.USB.Close();
            }
        }

        [Fact]
        public void StartWithBothChannelsNoneWarnsAndDoesNotCapture()
        {
            using (MotorResponseSingleForm form = new MotorResponseSingleForm())
            {
                form.Show();
                Assert.Equal(GlobalVariable.MessageString[73], ClickAndReadMessageBox(form, "btnStart_Click"));
                Assert.False((bool)Get(form, "bBtnStartPush"));
                // The track bar staying enabled shows that the controls were not locked for a
                // capture.
                Assert.True(((TrackBar)Get(form, "trackBar1")).Enabled);
            }
        }
    }
}
