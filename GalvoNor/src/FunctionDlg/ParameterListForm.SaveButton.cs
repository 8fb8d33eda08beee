/*
 * Routes the save control's click to SaveParameterFile, ignoring the sender and event arguments.
 */
using System;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg
{
    internal partial class ParameterListForm : FunctionForm
    {
        private void tbSaveParameterFile_Click(object sender, EventArgs e)
        {
            SaveParameterFile();
        }
    }
}
