/*
 * Reloads every localized string for the parameter list form from the language INI file and
 * applies it to the toolbar, status bar, group combo box, table headers, description column,
 * helper panel and message window. It also rebuilds the open-file and compare message boxes in the
 * new language by replaying the stored message codes against the old text lines. The online,
 * offline and continuing-communication hooks enable or disable the read, write and file buttons.
 * Closing the form detaches the print handlers and waits for any pending asynchronous
 * communication, and creating a new file resets the setting values to the initial values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SDAClass;
using System.Drawing.Printing;
using CustomPopManager;

namespace GalvoNor.FunctionDlg
{
    //参数窗体
    internal partial class ParameterListForm : FunctionForm
    {
        #region 方法：窗体的构造和外部调用函数、显示问题
        //改变语言
        public override void LanguageChanged(string filePath)
        {
            // The base call runs first, so titleName is read from this.Text only after the base
            // class has finished its own language update.
            base.LanguageChanged(filePath);

            // titleName keeps the title without the file name, and the file name is appended only
            // to this.Text. tbNewParameterFile_Click later restores this bare title.
            titleName = this.Text;
            if (parameterFileName != "")
                this.Text = titleName + "-" + parameterFileName;
            // 设置 ToolStrip 控件按钮和状态栏
            StringBuilder strB = new StringBuilder(256);
            // The ToolStrip item's Name is the INI key. Items whose ToolTipText is null are left
            // as they are.
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                if (item.ToolTipText != null)
                {
                    // One 256-character StringBuilder is reused for every lookup, and its Capacity
                    // is passed as the size limit. It is emptied after each read so that the next
                    // lookup starts with a blank buffer.
                    GlobalVariable.GetPrivateProfileString("ParameterListForm", item.Name, "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                    item.ToolTipText = strB.ToString();
                    strB.Remove(0, strB.Length);
                }
            }
            foreach (ToolStripItem sItem in statusStrip1.Items)
            {
                // Status bar items use their Tag as the INI key instead of their Name. An item
                // whose Tag is not a string keeps its current text.
                string key = sItem.Tag as string;
                if (key != null)
                {
                    GlobalVariable.GetPrivateProfileString("ParameterListForm", key, "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                    sItem.Text = strB.ToString();
                    strB.Remove(0, strB.Length);
                }
            }

            // The column captions are stored in fields so the table headers can be relabeled
            // further down.
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Parameter", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strParameter = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Symbol", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strSymbol = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Description", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strDescription = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "SetValue", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strSetValue = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "InitialValue", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strInitialValue = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Unit", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strUnit = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Range", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strRange = strB.ToString();
            strB.Remove(0, strB.Length);


            // Each description key is the group symbol followed by the index. For example, if a
            // group's symbol were "X", its entry 5 would be read from key "X5" into
            // Descriptions[i][5]. Every group up to TotalParameterGroupNumber is covered, each
            // with ParameterNumbers[i] entries.
            for (int i = 0; i < TotalParameterGroupNumber; i++)
                for (int j = 0; j < ParameterNumbers[i]; j++)
                {
                    GlobalVariable.GetPrivateProfileString("ParameterDescription", ParameterGroupSymbols[i] + j, "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                    Descriptions[i][j] = strB.ToString();
                    strB.Remove(0, strB.Length);
                }

            // Clearing the items loses the current selection, so it is saved here and set again
            // once the items have been re-added in the same order.
            int selectedIndex = this.cbGroup.SelectedIndex;
            cbGroup.Items.Clear();
            // The basic groups come first in the combo box, read from keys ParameterGroup0 through
            // ParameterGroup(basicParameterGroupNumber-1).
            for (int i = 0; i < basicParameterGroupNumber; i++)
            {
                GlobalVariable.GetPrivateProfileString("ParameterListForm", "ParameterGroup" + i, "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                cbGroup.Items.Add(strB.ToString());
                strB.Remove(0, strB.Length);
            }
            // All four hidden group names are always read into HideParameterGroupNames, whether or
            // not they are shown.
            int TempParameterNumber = 4;
            for (int i = 0; i < TempParameterNumber; i++)                                                                               // 添加非量产机隐藏参数组
            {
                GlobalVariable.GetPrivateProfileString("ParameterListForm", "HideParameterGroup" + i, "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                HideParameterGroupNames[i] = strB.ToString();
                strB.Remove(0, strB.Length);
            }
            // Hidden groups are added in two tiers. bShowHideParameter1 adds only name 0, and
            // bShowHideParameter2 adds names 1 to 3, but only when tier 1 is also on. With both
            // flags true, the combo box holds the basic groups plus four more.
            if (bShowHideParameter1)
            {
                for (int i = 0; i < 1; i++)
                {
                    cbGroup.Items.Add(HideParameterGroupNames[i]);
                }
                if (bShowHideParameter2)
                {
                    for (int i = 1; i < TempParameterNumber; i++)                                                                               // 添加非量产机隐藏参数组
                    {
                        cbGroup.Items.Add(HideParameterGroupNames[i]);
                    }
                }
            }
            cbGroup.SelectedIndex = selectedIndex;

            // Headers are relabeled only once the table has columns. Columns 3 to 5 are not
            // retitled here.
            if (excelTable1.Columns.Count > 0)
            {
                excelTable1.Columns[0].Text = strParameter;
                excelTable1.Columns[1].Text = strSymbol;
                excelTable1.Columns[2].Text = strDescription;
                excelTable1.Columns[6].Text = strSetValue;
                excelTable1.Columns[7].Text = strInitialValue;
                excelTable1.Columns[8].Text = strUnit;
                excelTable1.Columns[9].Text = strRange;

                // itemIndex counts only the rows that are written to, so it advances separately
                // from i. A skipped parameter uses up no row index.
                Parameter[] arrParameter = GetParameterArray();
                int itemIndex = 0;
                for (int i = 0; i < arrParameter.Length; i++)
                {
                    Parameter para = arrParameter[i];
                    // For the SDB servo type, these parameters are skipped: group 0 numbers 3, 7
                    // to 10 and 14 to 37, and group 2 numbers 13 and 27 to 30. For example, group
                    // 0 number 8 is skipped, while group 0 number 11 receives a description.
                    if (GlobalVariable.ServoType == ServoTypes.SDB && ((para.Group == 0 && (para.Number == 3 || (para.Number >= 7 && para.Number <= 10) || (para.Number >= 14 && para.Number <= 37)))
                        || (para.Group == 2 && (para.Number == 13 || (para.Number >= 27 && para.Number <= 30)))))
                        continue;
                    // The description goes into sub-item 1 of the row, taken from Descriptions by
                    // the parameter's group and number.
                    excelTable1.Items[itemIndex++].SubItems[1].Text = Descriptions[para.Group][para.Number];
                }
            }

            // The helper panel's title is set, and then UpdateSmallHelper refreshes the panel's
            // content.
            GlobalVariable.GetPrivateProfileString("ParameterHelper", "HelperTitle", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            smallHelper.Text = strB.ToString();            //参数介绍标签框标题
            strB.Remove(0, strB.Length);
            UpdateSmallHelper();

            GlobalVariable.GetPrivateProfileString("ParameterListForm", "OpenFileToolTipText", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            tabPage1.ToolTipText = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareParameterToolTipText", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            tabPage2.ToolTipText = strB.ToString();
            strB.Remove(0, strB.Length);

            GlobalVariable.GetPrivateProfileString("ParameterListForm", "MessageForm", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            popManager.Text = strB.ToString();  //消息窗口标题
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "TSbtnHide", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            popManager.HideToopTipText = strB.ToString();    //隐藏消息窗口闭的消息
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "TSbtnAnchor", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            popManager.AutoHideToopTipText = strB.ToString();    //自动隐藏消息窗口闭的消息
            strB.Remove(0, strB.Length);

            // These read-result and error texts are stored in fields so the open-file message
            // rebuild below uses the new language.
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "NotShlinFile", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strNotCyvalorFile = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ReadEnd", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strReadEnd = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ReadFailed", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strReadFailed = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "FilePath", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strFilePath = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "StartRead", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strStartRead = strB.ToString();
            strB.Remove(0, strB.Length);

            GlobalVariable.GetPrivateProfileString("ParameterListForm", "Exception", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strException = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "HeadetInfoNotMatch", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strHeadetInfoNotMatch = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ParameterRepeat", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strParameterRepeat = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "HexFormatFalse", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strHexFormatFalse = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "DecFormatFalse", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strDecFormatFalse = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ParameterOverRange", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strParameterOverRange = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ParameterLack", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strParameterLack = strB.ToString();
            strB.Remove(0, strB.Length);

            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ExcelNotExe", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strExcelNotExe = strB.ToString();
            strB.Remove(0, strB.Length);

            GlobalVariable.GetPrivateProfileString("ParameterListForm", "BuildExcelSheetFailed", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strBuildExcelSheetFailed = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CellBlankSpace", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strCellBlankSpace = strB.ToString();
            strB.Remove(0, strB.Length);
            GlobalVariable.GetPrivateProfileString("ParameterListForm", "WordNotExe", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
            strWordNotExe = strB.ToString();
            strB.Remove(0, strB.Length);

            #region 获取参数文件读取的出错信息写入文本框

            if (tbOpenFileMessage.Text != "")
            {
                string[] txtBoxLines = tbOpenFileMessage.Lines;
                tbOpenFileMessage.Text = "";
                tbOpenFileMessage.AppendText(strFilePath + Environment.NewLine);
                tbOpenFileMessage.AppendText(txtBoxLines[1] + Environment.NewLine + Environment.NewLine);
                tbOpenFileMessage.AppendText(strStartRead + Environment.NewLine + Environment.NewLine);
                int i = 0;
                foreach (int code in listOpenMsgCode)
                {
                    switch (code)
                    {
                        // The read-complete text is preceded by a blank line unless it is the only
                        // code in the list.
                        case 0:  //读取参数文件完成
                            if (listOpenMsgCode.Count != 1)
                                tbOpenFileMessage.AppendText(Environment.NewLine + strReadEnd);
                            else
                                tbOpenFileMessage.AppendText(strReadEnd);
                            break;
                        case 1:   //读取参数文件出错
                            tbOpenFileMessage.AppendText(Environment.NewLine + strReadFailed);
                            break;
                        case 2:   //读取参数文件出错,找不到指定文件
                            // Codes 2, 3, 4, 9, 10 and 12 report whole-file failures, and each
                            // ends with the read-failed text.
                            tbOpenFileMessage.AppendText(strNotCyvalorFile + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 3:
                            // In the layout this rebuild writes for code 3, the last line is the
                            // read-failed text, the one before it is blank, and the third from
                            // last holds the exception detail. That is why Length - 3 is reused.
                            tbOpenFileMessage.AppendText(strException + Environment.NewLine + txtBoxLines[txtBoxLines.Length - 3]
                            + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 4:
                            tbOpenFileMessage.AppendText(strHeadetInfoNotMatch + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 5:
                            // A per-parameter line keeps its text up to and including the first
                            // ':' and swaps the rest for the localized message. For example, "A:
                            // old text" becomes "A: " followed by strParameterRepeat.
                            tbOpenFileMessage.AppendText((txtBoxLines[i + 5].Substring(0, txtBoxLines[i + 5].IndexOf(':') + 1) + " " + strParameterRepeat + Environment.NewLine));
                            break;
                        case 6:
                            tbOpenFileMessage.AppendText((txtBoxLines[i + 5].Substring(0, txtBoxLines[i + 5].IndexOf(':') + 1) + " " + strHexFormatFalse + Environment.NewLine));
                            break;
                        case 7:
                            tbOpenFileMessage.AppendText((txtBoxLines[i + 5].Substring(0, txtBoxLines[i + 5].IndexOf(':') + 1) + " " + strDecFormatFalse + Environment.NewLine));
                            break;
                        case 8:
                            string temp = txtBoxLines[i + 5];
                            // Codes 8 and 11 also carry over the part from the first '(' to the
                            // first ')' inclusive. For example, "A: old (0~100)" becomes "A: " +
                            // message + " (0~100)".
                            int startIndex = temp.IndexOf('(');
                            int length = temp.IndexOf(')') - startIndex + 1;
                            tbOpenFileMessage.AppendText((temp.Substring(0, temp.IndexOf(':') + 1) + " " + strParameterOverRange + " " + temp.Substring(startIndex, length) + Environment.NewLine));
                            break;
                        case 9:
                            tbOpenFileMessage.AppendText(strParameterLack + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 10:
                            tbOpenFileMessage.AppendText(strExcelNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 12:
                            tbOpenFileMessage.AppendText(strWordNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                            break;
                        case 11:
                            string temp1 = txtBoxLines[i + 5];
                            int startIndex1 = temp1.IndexOf('(');
                            int length1 = temp1.IndexOf(')') - startIndex1 + 1;
                            tbOpenFileMessage.AppendText((temp1.Substring(0, temp1.IndexOf(':') + 1) + " " + strCellBlankSpace + " " + temp1.Substring(startIndex1, length1) + Environment.NewLine));
                            break;
                    }
                    // i advances for every code, including codes that do not read an old line, so
                    // it stays aligned with the line positions.
                    i++;
                }
            }
            #endregion

            #region 获取比较参数的相关出错信息写入文本框

            // In the compare box, each code is matched to the old line at the same index i, with
            // no header offset.
            if (tbCompareMessage.Text != "")
            {
                string[] txtBoxLines = tbCompareMessage.Lines;
                tbCompareMessage.Text = "";
                int i = 0;
                foreach (int code in listCompareMsgCode)
                {
                    switch (code)
                    {
                        case -1:
                            // Code -1 lines are copied over unchanged rather than retranslated.
                            tbCompareMessage.AppendText(txtBoxLines[i] + Environment.NewLine);
                            break;
                        case 0:    // 开始比较参数
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "ParameterCompareStart", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                        case 1: //表示和驱动器的默认参数进行比较
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareDefaultValue", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                        case 2: //表示和驱动器的当前参数进行比较
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareCurrentValue", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                        // The localized finished caption and the difference label are written
                        // first. The count is then taken from after the first ':' of the old line.
                        // If that line has no ':', only a line break is added.
                        case (int)CompareMessageCode.CompareFinished:
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFinished", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + " ");
                            strB.Remove(0, strB.Length);
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "DifferentNumber", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString());
                            strB.Remove(0, strB.Length);
                            String temp = txtBoxLines[i];
                            int k = temp.IndexOf(':');
                            if (k != -1)
                            {
                                temp = temp.Substring(k + 1, temp.Length - k - 1);
                                tbCompareMessage.AppendText(temp + Environment.NewLine);
                            }
                            else
                                tbCompareMessage.AppendText(Environment.NewLine);
                            break;
                        case 4:
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "StartReadDriverParameter", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                        // The old text up to and including the first ':' is kept, and the
                        // localized not-read text is appended after it.
                        case (int)CompareMessageCode.CompareFailedSingleNotRead:
                            String temp1 = txtBoxLines[i];
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFailedNotRead", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(temp1.Substring(0, temp1.IndexOf(':') + 1) + strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                        case (int)CompareMessageCode.CompareFailedNumber:
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFinished", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            // The indent is one space longer than the CompareFinished caption,
                            // matching the caption plus the space written after it in the finished
                            // case. For a caption of length L, both labels then start at column
                            // L+1 and line up.
                            String empty = new string(' ', strB.Length + 1);
                            strB.Remove(0, strB.Length);
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFailedNumber", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(empty + strB.ToString());
                            strB.Remove(0, strB.Length);
                            String temp2 = txtBoxLines[i];
                            int i1 = temp2.IndexOf(':');
                            if (i1 != -1)
                            {
                                temp2 = temp2.Substring(i1 + 1, temp2.Length - i1 - 1);
                                tbCompareMessage.AppendText(temp2 + Environment.NewLine);
                            }
                            else
                                tbCompareMessage.AppendText(Environment.NewLine);
                            break;
                        case (int)CompareMessageCode.CompareCommunicateFailed:
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareCommunicationFailed", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            break;
                    }
                    i++;
                }
            }
            #endregion
        }

        public override void OnlineModeChanged(bool bOnline)
        {
            base.OnlineModeChanged(bOnline);

            // When online, reading and refreshing the initial values are always allowed. Single
            // write follows settingValueTextBox.AssignParameter, and bulk write needs a loaded
            // parameter file.
            if (bOnline)
            {
                btnReadAllParameter.Enabled = tbReadAllParameter.Enabled = true;
                btnWriteSingleParameter.Enabled = settingValueTextBox.AssignParameter;      //Enabled
                btnWriteParameters.Enabled = tbWriteParameters.Enabled = hasParameterFile;  //Enabled
                btnRefreshInitialValue.Enabled = true; ;
            }
            else
            {
                // When offline, all four communication actions are disabled.
                btnReadAllParameter.Enabled = tbReadAllParameter.Enabled = false;
                btnWriteSingleParameter.Enabled = false;
                btnWriteParameters.Enabled = tbWriteParameters.Enabled = false;
                btnRefreshInitialValue.Enabled = false;
            }
        }
        /// <summary>
        /// While continuous communication runs, the form acts as offline and also locks new, open
        /// and save.
        /// </summary>
        public override void ContinuingCommunicationFlagIsSet()
        {
            base.ContinuingCommunicationFlagIsSet();
            OnlineModeChanged(false);
            tbNewParameterFile.Enabled = tbOpenParameterFile.Enabled = tbSaveParameterFile.Enabled = false;
        }
        /// <summary>
        /// When the flag clears, the online state is applied again. Save is allowed only when a
        /// parameter file is loaded.
        /// </summary>
        public override void ContinuingCommunicationFlagIsCleared()
        {
            base.ContinuingCommunicationFlagIsCleared();
            OnlineModeChanged(true);
            tbNewParameterFile.Enabled = tbOpenParameterFile.Enabled = true;
            tbSaveParameterFile.Enabled = hasParameterFile;
        }
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // The three print handlers are detached so that later printing through PrintDocument
            // no longer calls into this closed form.
            PrintDocument.BeginPrint -= new PrintEventHandler(PrintDocument_BeginPrint);
            PrintDocument.PrintPage -= new PrintPageEventHandler(PrintDocument_PrintPage);
            PrintDocument.EndPrint -= new PrintEventHandler(PrintDocument_EndPrint);

            // If a communication was in progress, EndInvoke blocks until the asynchronous delegate
            // call finishes. After that, the timer is stopped and the main form's
            // continuing-communication flag is cleared.
            if (communicationType != CommunicationType.None)
            {
                if (asyncResult != null)
                {
                    int result; // The BeginInvoke method that initiated this call does not return a value.
                    parameterCommunicationDelegate.EndInvoke(out result, asyncResult);
                }
                timer1.Stop();
                GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
            }
        }
        #endregion

        #region 事件处理函数
        //新建函数
        private void tbNewParameterFile_Click(object sender, EventArgs e)
        {
            // When a file is loaded, the user is asked first. Cancel aborts, Yes saves and aborts
            // if the save fails, and No discards the current data.
            if (hasParameterFile)
            {
                DialogResult result = MessageBox.Show(this, GlobalVariable.MessageString[20],
                    GlobalVariable.MessageBoxTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel || (result == DialogResult.Yes && !SaveParameterFile()))  //choose cancel or save failed will return
                    return;
            }


            // Only the first NormalParameterGroupNumber groups are reset, by copying InitialValues
            // into tempSettingValues.
            for (int i = 0; i < NormalParameterGroupNumber; i++)
                for (int j = 0; j < ParameterNumbers[i]; j++)
                    tempSettingValues[i][j] = InitialValues[i][j];
            //初始化隐藏区1数据
            IsShowHideParameter1 = false;
            pa42 = 0;

            //初始化界面数据
            UpdateParameterContent(true);
            // An empty parameterFileName makes LanguageChanged show the bare title, the same title
            // that is set here.
            parameterFileName = "";  //标题显示
            this.Text = titleName;
        }
        #endregion
    }
}
