/*
 * Handles the parameter list window's user actions: comparing setting values with initial values,
 * printing or previewing all or only changed parameters, rebuilding the table when a group is
 * chosen, placing an inline editor over a clicked row, and starting driver reads and writes.
 * Parameter data lives in jagged arrays indexed by group and number, such as settingValues,
 * InitialValues, Ranges and Symbols. Table rows are keyed by text like symbol-04, which the mouse
 * handler parses back into a Parameter. Longer driver exchanges are started by recording their
 * kind in communicationType, setting the main form's ContinuingCommunicationFlag and starting
 * timer1. A single parameter write is the one exchange sent directly, through
 * Communication.PCtoDSP.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using CustomPopManager;
using SDAControl;
using static SDAControl.ExcelTable;
using SDAClass;
using GalvoNor.Dialog;

namespace GalvoNor.FunctionDlg {
    internal partial class ParameterListForm : FunctionForm {
        /// <summary>
        /// Builds a compare report on the second tab. tbCompareMessage and listCompareMsgCode grow
        /// together: each line appended to the text box adds one code to the list, with -1 for
        /// blank lines and for value lines that carry no localized text.
        /// </summary>
        private void tbCompareParameter_Click(object sender , EventArgs e) {
            using (CompareParameterDlg aDlg = new CompareParameterDlg()) {
                if (aDlg.ShowDialog() == DialogResult.OK) {
                    HideSettingValueTextBox();
                    popManager.Show();

                    tabControl1.SelectedIndex = 1;
                    tbCompareMessage.Text = "";
                    listCompareMsgCode.Clear();
                    // One 256-character buffer is reused for every localized lookup and is emptied
                    // after each read before it is used again.
                    StringBuilder sb = new StringBuilder(256);
                    // Reads the localized heading from the ParameterListForm section of the
                    // language file, with an empty string as the default when the key is missing.
                    GlobalVariable.GetPrivateProfileString("ParameterListForm" , "ParameterCompareStart" , "" ,
                        sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                    tbCompareMessage.Text = sb.ToString() + Environment.NewLine;
                    sb.Remove(0 , sb.Length);
                    listCompareMsgCode.Add(0);

                    // Comparing with initial values uses only the arrays already in memory. The
                    // other branch must read the driver first, so it only writes the start
                    // messages and hands off to timer1.
                    if (aDlg.IsCompareInitialValue) {
                        GlobalVariable.GetPrivateProfileString("ParameterListForm" , "CompareDefaultValue" , "" ,
                            sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                        tbCompareMessage.AppendText(sb.ToString() + Environment.NewLine);
                        sb.Remove(0 , sb.Length);
                        listCompareMsgCode.Add(1);
                        tbCompareMessage.AppendText(Environment.NewLine);
                        listCompareMsgCode.Add(-1);

                        int iDiffNum = 0;
                        string szParString , szIndexString;
                        // The visible groups are the normal groups, plus one when
                        // bShowHideParameter1 is set, plus HideParameterGroupNumber_2 more when
                        // bShowHideParameter2 is also set. With 4 normal groups and
                        // HideParameterGroupNumber_2 of 2, the count is 4, 5 or 7.
                        // bShowHideParameter2 alone adds nothing.
                        int iGroupCount = NormalParameterGroupNumber;
                        if (bShowHideParameter1) {
                            iGroupCount++;
                            if (bShowHideParameter2)
                                iGroupCount += HideParameterGroupNumber_2;
                        }
                        for (int iGroup = 0; iGroup < iGroupCount; iGroup++) {
                            for (int iNum = 0; iNum < ParameterNumbers[iGroup]; iNum++) {
                                // The test is string inequality, not a numeric comparison.
                                if (settingValues[iGroup][iNum] != InitialValues[iGroup][iNum]) {
                                    szParString = Ranges[iGroup][iNum];
                                    // The label is the group symbol plus the 1-based, two-digit
                                    // number, so index 3 gives -04:.
                                    szIndexString = ParameterGroupSymbols[iGroup] + "-" + (iNum + 1).ToString("D2") + ":";
                                    // A range text ending in 'h' marks a hexadecimal parameter, so
                                    // both values get a 0x prefix. PadLeft(10) right-aligns each
                                    // value, prefix included, in a 10-character column on either
                                    // side of <==>.
                                    if (szParString[szParString.Length - 1] == 'h') {
                                        tbCompareMessage.AppendText(szIndexString +
                                            ("0x" + settingValues[iGroup][iNum]).PadLeft(10) + " <==> " +
                                            ("0x" + InitialValues[iGroup][iNum]).PadLeft(10) + Environment.NewLine);
                                    } else {
                                        tbCompareMessage.AppendText(szIndexString +
                                            settingValues[iGroup][iNum].PadLeft(10) + " <==> " +
                                            InitialValues[iGroup][iNum].PadLeft(10) + Environment.NewLine);
                                    }
                                    listCompareMsgCode.Add(-1);
                                    iDiffNum++;
                                }
                            }
                        }
                        // The blank separator is added only when at least one difference was
                        // listed, so an identical set goes straight to the summary.
                        if (iDiffNum != 0) {
                            tbCompareMessage.AppendText(Environment.NewLine);
                            listCompareMsgCode.Add(-1);
                        }

                        GlobalVariable.GetPrivateProfileString("ParameterListForm" , "CompareFinished" , "" ,
                            sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                        // The finished text and the difference count form one line, so they share
                        // the single CompareFinished code.
                        tbCompareMessage.AppendText(sb.ToString() + " ");
                        sb.Remove(0 , sb.Length);
                        GlobalVariable.GetPrivateProfileString("ParameterListForm" , "DifferentNumber" , "" ,
                            sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                        tbCompareMessage.AppendText(sb.ToString() + " " + iDiffNum + Environment.NewLine);
                        sb.Remove(0 , sb.Length);
                        listCompareMsgCode.Add((int)CompareMessageCode.CompareFinished);
                    } else {
                        GlobalVariable.GetPrivateProfileString("ParameterListForm" , "CompareCurrentValue" , "" ,
                            sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                        tbCompareMessage.AppendText(sb.ToString() + Environment.NewLine);
                        sb.Remove(0 , sb.Length);
                        listCompareMsgCode.Add(2);
                        tbCompareMessage.AppendText(Environment.NewLine);
                        listCompareMsgCode.Add(-1);
                        GlobalVariable.GetPrivateProfileString("ParameterListForm" , "StartReadDriverParameter" , "" ,
                            sb , sb.Capacity , GlobalVariable.LanguageFilePath);
                        tbCompareMessage.AppendText(sb.ToString() + Environment.NewLine);
                        sb.Remove(0 , sb.Length);
                        listCompareMsgCode.Add(4);
                        tbCompareMessage.AppendText(Environment.NewLine);
                        listCompareMsgCode.Add(-1);

                        // While communicationType is not None, excelTable1_MouseDown refuses to
                        // open the editor.
                        communicationType = CommunicationType.CompareParameter;
                        GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
                        timer1.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Prints every visible parameter. printParameters is filled just before printing and
        /// emptied in finally, so it holds rows only for this one job. bPreviewPrint is cleared
        /// here and set by the preview handlers.
        /// </summary>
        private void tbPrintAllParameter_Click(object sender , EventArgs e) {
            if (printDialog1.ShowDialog() == DialogResult.OK) {
                bPreviewPrint = false;
                printParameters.Clear();
                // Uses the same visible-group count as the compare report.
                int nGroups = NormalParameterGroupNumber;
                if (bShowHideParameter1) {
                    nGroups++;
                    if (bShowHideParameter2)
                        nGroups += HideParameterGroupNumber_2;
                }
                for (int i = 0; i < nGroups; i++) {
                    for (int j = 0; j < ParameterNumbers[i]; j++) {
                        printParameters.Add(new Parameter(i , j));
                    }
                }

                try {
                    // StandardPrintController sends the job without the default progress dialog.
                    // Any printer error is shown as a warning instead of escaping the click
                    // handler.
                    PrintDocument.PrintController = new StandardPrintController();
                    PrintDocument.Print();
                } catch (Exception exc) {
                    MessageBox.Show(this , exc.Message , GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
                } finally {
                    printParameters.Clear();
                }
            }
        }

        /// <summary>
        /// Works like the print-all handler, but queues only parameters whose setting value string
        /// differs from the initial value. With no differences, the list is empty when Print runs.
        /// </summary>
        private void tbPrintDifferentParameter_Click(object sender , EventArgs e) {
            if (printDialog1.ShowDialog() == DialogResult.OK) {
                bPreviewPrint = false;
                printParameters.Clear();
                int nGroups = NormalParameterGroupNumber;
                if (bShowHideParameter1) {
                    nGroups++;
                    if (bShowHideParameter2)
                        nGroups += HideParameterGroupNumber_2;
                }
                for (int i = 0; i < nGroups; i++) {
                    for (int j = 0; j < ParameterNumbers[i]; j++) {
                        if (settingValues[i][j] != InitialValues[i][j])
                            printParameters.Add(new Parameter(i , j));
                    }
                }

                try {
                    PrintDocument.PrintController = new StandardPrintController();
                    PrintDocument.Print();
                } catch (Exception exc) {
                    MessageBox.Show(this , exc.Message , GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
                } finally {
                    printParameters.Clear();
                }
            }
        }

        /// <summary>
        /// The list stays filled while printPreviewDialog1 is modal, because the preview renders
        /// its pages during ShowDialog. It is cleared in finally after the dialog closes.
        /// </summary>
        private void tbPreviewPrintAllParameter_Click(object sender , EventArgs e) {
            try {
                bPreviewPrint = true;
                printParameters.Clear();
                int nGroups = NormalParameterGroupNumber;
                if (bShowHideParameter1) {
                    nGroups++;
                    if (bShowHideParameter2)
                        nGroups += HideParameterGroupNumber_2;
                }
                for (int i = 0; i < nGroups; i++) {
                    for (int j = 0; j < ParameterNumbers[i]; j++) {
                        printParameters.Add(new Parameter(i , j));
                    }
                }

                PrintDocument.PrintController = new StandardPrintController();
                printPreviewDialog1.ShowDialog();
            } catch (Exception exc) {
                MessageBox.Show(this , exc.Message , GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
            } finally {
                printParameters.Clear();
            }
        }

        /// <summary>
        /// Previews only the changed parameters, using the same selection rule as the
        /// different-parameter print.
        /// </summary>
        private void tbPreviewPrintDifferentParameter_Click(object sender , EventArgs e) {
            try {
                bPreviewPrint = true;
                printParameters.Clear();
                int nGroups = NormalParameterGroupNumber;
                if (bShowHideParameter1) {
                    nGroups++;
                    if (bShowHideParameter2)
                        nGroups += HideParameterGroupNumber_2;
                }
                for (int i = 0; i < nGroups; i++) {
                    for (int j = 0; j < ParameterNumbers[i]; j++) {
                        if (settingValues[i][j] != InitialValues[i][j])
                            printParameters.Add(new Parameter(i , j));
                    }
                }

                PrintDocument.PrintController = new StandardPrintController();
                printPreviewDialog1.ShowDialog();
            } catch (Exception exc) {
                MessageBox.Show(this , exc.Message , GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
            } finally {
                printParameters.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the table for the chosen group. A pending inline edit is validated first. If
        /// validation fails, the combo box is set back to curParGroupIndex and the table is not
        /// rebuilt.
        /// </summary>
        private void cbGroup_SelectionChangeCommitted(object sender , EventArgs e) {
            if (settingValueTextBox.AssignParameter) {
                if (!ValidataSettingValue()) {
                    cbGroup.SelectedIndex = curParGroupIndex;
                    return;
                }
            }
            curParGroupIndex = cbGroup.SelectedIndex;

            excelTable1.Items.Clear();
            foreach (Parameter par in GetParameterArray()) {
                // On SDB servos some parameters are left out of the table. In group 0 these are
                // zero-based numbers 3, 7-10 and 14-37, displayed as -04, -08 to -11 and -15 to
                // -38. In group 2 they are 13 and 27-30, displayed as -14 and -28 to -31.
                if (GlobalVariable.ServoType == ServoTypes.SDB) {
                    if (par.Group == 0 && (par.Number == 3 ||
                        (par.Number >= 7 && par.Number <= 10) || (par.Number >= 14 && par.Number <= 37)))
                        continue;
                    if (par.Group == 2 && (par.Number == 13 ||
                        (par.Number >= 27 && par.Number <= 30)))
                        continue;
                }

                SDAControl.ExcelTable.ExcelTableItem item = new SDAControl.ExcelTable.ExcelTableItem();
                // The row text is the key that excelTable1_MouseDown parses back, so this
                // symbol-dash-two-digit form must stay in step with that parser.
                item.Text = ParameterGroupSymbols[par.Group] + "-" + (par.Number + 1).ToString("D2");

                // Columns after the row text are: symbol, description, two attribute icons,
                // read-only icon, setting value, initial value, unit and range.
                // btnWriteSingleParameter_Click reaches the setting value as SubItems[5], so
                // adding a column before it shifts that index.
                ExcelTableItem.ExcelTableSubItem subItem = new ExcelTableItem.ExcelTableSubItem();
                subItem.Text = Symbols[par.Group][par.Number];
                item.SubItems.Add(subItem);

                subItem = new ExcelTableItem.ExcelTableSubItem();
                subItem.Text = Descriptions[par.Group][par.Number];
                item.SubItems.Add(subItem);

                subItem = new ExcelTableItem.ExcelTableSubItem();
                // parameterAttributeFlags holds two flags per parameter. Index Number*2 shows
                // image 2 and Number*2+1 shows image 1, so number 5 uses indexes 10 and 11.
                if (parameterAttributeFlags[par.Group][par.Number * 2])
                    subItem.ImageIndex = 2;
                item.SubItems.Add(subItem);

                subItem = new ExcelTableItem.ExcelTableSubItem();
                if (parameterAttributeFlags[par.Group][par.Number * 2 + 1])
                    subItem.ImageIndex = 1;
                item.SubItems.Add(subItem);

                // Without a parameter file, the read-only and setting value cells are still added
                // empty, so every row keeps the same column count.
                if (hasParameterFile) {
                    bool readable = IsParameterRead(par);
                    bool writable = IsParameterWrite(par);

                    subItem = new ExcelTableItem.ExcelTableSubItem();
                    // Image 0 marks parameters that can be read but not written.
                    if (readable && !writable)
                        subItem.ImageIndex = 0;
                    item.SubItems.Add(subItem);

                    subItem = new ExcelTableItem.ExcelTableSubItem();
                    // Unreadable values are grayed. Readable, writable values with their changed
                    // flag set are shown red until a successful single write clears the flag and
                    // restores the visual-style color.
                    if (!readable) {
                        subItem.UseVisualStyleForeColor = false;
                        subItem.ForeColor = Color.Gray;
                    } else {
                        if (writable && parameterChangedFlags[par.Group][par.Number]) {
                            subItem.UseVisualStyleForeColor = false;
                            subItem.ForeColor = Color.Red;
                        }
                    }
                    subItem.Text = settingValues[par.Group][par.Number];
                    item.SubItems.Add(subItem);
                } else {
                    subItem = new ExcelTableItem.ExcelTableSubItem();
                    item.SubItems.Add(subItem);

                    subItem = new ExcelTableItem.ExcelTableSubItem();
                    item.SubItems.Add(subItem);
                }

                subItem = new ExcelTableItem.ExcelTableSubItem();
                subItem.Text = InitialValues[par.Group][par.Number];
                item.SubItems.Add(subItem);

                subItem = new ExcelTableItem.ExcelTableSubItem();
                subItem.Text = Units[par.Group][par.Number];
                item.SubItems.Add(subItem);

                subItem = new ExcelTableItem.ExcelTableSubItem();
                subItem.Text = Ranges[par.Group][par.Number];
                item.SubItems.Add(subItem);

                excelTable1.Items.Add(item);
            }

            // If the list is still dropped down, focus moves to the table.
            if (cbGroup.DroppedDown)
                excelTable1.Focus();
        }

        /// <summary>
        /// Opens the inline editor on the clicked row. Clicks are ignored without a parameter file
        /// or while a communication is in progress. A pending edit that fails validation stops the
        /// move.
        /// </summary>
        private void excelTable1_MouseDown(object sender , MouseEventArgs e) {
            popManager.Hide();
            if (!hasParameterFile)
                return;
            if (communicationType != CommunicationType.None)
                return;

            // This is captured before validation so that a click on the row already being edited
            // can be recognized and ignored below.
            Parameter originalPar = settingValueTextBox.Parameter;
            if (settingValueTextBox.AssignParameter) {
                if (!ValidataSettingValue())
                    return;
            }

            ExcelTableHitTestInfo info = excelTable1.HitTest(e.Location);
            if (info.IsTitleRow)
                return;
            if (info.Item != null) {
                Parameter newPar = new Parameter(-1 , -1);
                // The row key is split at the first '-'. The part before it is matched against
                // ParameterGroupSymbols, and the part after it is the 1-based number, so a key
                // like X-12 becomes index 11. If no symbol matches, Group stays -1.
                int i = info.Item.Text.IndexOf('-');
                string symbol = info.Item.Text.Substring(0 , i);
                for (int j = 0; j < TotalParameterGroupNumber; j++) {
                    if (symbol == ParameterGroupSymbols[j]) {
                        newPar.Group = j;
                        break;
                    }
                }
                newPar.Number = int.Parse(info.Item.Text.Substring(i + 1 , info.Item.Text.Length - i - 1)) - 1;
                // Read-only parameters and those with an empty range text get no editor.
                if (!IsParameterWrite(newPar) || Ranges[newPar.Group][newPar.Number] == "")
                    return;
                if (originalPar.Group != -1 && newPar.Group == originalPar.Group && newPar.Number == originalPar.Number)
                    return;

                // Both values are kept: Parameter addresses the arrays, and ParameterIndex is the
                // table row that btnWriteSingleParameter_Click updates.
                settingValueTextBox.Parameter = newPar;
                settingValueTextBox.ParameterIndex = info.ItemIndex;
                ShowSettingValueTextBox(excelTable1.ScrollPosition);
                settingValueTextBox.Focus();
                // A decimal value is selected whole so typing replaces it. A hexadecimal value
                // gets the caret at the end.
                if (settingValueTextBox.ParameterType == NumericalType.Decimalism) {
                    settingValueTextBox.SelectionStart = 0;
                    settingValueTextBox.SelectionLength = settingValueTextBox.TextLength;
                } else {
                    settingValueTextBox.SelectionStart = settingValueTextBox.TextLength;
                }
            }
        }

        /// <summary>
        /// Keeps the open editor aligned with its row while scrolling. The negated new scroll value
        /// is passed as the vertical offset, matching the point form of excelTable1.ScrollPosition
        /// used by the mouse handler.
        /// </summary>
        private void excelTable1_ScrollBarScroll(object sender , ScrollEventArgs e) {
            if (settingValueTextBox.AssignParameter)
                ShowSettingValueTextBox(new Point(0 , -e.NewValue));
        }

        private void settingValueTextBox_ParameterChanged(object sender , EventArgs e) {
            UpdateSmallHelper();
        }

        /// <summary>
        /// The small helper shows only while the checkbox is ticked, the editor panel is visible
        /// and the edited parameter is hexadecimal. When the checkbox is off this handler does
        /// nothing, because ckSmallHelper_CheckedChanged has already hidden the helper.
        /// </summary>
        private void settingValuePanel_VisibleChanged(object sender , EventArgs e) {
            if (ckSmallHelper.Checked) {
                if (settingValuePanel.Visible) {
                    smallHelper.Visible = settingValueTextBox.ParameterType == NumericalType.Hexadecimal;
                } else {
                    smallHelper.Visible = false;
                }
            }
        }

        private void ckSmallHelper_CheckedChanged(object sender , EventArgs e) {
            if (ckSmallHelper.Checked) {
                if (settingValuePanel.Visible) {
                    smallHelper.Visible = settingValueTextBox.ParameterType == NumericalType.Hexadecimal;
                } else {
                    smallHelper.Visible = false;
                }
            } else {
                smallHelper.Visible = false;
            }
        }

        private void btnClose_Click(object sender , EventArgs e) {
            Close();
        }

        /// <summary>
        /// Owner-draws each tab header. Tabs 0 and 1 get their own background tint and an icon from
        /// imageList1 (images 3 and 4). Other tabs keep the default back color and no icon.
        /// </summary>
        private void tabControl1_DrawItem(object sender , DrawItemEventArgs e) {
            Color backColor = e.BackColor;
            Image img = null;
            switch (e.Index) {
                case 0:
                    backColor = Color.FromArgb(235 , 220 , 220);
                    img = imageList1.Images[3];
                    break;
                case 1:
                    backColor = Color.FromArgb(220 , 220 , 240);
                    img = imageList1.Images[4];
                    break;
                default:
                    break;
            }

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            Brush backBrush = new SolidBrush(backColor);
            try {
                e.Graphics.FillRectangle(backBrush , e.Bounds);
                // Text starts 18 pixels in, leaving room for the icon drawn 2 pixels from the left
                // edge and centered vertically. For example, a 16-pixel image in a 22-pixel tab
                // sits 3 pixels below the top.
                Rectangle textRect = e.Bounds;
                textRect.X += 18;
                textRect.Width -= 18;
                e.Graphics.DrawString(tabControl1.TabPages[e.Index].Text , e.Font , Brushes.Black , textRect , sf);

                if (img != null) {
                    e.Graphics.DrawImage(img , new Point(e.Bounds.Left + 2 , e.Bounds.Top + (e.Bounds.Height - img.Height) / 2));
                }
            } finally {
                // The brush and the StringFormat are created on every repaint, so both are
                // disposed here.
                if (backBrush != null)
                    backBrush.Dispose();
            }

            sf.Dispose();
        }

        /// <summary>
        /// Starts a full read from the driver. The inline editor is closed before timer1 starts.
        /// </summary>
        private void btnReadAllParameter_Click(object sender , EventArgs e) {
            popManager.Hide();
            communicationType = CommunicationType.ReadAllParameter;
            GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
            HideSettingValueTextBox();
            timer1.Start();
        }

        /// <summary>
        /// Writes the parameter being edited straight to the driver. Its Parameter, row index and
        /// number type are captured before validation runs.
        /// </summary>
        private void btnWriteSingleParameter_Click(object sender , EventArgs e) {
            popManager.Hide();
            Parameter par = settingValueTextBox.Parameter;
            int index = settingValueTextBox.ParameterIndex;
            bool isDecimalismSettingValue = settingValueTextBox.ParameterType == NumericalType.Decimalism;
            if (ValidataSettingValue()) {
                // Blocks the UI thread until any earlier asynchronous operation in
                // GlobalVariable.AsyncResult completes, so this write does not overlap it.
                if (GlobalVariable.AsyncResult != null && !GlobalVariable.AsyncResult.IsCompleted) {
                    GlobalVariable.AsyncResult.AsyncWaitHandle.WaitOne();
                }

                ExcelTableItem.ExcelTableSubItem subItem;

                // If the parameter's second attribute flag is set and Check_ServoOnStatus returns
                // true, nothing is sent. The edit is dropped by copying tempSettingValues back
                // into settingValues and the cell, the changed flag is cleared, and a warning is
                // shown.
                if (parameterAttributeFlags[par.Group][par.Number * 2 + 1] && Check_ServoOnStatus()) {
                    parameterChangedFlags[par.Group][par.Number] = false;
                    subItem = excelTable1.Items[index].SubItems[5];
                    subItem.UseVisualStyleForeColor = true;
                    subItem.Text = tempSettingValues[par.Group][par.Number];
                    settingValues[par.Group][par.Number] = tempSettingValues[par.Group][par.Number];
                    MessageBox.Show(GlobalVariable.MessageString[85] + '\n' + GlobalVariable.MessageString[86] ,
                        GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
                    return;
                }

                // The value is sent as four ASCII hex characters. A decimal entry is formatted
                // with X4 and cut to its last four characters: 300 gives 012C, and -1 gives
                // FFFFFFFF, which is cut to FFFF. A hexadecimal entry is sent as the first four
                // characters of its stored text.
                byte[] valueBytes = new byte[4];
                string valueStr = settingValues[par.Group][par.Number];
                int i;
                if (isDecimalismSettingValue) {
                    int valueInt = int.Parse(valueStr);
                    valueStr = valueInt.ToString("X4");
                    valueStr = valueStr.Substring(valueStr.Length - 4 , 4);
                }
                for (i = 0; i < 4; i++) {
                    valueBytes[i] = (byte)valueStr[i];
                }

                // The driver address is the parameter's position counted across groups. Groups 4
                // and up use axis 19 and count from group 4; lower groups use axis 3 and count
                // from group 0. For group 2, number 5, with groups 0 and 1 holding 30 and 40
                // parameters, the address is 75.
                int number = 0;
                int axis;
                if (par.Group >= 4) {
                    axis = 19;
                    for (i = 4; i < par.Group; i++)
                        number += ParameterNumbers[i];
                } else {
                    axis = 3;
                    for (i = 0; i < par.Group; i++)
                        number += ParameterNumbers[i];
                }
                
                // On success, the changed flag is cleared and the setting value cell returns to
                // the visual-style color. On failure, IsStopTickEvent is set while the error
                // message is shown and cleared after it closes.
                if (Communication.PCtoDSP(axis , number + par.Number , valueBytes , 0 , 4 , out errMsg)) {
                    parameterChangedFlags[par.Group][par.Number] = false;
                    subItem = excelTable1.Items[index].SubItems[5];
                    subItem.UseVisualStyleForeColor = true;
                } else {
                    GlobalVariable.IsStopTickEvent = true;
                    MessageBox.Show(
                        this ,
                        ParameterGroupSymbols[par.Group] + "-" + (par.Number + 1).ToString("D2") + " " +
                            GlobalVariable.MessageString[25] + "==>" + errMsg ,
                        GlobalVariable.MessageBoxTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);
                    GlobalVariable.IsStopTickEvent = false;
                }
            }
        }

        /// <summary>
        /// Validates any pending edit, then lets WriteParameterDlg choose between writing only
        /// changed parameters or all of them. The choice is recorded in communicationType before
        /// timer1 starts.
        /// </summary>
        private void btnWriteParameters_Click(object sender , EventArgs e) {
            popManager.Hide();

            if (settingValueTextBox.AssignParameter) {
                if (!ValidataSettingValue())
                    return;
            }
            using (WriteParameterDlg aDlg = new WriteParameterDlg()) {
                if (aDlg.ShowDialog() == DialogResult.OK) {
                    if (aDlg.IsWriteChangedParameter) {
                        communicationType = CommunicationType.WriteChangedParameter;
                    } else {
                        communicationType = CommunicationType.WriteAllParameter;
                    }
                    GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
                    timer1.Start();
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before starting the initial-value refresh, which uses the same
        /// communicationType and timer1 hand-off.
        /// </summary>
        private void btnRefreshInitialValue_Click(object sender , EventArgs e) {
            popManager.Hide();
            if (MessageBox.Show(this , GlobalVariable.MessageString[27] ,
                GlobalVariable.MessageBoxTitle , MessageBoxButtons.OKCancel , MessageBoxIcon.Question) == DialogResult.OK) {
                communicationType = CommunicationType.RefreshInitialValue;
                GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
                HideSettingValueTextBox();
                timer1.Start();
            }
        }
    }
}
