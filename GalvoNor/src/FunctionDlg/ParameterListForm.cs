/*
 * Part of a parameter-list form. A static constructor sets up one shared print document with fixed
 * margins, and three private properties keep the toolbar buttons and the group combo box in step
 * with the form's state. HasParameterFile enables or disables the save, compare, print and write
 * commands. The two hidden-parameter flags add or remove extra entries at the end of cbGroup, and
 * turning the first flag off also clears the second so both tiers go together. If a removed entry
 * was selected, the selection falls back to index 0 and the selection handler is re-run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using GalvoNor.Properties;

namespace GalvoNor.FunctionDlg
{
    internal partial class ParameterListForm : FunctionForm
    {
        /// <summary>
        /// Runs once before the class is first used, so every instance shares this PrintDocument;
        /// the margins are in hundredths of an inch, so a bottom margin of 100 is one inch.
        /// </summary>
        static ParameterListForm()
        {
            PrintDocument = new PrintDocument();
            PrintDocument.DocumentName = "Synorel Driver Parameter List";
            PageSettings defaultPageSettings = PrintDocument.DefaultPageSettings;
            defaultPageSettings.Margins.Left = 40;
            defaultPageSettings.Margins.Right = 30;
            defaultPageSettings.Margins.Top = 40;
            defaultPageSettings.Margins.Bottom = 100;
        }
        
        #region Property
        /// <summary>
        /// 是否可以執行與參數檔有關的功能。
        /// </summary>
        private bool HasParameterFile
        {
            get { return hasParameterFile; }
            set
            {
                hasParameterFile = value;
                tbSaveParameterFile.Enabled = hasParameterFile;
                // Writing to the device needs both a loaded file and the Online setting, while the
                // other commands need only the file.
                tbWriteParameters.Enabled = btnWriteParameters.Enabled =
                    (hasParameterFile && Settings.Default.Online);
                tbCompareParameter.Enabled = hasParameterFile;
                tbPrintAllParameter.Enabled = tbPreviewPrintAllParameter.Enabled = hasParameterFile;
                tbPrintDifferentParameter.Enabled = tbPreviewPrintDifferentParameter.Enabled = hasParameterFile;
            }
        }

        /// <summary>
        /// 是否已經顯示進階隱藏參數(I)。
        /// </summary>
        private bool IsShowHideParameter1
        {
            get { return bShowHideParameter1; }
            set
            {
                if (bShowHideParameter1 != value)
                {
                    bShowHideParameter1 = value;
                    if (bShowHideParameter1)
                    {
                        // Adds only entry 0 of HideParameterGroupNames, which lands right after
                        // the basic groups at index basicParameterGroupNumber.
                        for (int i = 0; i < 1; i++)
                        {
                            cbGroup.Items.Add(HideParameterGroupNames[i]);
                        }
                    }
                    else
                    {
                        // Sets the field, not the property, so the tier-II setter does not run;
                        // its entries still go, because the loop below removes everything from
                        // basicParameterGroupNumber on.
                        bShowHideParameter2 = false;

                        // 如果隱藏群組參數被選取，就切換成基本參數。
                        if (cbGroup.SelectedIndex >= basicParameterGroupNumber)
                        {
                            cbGroup.SelectedIndex = 0;
                            // Setting SelectedIndex in code does not raise
                            // SelectionChangeCommitted, so the handler is called by hand to show
                            // the basic group again.
                            cbGroup_SelectionChangeCommitted(cbGroup, EventArgs.Empty);
                        }

                        // 把隱藏群組參數都拿掉。
                        for (int i = cbGroup.Items.Count - 1; i >= basicParameterGroupNumber; i--)
                        {
                            cbGroup.Items.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 是否已經顯示進階隱藏參數(II)。
        /// </summary>
        private bool IsShowHideParameter2
        {
            get { return bShowHideParameter2; }
            set
            {
                if (bShowHideParameter2 != value)
                {
                    bShowHideParameter2 = value;
                    if (bShowHideParameter2)
                    {
                        // Adds entries 1 to 3, which sit at basicParameterGroupNumber + 1 onward
                        // only if the tier-I entry is already listed.
                        for (int i = 1; i <= 3; i++)
                        {
                            cbGroup.Items.Add(HideParameterGroupNames[i]);
                        }
                    }
                    else
                    {
                        // Skips the tier-I entry so only tier-II groups are removed; with 5 basic
                        // groups, removal starts at index 6.
                        int hideParameter2Index = basicParameterGroupNumber + 1;
                        // 如果隱藏群組參數被選取，就切換成基本參數。
                        if (cbGroup.SelectedIndex >= hideParameter2Index)
                        {
                            cbGroup.SelectedIndex = 0;
                            cbGroup_SelectionChangeCommitted(cbGroup, EventArgs.Empty);
                        }

                        // 把隱藏群組參數都拿掉。
                        for (int i = cbGroup.Items.Count - 1; i >= hideParameter2Index; i--)
                        {
                            cbGroup.Items.RemoveAt(i);
                        }
                    }
                }

            }
        }

        #endregion
    }
}
