/*
 * Tests OscilloscopeScreen from the Oscilloscope library on a shown form. It covers saving samples
 * as text or .osc files and opening them again, scrolling and the Stop switch, rejecting a zero Y
 * scale, renaming properties from a language file, and cursor readouts when values arrive from
 * another thread. ShowScreen builds a screen whose channels are named CH-1, CH-2 and so on, and
 * Feed adds values to one channel. Save and Open show dialogs modally, so AnswerDialogs answers
 * them from a timer that runs inside their message loop and counts the message boxes it accepts.
 * Values are read back by index, where 0 is the newest value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Oscilloscope;
using Xunit;

namespace GalvoNor.Tests
{
    public class OscilloscopeTests
    {
        /// <summary>屬性視窗查詢屬性時用的條件</summary>
        private static readonly Attribute[] Browsable = new Attribute[] { BrowsableAttribute.Yes };

        private static string NewDirectory()
        {
            // Each test gets a fresh folder named with a GUID in N format, so files from other
            // tests or runs cannot be opened by mistake.
            string dir = Path.Combine(Path.GetTempPath(), "osc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>放在顯示中視窗上的示波器, 含指定數目的通道</summary>
        private static OscilloscopeScreen ShowScreen(Form form, int channelCount)
        {
            OscilloscopeScreen screen = new OscilloscopeScreen();
            screen.Dock = DockStyle.Fill;
            form.Size = new System.Drawing.Size(600, 400);
            form.Controls.Add(screen);
            for (int i = 0; i < channelCount; i++)
            {
                Channel channel = new Channel();
                channel.Description = "CH-" + (i + 1);
                screen.ChannelCollection.Add(channel);
            }
            // Showing the form and pumping once creates the window handles and lays out the screen
            // before any values are added.
            form.Show();
            Application.DoEvents();
            return screen;
        }

        private static void Feed(OscilloscopeScreen screen, int channelIndex, params double[] values)
        {
            foreach (double value in values)
            {
                screen.ChannelCollection[channelIndex].AddValue(value, false);
            }
        }

        /// <summary>
        /// Pre-order walk: each control is yielded before its own descendants.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// 執行action, 並以計時器代替使用者: 檔案對話框選擇檔案類型filterIndex、輸入path後按確定 (path為null時按取消); 訊息框按確定.
        /// 傳回按過的訊息框數目.
        /// </summary>
        private static int AnswerDialogs(Form host, string path, int filterIndex, Action action)
        {
            int messageCount = 0;
            // The Tick of this Windows Forms timer runs on the UI thread while the modal dialogs
            // started by action pump messages, and it keeps firing until action returns.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    // The list is copied to an array because the clicks below close forms and
                    // change Application.OpenForms.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // The host and hidden forms are skipped, as is any form without an
                        // AcceptButton, since such a form could not be confirmed.
                        if (form == host || form.Visible == false || form.AcceptButton == null)
                        {
                            continue;
                        }
                        // Only controls whose type is exactly ComboBox count, not subclasses.
                        ComboBox[] combos = AllControls(form).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                        // A DropDown-style combo box, the editable file name box, marks a file
                        // dialog; a form with no combo box is taken as a message box.
                        ComboBox fileName = combos.FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (fileName != null && path == null)
                        {
                            // A null path cancels a file dialog but still lets message boxes be
                            // accepted.
                            form.CancelButton.PerformClick();
                            continue;
                        }
                        if (fileName != null)
                        {
                            ComboBox fileType = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList);
                            // filterIndex is 1-based like FileDialog.FilterIndex, so 2 selects the
                            // second file type entry.
                            fileType.SelectedIndex = filterIndex - 1;
                            fileName.Text = path;
                        }
                        else if (combos.Length == 0)
                        {
                            messageCount++;
                        }
                        // Forms that have combo boxes but none in DropDown style are also
                        // accepted; they are not counted.
                        form.AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return messageCount;
        }

        [Fact]
        public void SaveTxt_WritesAddedValuesInOrder()
        {
            string dir = NewDirectory();
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 2);
                // Sampling 20 gives the times 0, 20 and 40 for the three rows.
                screen.Sampling = 20;
                screen.Stop = false;
                Feed(screen, 0, 1.5, -2, 3.25);
                Feed(screen, 1, 10, 20, 30);
                screen.Stop = true;
                string path = Path.Combine(dir, "data.txt");

                int messages = AnswerDialogs(form, path, 2, screen.Save);

                // Skips everything up to and including the header line that starts with Time, then
                // trims spaces around each comma-separated field.
                string[] rows = File.ReadAllLines(path).SkipWhile(l => !l.StartsWith("Time")).Skip(1)
                    .Select(l => string.Join(",", l.Split(',').Select(s => s.Trim()))).ToArray();
                // Each row holds the time, then channel 1, then channel 2: for example, 20,-2,20
                // is the second sample of both channels.
                Assert.Equal(new[] { "0,1.5,10", "20,-2,20", "40,3.25,30" }, rows);
                // 儲存完成的訊息 (.txt 也要告知完成)
                Assert.Equal(1, messages);
            }
        }

        [Fact]
        public void SaveOscThenOpen_RestoresSamplesAndSampling()
        {
            string dir = NewDirectory();
            string path = Path.Combine(dir, "data.osc");
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 2);
                screen.Sampling = 25;
                screen.Stop = false;
                Feed(screen, 0, 0.125, 7, -3.5, 1e6);
                Feed(screen, 1, 4, 5);
                screen.Stop = true;
                // Index 1, the first file type entry, is used with the .osc path.
                AnswerDialogs(form, path, 1, screen.Save);
            }
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 2);
                screen.Stop = false;
                // A value is recorded before Open, so the later asserts show it was replaced, not
                // appended to.
                Feed(screen, 0, 99);
                screen.Stop = true;

                AnswerDialogs(form, path, 1, screen.Open);

                Assert.Equal(25, screen.Sampling);
                Channel first = screen.ChannelCollection[0];
                // Index 0 is the newest value, so the values come back in the reverse of the order
                // fed; 1e6 is read back exactly.
                Assert.Equal(new[] { 1e6, -3.5, 7, 0.125 }, Enumerable.Range(0, first.Count).Select(d => first[d]));
                Channel second = screen.ChannelCollection[1];
                Assert.Equal(new double[] { 5, 4 }, Enumerable.Range(0, second.Count).Select(d => second[d]));
                Assert.Equal("CH-2", second.Description);
            }
        }

        [Fact]
        public void OpenCancelledInTheFileDialog_KeepsTheRecordedValues()
        {
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 1);
                screen.Stop = false;
                Feed(screen, 0, 1, 2);
                screen.Stop = true;

                // 確認清除的提示後, 在檔案對話框按取消
                AnswerDialogs(form, null, 1, screen.Open);

                Assert.Equal(2, screen.ChannelCollection[0].Count);
            }
        }

        [Fact]
        public void OpenOsc_WithMoreChannelsInFile_FillsOnlyTheScreensChannels()
        {
            string dir = NewDirectory();
            string path = Path.Combine(dir, "three.osc");
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 3);
                screen.Stop = false;
                Feed(screen, 0, 1, 2);
                Feed(screen, 1, 3);
                Feed(screen, 2, 4, 5, 6);
                screen.Stop = true;
                AnswerDialogs(form, path, 1, screen.Save);
            }
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 1);

                AnswerDialogs(form, path, 1, screen.Open);

                Channel only = screen.ChannelCollection[0];
                // The file holds three channels and the screen only one; only channel 1's values,
                // 1 then 2, are loaded and read newest first.
                Assert.Equal(new double[] { 2, 1 }, Enumerable.Range(0, only.Count).Select(d => only[d]));
            }
        }

        [Fact]
        public void YScaleZero_ThrowsAndKeepsScale()
        {
            using (OscilloscopeScreen screen = new OscilloscopeScreen())
            {
                screen.YScale = 5;

                // Setting 0 throws ApplicationException and the earlier value 5 is kept.
                Assert.Throws<ApplicationException>(() => screen.YScale = 0);
                Assert.Equal(5, screen.YScale);
            }
        }

        [Fact]
        public void ScrollScreen_IsLimitedByLongestChannel()
        {
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 2);
                screen.Stop = false;
                Feed(screen, 0, Enumerable.Range(0, 30).Select(i => (double)i).ToArray());
                Feed(screen, 1, Enumerable.Range(0, 10).Select(i => (double)i).ToArray());
                screen.Stop = true;

                // The asserts fit a scroll of 1000 being cut to the 30 values of the longer
                // channel, then moved back 10 to an offset of 20. Index 0 is then 29 - 20 = 9, and
                // 10 values remain.
                screen.ScrollScreen(1000);
                screen.ScrollScreen(-10);

                Channel longest = screen.ChannelCollection[0];
                Assert.Equal(10, longest.Count);
                Assert.Equal(9, longest[0]);
            }
        }

        [Fact]
        public void Stop_FreezesAndStartShowsNewestAgain()
        {
            using (Form form = new Form())
            {
                OscilloscopeScreen screen = ShowScreen(form, 1);
                Channel channel = screen.ChannelCollection[0];
                screen.Stop = false;
                Feed(screen, 0, 1, 2, 3, 4);
                screen.Stop = true;
                // A value fed while stopped is not recorded: RealCount is still 4 after
                // restarting.
                Feed(screen, 0, 99);
                screen.ScrollScreen(3);
                // Scrolling 3 back from the newest value 4 shows 1 at index 0.
                Assert.Equal(1, channel[0]);

                // Clearing Stop returns the view to the newest value.
                screen.Stop = false;

                Assert.Equal(4, channel.RealCount);
                Assert.Equal(4, channel[0]);
            }
        }

        [Fact]
        public void LanguageChanged_RenamesPropertyGridEntries()
        {
            string languageDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            using (OscilloscopeScreen screen = new OscilloscopeScreen())
            {
                try
                {
                    // Loads English display names for the screen's properties and for its
                    // ScreenStyle object, and changes the static strSec.
                    screen.LanguageChanged(Path.Combine(languageDir, "en-US.ini"), "OscilloscopeScreen");

                    Assert.Equal("Y Scale", TypeDescriptor.GetProperties(screen, Browsable)["YScale"].DisplayName);
                    PropertyDescriptorCollection style = TypeDescriptor.GetConverter(screen.ScreenStyle).GetProperties(screen.ScreenStyle);
                    Assert.Equal("Scale Width", style["ScaleSpacing"].DisplayName);
                    Assert.Equal("s", OscilloscopeScreen.strSec);
                }
                finally
                {
                    // Restored in finally because the property names and strSec are shared by
                    // every screen, and other tests expect the Chinese names.
                    screen.LanguageChanged(Path.Combine(languageDir, "zh-TW.ini"), "OscilloscopeScreen");
                }
                Assert.Equal("Y軸刻度", TypeDescriptor.GetProperties(screen, Browsable)["YScale"].DisplayName);
            }
        }

        [Fact]
        public void ValuesFromAWorkerThreadUpdateTheVerticalCursorReadout()
        {
            // 0: 由其他執行緒加入, 1: 由畫面執行緒加入
            double[] values = Enumerable.Range(0, 300).Select(i => (double)i).ToArray();
            string[] readouts = new string[2];
            // Run 0 adds the values from another thread and run 1 from the UI thread; the two
            // cursor readouts must match.
            for (int run = 0; run < 2; run++)
            {
                using (Form form = new Form())
                {
                    OscilloscopeScreen screen = ShowScreen(form, 1);
                    screen.CursorMode = OscilloscopeScreen.CursorType.Vertical;
                    screen.ShowCursor = true;
                    screen.Stop = false;
                    if (run == 0)
                    {
                        System.Threading.Thread worker = new System.Threading.Thread(() => Feed(screen, 0, values));
                        worker.Start();
                        // The UI thread keeps pumping messages while the worker runs, so anything
                        // the screen hands to the UI thread can run meanwhile.
                        while (worker.IsAlive)
                        {
                            Application.DoEvents();
                        }
                    }
                    else
                    {
                        Feed(screen, 0, values);
                    }
                    // One more pump handles whatever was queued last.
                    Application.DoEvents();
                    // Reads the private chartCursor field and its private contexts array, joined
                    // with " | ".
                    object chartCursor = typeof(OscilloscopeScreen).GetField("chartCursor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                    readouts[run] = string.Join(" | ", (string[])chartCursor.GetType().GetField("contexts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chartCursor));
                }
            }
            // Run 0 must show no "--" in its readout and must equal run 1.
            Assert.DoesNotContain("--", readouts[0]);
            Assert.Equal(readouts[1], readouts[0]);
        }
    }
}
