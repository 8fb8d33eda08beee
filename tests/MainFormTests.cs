/*
 * Checks MainForm's menus, language switching, and going online and offline through the menu. It
 * also checks the GlobalVariable.GetPrivateProfileString wrapper for INI files, and that a second
 * start through the GalvoNor launcher ends at once while the first keeps running. Menu items are
 * found by name with FindItem and clicked with PerformClick, so their handlers run as they would
 * for a user. The online test ends offline, so the shared USB link is closed for later tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GalvoNor;
using GalvoNor.Properties;
using Xunit;

namespace GalvoNor.Tests
{
    public class MainFormTests
    {
        private static ToolStripItem FindItem(MainForm form, string name)
        {
            // Looks at top-level menus and their direct drop-down items only, not at deeper
            // submenus; Single throws unless exactly one item has the name.
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                       .SelectMany(menu => new ToolStripItem[] { menu }.Concat(menu.DropDownItems.Cast<ToolStripItem>()))
                       .Single(item => item.Name == name);
        }

        [Fact]
        public void MainFormShowsItsMenus()
        {
            using (MainForm form = new MainForm())
            {
                // The constructor registers the form in GlobalVariable.MainForm.
                Assert.Same(form, GlobalVariable.MainForm);
                Assert.True(form.IsMdiContainer);
                Assert.Equal(new[] { "miCommunication", "miFunction", "miLanguage", "miHelp" },
                             form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Name));
                Assert.Equal("通訊(&C)", FindItem(form, "miCommunication").Text);
                // The interface starts in Chinese and offline, so Offline stays disabled until a
                // connection is made.
                Assert.False(FindItem(form, "miOffline").Enabled);
            }
        }

        [Fact]
        public void LanguageMenuSwitchesMenuTextsAndMessages()
        {
            using (MainForm form = new MainForm())
            {
                // Switching language changes CurrentLanguage, the menu texts and MessageString
                // together; switching back restores both.
                FindItem(form, "miEnglish").PerformClick();
                Assert.Equal("en-US", GlobalVariable.CurrentLanguage);
                Assert.Equal("&Communication", FindItem(form, "miCommunication").Text);
                Assert.Equal("No drive with the given station number was found!", GlobalVariable.MessageString[66]);

                FindItem(form, "miChinese").PerformClick();
                Assert.Equal("通訊(&C)", FindItem(form, "miCommunication").Text);
                Assert.Equal("找不到指定站號的驅動器!", GlobalVariable.MessageString[66]);
            }
        }

        [Fact]
        public void OnlineThenOfflineThroughTheMenu()
        {
            using (MainForm form = new MainForm())
            {
                FindItem(form, "miOnline").PerformClick();
                Assert.True(Settings.Default.Online);
                Assert.True(GlobalVariable.USB.IsOpen);
                Assert.True(FindItem(form, "miOffline").Enabled);

                FindItem(form, "miOffline").PerformClick();
                Assert.False(Settings.Default.Online);
                Assert.False(GlobalVariable.USB.IsOpen);

                // A second online/offline cycle shows that the link can be reopened after being
                // closed.
                FindItem(form, "miOnline").PerformClick();
                Assert.True(GlobalVariable.USB.IsOpen);
                FindItem(form, "miOffline").PerformClick();
            }
        }

        [Fact]
        public void GetPrivateProfileStringReadsAKeyOrGivesTheDefault()
        {
            string file = Path.GetTempFileName();
            // The file is written as UTF-8 with a byte order mark and spaces around the equals
            // sign; the read below must return the Chinese value without those spaces.
            File.WriteAllText(file, "[Section]\nKey = 數值\n", new UTF8Encoding(true));
            StringBuilder sb = new StringBuilder(256);
            try
            {
                Assert.True(GlobalVariable.GetPrivateProfileString("Section", "Key", "", sb, sb.Capacity, file));
                Assert.Equal("數值", sb.ToString());
                // A missing key returns false and leaves the buffer empty when the default is
                // empty.
                Assert.False(GlobalVariable.GetPrivateProfileString("Section", "Missing", "", sb, sb.Capacity, file));
                Assert.Equal("", sb.ToString());
                // An unknown section yields the given default; only the text is checked here.
                GlobalVariable.GetPrivateProfileString("Other", "Key", "預設", sb, sb.Capacity, file);
                Assert.Equal("預設", sb.ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SecondStartThroughTheLauncherReturnsAtOnce()
        {
            // The program folder is found by going four levels up from the test output folder.
            string dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../GalvoNor/bin/Debug/net48"));
            // Starts the file named GalvoNor with the path of GalvoNor.exe as its argument,
            // without the shell, so Process.Start returns the process object.
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(dir, "GalvoNor"), "\"" + Path.Combine(dir, "GalvoNor.exe") + "\"") { UseShellExecute = false };
            using (Process first = Process.Start(info))
            {
                try
                {
                    // Gives the first instance two seconds to start before the second one is
                    // launched.
                    Thread.Sleep(2000);
                    using (Process second = Process.Start(info))
                    {
                        Assert.True(second.WaitForExit(5000));
                        Assert.Equal(0, second.ExitCode);
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    // The first instance is killed in finally so it does not outlive the test,
                    // whichever assert failed.
                    first.Kill();
                }
            }
        }
    }
}
