/*
 * Checks that the About dialog's direct child control named "version" shows the main assembly's
 * version as major.minor.build, the format from ToString(3).
 */
using System.Windows.Forms;
using GalvoNor.FunctionDlg;
using Xunit;

namespace GalvoNor.Tests
{
    public class AboutDlgTests
    {
        [Fact]
        public void AboutDialogShowsTheAssemblyVersion()
        {
            using (AboutDlg dlg = new AboutDlg())
            {
                string expected = typeof(MainForm).Assembly.GetName().Version.ToString(3);
                Assert.Equal(expected, dlg.Controls.Find("version", false)[0].Text);
            }
        }
    }
}
