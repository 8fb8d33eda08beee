#define OLDPALIST
#define STANDMODE
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
//! \~English
//! \brief The namespace for all of function fomrs in GalvoNor in GalvoNor
namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// Parameter List.
    /// </summary>
#if STANDMODE
    internal partial class ParameterListForm : FunctionForm
    {
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (asyncResult == null)
            {
                int _pa42;
                asyncResult = parameterCommunicationDelegate.BeginInvoke(
                    communicationType,
                    out _pa42,
                    null,
                    null);
            }
            else
            {
                if (asyncResult.IsCompleted)
                {
                    timer1.Stop();
                    int _pa42;
                    if (parameterCommunicationDelegate.EndInvoke(out _pa42, asyncResult) == true)
                    {
                        switch (communicationType)
                        {
                            case CommunicationType.ReadAllParameter:
                                if (_pa42 == 117)
                                {
                                    IsShowHideParameter1 = true;
                                    IsShowHideParameter2 = false;
                                    _pa42 = 0;
                                }
                                else if (_pa42 == 232)
                                {
                                    IsShowHideParameter1 = true;
                                    IsShowHideParameter2 = true;
                                    GlobalVariable.bShowHide32bitState = true;
                                    _pa42 = 0;
                                }
                                else
                                {
                                    IsShowHideParameter1 = false;
                                    GlobalVariable.bShowHide32bitState = false;
                                }
                                if (CheckParameterSetValueRange(Ranges[0][41], tempSettingValues[0][41]) == false)
                                {
                                    tempSettingValues[0][41] = "0000";
                                }
                                pa42 = _pa42;
                                UpdateParameterContent(false);
                                break;
                            case CommunicationType.WriteChangedParameter:
                            case CommunicationType.WriteAllParameter:
                                for (int i = 0; i < excelTable1.Items.Count; i++)
                                {
                                    SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem item = excelTable1.Items[i].SubItems[(int)ParameterTableColumn.Value];
                                    if (item.UseVisualStyleForeColor == false)
                                    {
                                        if (item.ForeColor == Color.Red)
                                        {
                                            item.UseVisualStyleForeColor = true;
                                        }
                                    }
                                }
                                break;
                            case CommunicationType.RefreshInitialValue:
                                ProcessAfterRefreshInitialValue();
                                MessageBox.Show(this, GlobalVariable.MessageString[28], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            case CommunicationType.CompareParameter:
                                #region Compare Parameter
                                int basicParameterGroupCount = NormalParameterGroupNumber;
                                if (bShowHideParameter1)
                                {
                                    basicParameterGroupCount += HideParameterGroupNumber_1;
                                    if (bShowHideParameter2)
                                    {
                                        basicParameterGroupCount += HideParameterGroupNumber_2;
                                    }
                                }
                                int oldpa42 = pa42;
                                bool bPA41_117 = false;
                                bool bPA41_232 = false;
                                if (_pa42 == 117)
                                {
                                    bPA41_117 = true;
                                    _pa42 = 0;
                                }
                                else if (_pa42 == 232)
                                {
                                    bPA41_117 = true;
                                    bPA41_232 = true;
                                    _pa42 = 0;
                                }
                                pa42 = _pa42;

                                int compareSuccessCount = 0;
                                int compareFailedCount = 0;
                                StringBuilder strB = new StringBuilder(256);
                                for (int i = 0; i < basicParameterGroupCount; i++)
                                {
                                    bool bCompareGroup;
                                    if (i < NormalParameterGroupNumber)
                                    {
                                        bCompareGroup = true;
                                    }
                                    else if (i < 5)
                                    {
                                        bCompareGroup = bPA41_117;
                                    }
                                    else
                                    {
                                        bCompareGroup = bPA41_232;
                                    }
                                    for (int j = 0; j < ParameterNumbers[i]; j++)
                                    {
                                        string range = Ranges[i][j];
                                        if (range != "")
                                        {
                                            string szParameterNumber = string.Concat(ParameterGroupSymbols[i], "-", (j + 1).ToString("D2"), ":");
                                            if (bCompareGroup && IsParameterRead(new Parameter(i, j)))
                                            {
                                                if (settingValues[i][j] != tempSettingValues[i][j])
                                                {
                                                    #region Compare value is different
                                                    if (range[range.Length - 1] == 'h')
                                                    {
                                                        tbCompareMessage.AppendText(szParameterNumber + ("0x" + settingValues[i][j]).PadLeft(10) + " <==> " + ("0x" + tempSettingValues[i][j]).PadLeft(10) + Environment.NewLine);
                                                    }
                                                    else
                                                    {
                                                        tbCompareMessage.AppendText(szParameterNumber + settingValues[i][j].PadLeft(10) + " <==> " + tempSettingValues[i][j].PadLeft(10) + Environment.NewLine);
                                                    }
                                                    listCompareMsgCode.Add(-1);
                                                    compareSuccessCount++;
                                                    #endregion
                                                }
                                            }
                                            else
                                            {
                                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFailedNotRead", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                                                tbCompareMessage.AppendText(szParameterNumber + strB.ToString() + Environment.NewLine);
                                                strB.Remove(0, strB.Length);
                                                listCompareMsgCode.Add((int)CompareMessageCode.CompareFailedSingleNotRead);
                                                compareFailedCount++;
                                            }
                                        }
                                    }
                                }
                                if (compareSuccessCount != 0 || compareFailedCount != 0)
                                {
                                    tbCompareMessage.AppendText(Environment.NewLine);
                                    listCompareMsgCode.Add(-1);
                                }

                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFinished", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                                tbCompareMessage.AppendText(strB.ToString() + " ");
                                strB.Remove(0, strB.Length);
                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "DifferentNumber", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                                tbCompareMessage.AppendText(strB.ToString() + " " + compareSuccessCount + Environment.NewLine);
                                strB.Remove(0, strB.Length);
                                listCompareMsgCode.Add((int)CompareMessageCode.CompareFinished);
                                if (compareFailedCount != 0)
                                {
                                    GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFinished", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                                    string szOut = new string(' ', strB.Length + 1);
                                    strB.Remove(0, strB.Length);
                                    GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareFailedNumber", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                                    tbCompareMessage.AppendText(szOut + strB.ToString() + " " + compareFailedCount + Environment.NewLine);
                                    strB.Remove(0, strB.Length);
                                    listCompareMsgCode.Add((int)CompareMessageCode.CompareFailedNumber);
                                }
                                pa42 = oldpa42;
                                #endregion
                                break;
                        }
                    }
                    else
                    {
                        if (communicationType == CommunicationType.CompareParameter)
                        {
                            #region Compare Parameter communication failed

                            StringBuilder strB = new StringBuilder(256);
                            GlobalVariable.GetPrivateProfileString("ParameterListForm", "CompareCommunicationFailed", "", strB, strB.Capacity, GlobalVariable.LanguageFilePath);
                            tbCompareMessage.AppendText(strB.ToString() + Environment.NewLine);
                            strB.Remove(0, strB.Length);
                            listCompareMsgCode.Add((int)CompareMessageCode.CompareCommunicateFailed);
                            #endregion                            
                        }
                        else
                        {
                            if (communicationType == CommunicationType.WriteChangedParameter ||
                                communicationType == CommunicationType.WriteAllParameter)
                            {
                                //Rem the color changed some item should be write fail.
                                Parameter[] parArray = GetParameterArray();
                                if (GlobalVariable.ServoType == ServoTypes.SDB)
                                {
                                    // 與表格一樣略過 SDB 沒有的參數, 使索引對應表格的列
                                    parArray = Array.FindAll(parArray, par => !(par.Group == 0 && (par.Number == 3 || (par.Number >= 7 && par.Number <= 10) || (par.Number >= 14 && par.Number <= 37)))
                                        && !(par.Group == 2 && (par.Number == 13 || (par.Number >= 27 && par.Number <= 30))));
                                }
                                for (int i = 0; i < excelTable1.Items.Count; i++)
                                {
                                    SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem item = excelTable1.Items[i].SubItems[(int)ParameterTableColumn.Value];
                                    if (item.UseVisualStyleForeColor == false)
                                    {
                                        if (item.ForeColor == Color.Red && parameterChangedFlags[parArray[i].Group][parArray[i].Number] == false)
                                        {
                                            item.UseVisualStyleForeColor = true;
                                        }
                                    }
                                }
                            }
                            else if (communicationType == CommunicationType.RefreshInitialValue)
                            {
                                ProcessAfterRefreshInitialValue();
                            }
                            MessageBox.Show(this, errMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
                    communicationType = CommunicationType.None;
                    asyncResult = null;
                }
            }
        }


        private bool ParameterCommunication(CommunicationType type, out int _pa42)
        {
            _pa42 = pa42;
            switch (type)
            {
                case CommunicationType.ReadAllParameter:
                case CommunicationType.CompareParameter:
                    #region Read All Parameter or Compare All Parameter
                    {
                    byte[] data = new byte[4];
                    int reReadCount = 0;

                    int index = 0;
                    for (int i = 0; i < NormalParameterGroupNumber; i++)
                    {
                        for (int j = 0; j < ParameterNumbers[i]; j++)
                        {
                            if (Communication.DSPtoPC(3, index + j, data, 0, 4, out errMsg) == true)
                            {
                                bool bReRead = false;
                                for (int k = 0; k < 4; k++)
                                {
                                    if ((data[k] >= '0' && data[k] <= '9') || (data[k] >= 'A' && data[k] <= 'F'))
                                    {
                                    }
                                    else
                                    {
                                        if (++reReadCount > 3)
                                        {
                                            // 重新讀取3次仍含非十六進位字元
                                            errMsg = GlobalVariable.MessageString[3];
                                            return false;
                                        }
                                        j--;
                                        bReRead = true;
                                        break;
                                    }
                                }
                                if (!bReRead)
                                {
                                    reReadCount = 0;
                                    string range = Ranges[i][j];
                                    if (range == "")
                                    {
                                        tempSettingValues[i][j] = "";
                                    }
                                    else
                                    {
                                        if (range[range.Length - 1] == 'h')
                                        {
                                            tempSettingValues[i][j] = Encoding.ASCII.GetString(data);
                                        }
                                        else
                                        {
                                            tempSettingValues[i][j] = short.Parse(Encoding.ASCII.GetString(data), NumberStyles.HexNumber).ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (type == CommunicationType.ReadAllParameter)
                                {
                                    errMsg = GlobalVariable.MessageString[23] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                }
                                return false;
                            }
                        }
                        index += ParameterNumbers[i];
                    }
                    if (Communication.DSPtoPC(4, 17, data, 0, 4, out errMsg) == true)
                    {
                        if (data[0] == '0' && data[1] == '0' && data[2] == '0' && data[3] >= '0' && data[3] <= '6')
                        {
                            _pa42 = data[3] - '0';
                        }
                        else if (data[0] == '0' && data[1] == '0' && data[2] == '7' && data[3] == '5')
                        {
                            _pa42 = 117;
                        }
                        else if (data[0] == '0' && data[1] == '0' && data[2] == 'E' && data[3] == '8')
                        {
                            _pa42 = 232;
                        }
                        else
                        {
                            _pa42 = 0;
                        }
                    }
                    else
                    {
                        if (type == CommunicationType.ReadAllParameter)
                        {
                            errMsg = GlobalVariable.MessageString[23] + " " + ParameterGroupSymbols[3] + "-" + ParameterNumbers[3].ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                        }
                        return false;
                    }

                    if (_pa42 == 117 || _pa42 == 232)
                    {
                        int endGroupIdx = 5;
                        if (_pa42 == 232)
                        {
                            endGroupIdx = 8;
                        }
                        index = 0;
                        for (int i = 4; i < endGroupIdx; i++)
                        {
                            for (int j = 0; j < ParameterNumbers[i]; j++)
                            {
                                if (Communication.DSPtoPC(19, index + j, data, 0, 4, out errMsg) == true)
                                {
                                    bool bReRead = false;
                                    for (int k = 0; k < 4; k++)
                                    {
                                        if ((data[k] >= '0' && data[k] <= '9') || (data[k] >= 'A' && data[k] <= 'F'))
                                        {
                                        }
                                        else
                                        {
                                            j--;
                                            bReRead = true;
                                            break;
                                        }
                                    }
                                    if (!bReRead)
                                    {
                                        string range = Ranges[i][j];
                                        if (range == "")
                                        {
                                            tempSettingValues[i][j] = "";
                                        }
                                        else
                                        {
                                            if (range[range.Length - 1] == 'h')
                                            {
                                                tempSettingValues[i][j] = Encoding.ASCII.GetString(data);
                                            }
                                            else
                                            {
                                                tempSettingValues[i][j] = short.Parse(Encoding.ASCII.GetString(data), NumberStyles.HexNumber).ToString();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (type == CommunicationType.ReadAllParameter)
                                    {
                                        errMsg = GlobalVariable.MessageString[23] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                    }
                                    return false;
                                }
                            }
                            index += ParameterNumbers[i];
                        }
                    }
                    return true;
                    }
                #endregion
                case CommunicationType.WriteChangedParameter:
                    #region Write Changed Parameter
                    {
                        byte[] data = new byte[4];
                        string[] szSubAttachParameterChangedGroup = new string[4];
                        string[] szSubAttachParameterChangedNumber = new string[4];
                        int szSubAttachParameterChangedCount = 0;
                        string szSubAttachParameterChanged = "";
                        int index = 0;
                        for (int i = 0; i < NormalParameterGroupNumber; i++)
                        {
                            for (int j = 0; j < ParameterNumbers[i]; j++)
                            {
                                if (parameterChangedFlags[i][j])
                                {
                                    string range = Ranges[i][j];
                                    if (range != "")
                                    {
                                        if (parameterAttributeFlags[i][j * 2 + 1]
                                            && Check_ServoOnStatus())
                                        {
                                            parameterChangedFlags[i][j] = false;
                                            // 表格可能顯示其他群組或略過部分參數: 在畫面的執行緒中更新顯示此參數的列
                                            string rowText = ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2");
                                            string shownValue = tempSettingValues[i][j];
                                            BeginInvoke((MethodInvoker)delegate
                                            {
                                                foreach (SDAControl.ExcelTable.ExcelTableItem tableItem in excelTable1.Items)
                                                {
                                                    if (tableItem.Text == rowText)
                                                    {
                                                        SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem item = tableItem.SubItems[(int)ParameterTableColumn.Value];
                                                        item.UseVisualStyleForeColor = true;
                                                        item.Text = shownValue;
                                                    }
                                                }
                                            });
                                            settingValues[i][j] = tempSettingValues[i][j];
                                            switch (i)
                                            {
                                                case 0:
                                                    szSubAttachParameterChangedGroup[szSubAttachParameterChangedCount] = "PA";
                                                    break;
                                                case 1:
                                                    szSubAttachParameterChangedGroup[szSubAttachParameterChangedCount] = "PB";
                                                    break;
                                                case 2:
                                                    szSubAttachParameterChangedGroup[szSubAttachParameterChangedCount] = "PC";
                                                    break;
                                                default:
                                                    szSubAttachParameterChangedGroup[szSubAttachParameterChangedCount] = "PD";
                                                    break;
                                            }
                                            szSubAttachParameterChangedNumber[szSubAttachParameterChangedCount] = (j + 1).ToString();
                                            szSubAttachParameterChangedCount++;
                                        }
                                        else
                                        {
                                            string value = settingValues[i][j];
                                            if (range[range.Length - 1] == 'h')
                                            {
                                            }
                                            else
                                            {
                                                int iValue = 0;
                                                if (int.TryParse(value, out iValue) == false)
                                                    continue;
                                                value = iValue.ToString("X4");
                                                value = value.Substring(value.Length - 4, 4);
                                            }
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                for (int k = 0; k < 4; k++)
                                                {
                                                    data[k] = (byte)value[k];
                                                }
                                                if (Communication.PCtoDSP(3, index + j, data, 0, 4, out errMsg) == true)
                                                {
                                                    parameterChangedFlags[i][j] = false;
                                                    if (Properties.Settings.Default.CommunicationDevice == 1)
                                                    {
                                                        System.Threading.Thread.Sleep(1);
                                                    }
                                                }
                                                else
                                                {
                                                    errMsg = GlobalVariable.MessageString[26] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            index += ParameterNumbers[i];
                        }
                        if (szSubAttachParameterChangedCount > 0)
                        {
                            for (int i = 0; i < szSubAttachParameterChangedCount; i++)
                            {
                                szSubAttachParameterChanged = szSubAttachParameterChanged +
                                    szSubAttachParameterChangedGroup[i] + szSubAttachParameterChangedNumber[i] + " " +
                                    GlobalVariable.MessageString[89] + '\n' + '\n';
                            }
                            MessageBox.Show(szSubAttachParameterChanged +
                                GlobalVariable.MessageString[86],
                                GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #region Write up shown the parameter
                        if (bShowHideParameter1)
                        {
                            int endGroupIdx = 5;
                            if (bShowHideParameter2)
                            {
                                endGroupIdx = 8;
                            }

                            index = 0;
                            for (int i = 4; i < endGroupIdx; i++)
                            {
                                for (int j = 0; j < ParameterNumbers[i]; j++)
                                {
                                    if (parameterChangedFlags[i][j])
                                    {
                                        string range = Ranges[i][j];
                                        if (range != "")
                                        {
                                            string value = settingValues[i][j];
                                            if (range[range.Length - 1] == 'h')
                                            {
                                            }
                                            else
                                            {
                                                int iValue = 0;
                                                if (int.TryParse(value, out iValue) == false)
                                                    continue;
                                                value = iValue.ToString("X4");
                                                value = value.Substring(value.Length - 4, 4);
                                            }
                                            for (int k = 0; k < 4; k++)
                                            {
                                                data[k] = (byte)value[k];
                                            }
                                            if (Communication.PCtoDSP(19, index + j, data, 0, 4, out errMsg) == true)
                                            {
                                                parameterChangedFlags[i][j] = false;
                                                if (Properties.Settings.Default.CommunicationDevice == 1)
                                                {
                                                    System.Threading.Thread.Sleep(1);
                                                }
                                            }
                                            else
                                            {
                                                errMsg = GlobalVariable.MessageString[26] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                                return false;
                                            }
                                        }
                                    }
                                }
                                index += ParameterNumbers[i];
                            }
                        }
                        #endregion
                        return true;
                    }
                #endregion
                case CommunicationType.WriteAllParameter:
                    #region Write All Parameter
                    {
                        byte[] data = new byte[4];
                        int index = 0;
                        for (int i = 0; i < NormalParameterGroupNumber; i++)
                        {
                            for (int j = 0; j < ParameterNumbers[i]; j++)
                            {
                                string range = Ranges[i][j];
                                if (range != "" && IsParameterRead(new Parameter(i, j)) == true)
                                {
                                    string value = settingValues[i][j];
                                    if (range[range.Length - 1] == 'h')
                                    {
                                    }
                                    else
                                    {
                                        int iValue = 0;
                                        if (int.TryParse(value, out iValue) == false)
                                            continue;
                                        value = iValue.ToString("X4");
                                        value = value.Substring(value.Length - 4, 4);
                                    }
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        for (int k = 0; k < 4; k++)
                                        {
                                            data[k] = (byte)value[k];
                                        }
                                        if (Communication.PCtoDSP(3, index + j, data, 0, 4, out errMsg) == true)
                                        {
                                            parameterChangedFlags[i][j] = false;
                                            if (Properties.Settings.Default.CommunicationDevice == 1)
                                            {
                                                System.Threading.Thread.Sleep(1);
                                            }
                                        }
                                        else
                                        {
                                            errMsg = GlobalVariable.MessageString[26] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                            return false;
                                        }
                                    }
                                }
                            }
                            index += ParameterNumbers[i];
                        }
                        if (Check_ServoOnStatus())
                        {
                            MessageBox.Show(GlobalVariable.MessageString[87] + '\n' + GlobalVariable.MessageString[86], 
                            GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #region Write up shown the parameter
                        if (bShowHideParameter1)
                        {
                            int endGroupIdx = 5;
                            if (bShowHideParameter2)
                            {
                                endGroupIdx = 8;
                            }

                            index = 0;
                            for (int i = 4; i < endGroupIdx; i++)
                            {
                                for (int j = 0; j < ParameterNumbers[i]; j++)
                                {
                                    string range = Ranges[i][j];
                                    if (range != "" && IsParameterRead(new Parameter(i, j)) == true)
                                    {
                                        string value = settingValues[i][j];
                                        if (range[range.Length - 1] == 'h')
                                        {
                                        }
                                        else
                                        {
                                            int iValue = 0;
                                            if (int.TryParse(value, out iValue) == false)
                                                continue;
                                            value = iValue.ToString("X4");
                                            value = value.Substring(value.Length - 4, 4);
                                        }
                                        for (int k = 0; k < 4; k++)
                                        {
                                            data[k] = (byte)value[k];
                                        }
                                        if (Communication.PCtoDSP(19, index + j, data, 0, 4, out errMsg) == true)
                                        {
                                            parameterChangedFlags[i][j] = false;
                                            if (Properties.Settings.Default.CommunicationDevice == 1)
                                            {
                                                System.Threading.Thread.Sleep(1);
                                            }
                                        }
                                        else
                                        {
                                            errMsg = GlobalVariable.MessageString[26] + " " + ParameterGroupSymbols[i] + "-" + (j + 1).ToString("D2") + " " + GlobalVariable.MessageString[11] + "==>" + errMsg;
                                            return false;
                                        }
                                    }
                                }
                                index += ParameterNumbers[i];
                            }
                        }
                        #endregion
                        return true;
                    }
                #endregion
                case CommunicationType.RefreshInitialValue:
                    #region Refresh Initial Value

                    if (Check_ServoOnStatus())
                    {
                        errMsg = GlobalVariable.MessageString[88] + '\n' + GlobalVariable.MessageString[86] + errMsg;
                        return false;
                    }

                    byte[] tmpArr =
                    { 0x31, 0x45, 0x41, 0x35 };
                    if (Communication.PCtoDSP(6, 33, tmpArr, 0,
                        4, out errMsg) == true)
                    {
                        for (int i = 0; i < NormalParameterGroupNumber; i++)
                        {
                            for (int j = 0; j < ParameterNumbers[i]; j++)
                            {
                                if (IsParameterRead(new Parameter(i, j)) == true)
                                {
                                    parameterChangedFlags[i][j]
                                        = settingValues[i][j] != InitialValues[i][j];
                                }
                            }
                        }
                        //delay 1.5s
                        Thread.Sleep(1500);
                    }
                    else
                    {
                        errMsg = GlobalVariable.MessageString[77] + "==>" + errMsg;
                        return false;
                    }
                    return true;
                #endregion
            }
            return false;
        }

        private void UpdateParameterContent(bool bOpenFile)
        {
            int basicParameterGroupCount = NormalParameterGroupNumber;
            if (bShowHideParameter1)
            {
                basicParameterGroupCount += HideParameterGroupNumber_1;
                if (bShowHideParameter2)
                {
                    basicParameterGroupCount += HideParameterGroupNumber_2;
                }
            }

            for (int i = 0; i < basicParameterGroupCount; i++)
            {
                for (int j = 0; j < ParameterNumbers[i]; j++)
                {
                    settingValues[i][j] = tempSettingValues[i][j];
                }
            }

            Parameter[] parArray = GetParameterArray();

            if (bOpenFile)
            {
                //	Open File, Set everything changed.
                for (int i = 0; i < basicParameterGroupCount; i++)
                {
                    parameterChangedFlags[i].SetAll(true);
                }
                int Index = 0;
                for (int i = 0; i < parArray.Length; i++)
                {
                    if (GlobalVariable.ServoType == ServoTypes.SDB
                        && ((
                        parArray[i].Group == 0 &&
                        (parArray[i].Number == 3 || (parArray[i].Number >= 7 && parArray[i].Number <= 10) || (parArray[i].Number >= 14 && parArray[i].Number <= 37))) ||
                        (
                        parArray[i].Group == 2 &&
                        (parArray[i].Number == 13 || (parArray[i].Number >= 27 && parArray[i].Number <= 30)))))
                    {
                        continue;
                    }

                    excelTable1.Items[Index].SubItems[(int)ParameterTableColumn.Attribute].ImageIndex = -1;
                    SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem item = excelTable1.Items[Index].SubItems[(int)ParameterTableColumn.Value];
                    item.UseVisualStyleForeColor = false;
                    item.ForeColor = Color.Red;
                    item.Text = settingValues[parArray[i].Group][parArray[i].Number];
                    Index++;
                }
            }
            else
            {
                for (int i = 0; i < basicParameterGroupCount; i++)
                {
                    parameterChangedFlags[i].SetAll(false);
                }

                int Index = 0;
                for (int i = 0; i < parArray.Length; i++)
                {
                    if (GlobalVariable.ServoType == ServoTypes.SDB
                        && ((
                        parArray[i].Group == 0 &&
                        (parArray[i].Number == 3 || (parArray[i].Number >= 7 && parArray[i].Number <= 10) || (parArray[i].Number >= 14 && parArray[i].Number <= 37))) ||
                        (
                        parArray[i].Group == 2 &&
                        (parArray[i].Number == 13 || (parArray[i].Number >= 27 && parArray[i].Number <= 30)))))
                    {
                        continue;
                    }

                    bool bIsParameterRead = IsParameterRead(new Parameter(parArray[i].Group, parArray[i].Number));
                    bool bIsParameterWrite = IsParameterWrite(new Parameter(parArray[i].Group, parArray[i].Number));

                    if (bIsParameterRead == true && bIsParameterWrite == false)
                    {
                        excelTable1.Items[Index].SubItems[(int)ParameterTableColumn.Attribute].ImageIndex = 0;
                    }
                    else
                    {
                        excelTable1.Items[Index].SubItems[(int)ParameterTableColumn.Attribute].ImageIndex = -1;
                    }
                    SDAControl.ExcelTable.ExcelTableItem.ExcelTableSubItem item = excelTable1.Items[Index].SubItems[(int)ParameterTableColumn.Value];
                    {
                        if (bIsParameterRead == false)
                        {
                            item.UseVisualStyleForeColor = false;
                            item.ForeColor = Color.Gray;
                        }
                        else
                        {
                            item.UseVisualStyleForeColor = true;
                        }
                    }

                    item.Text = settingValues[parArray[i].Group][parArray[i].Number];
                    Index++;
                }
            }
            HasParameterFile = true;
            HideSettingValueTextBox();
            excelTable1.ScrollPosition = Point.Empty;
        }

        private bool IsParameterWrite(Parameter number)
        {
            switch (pa42)
            {
                case 0:
                    return true;
                case 1:
                    if (number.Group == 3)
                    {
                        return false;
                    }
                    return true;
                case 2:
                    if (number.Group <= 1)
                    {
                        return true;
                    }
                    return false;
                case 3:
                case 4:
                    if (number.Group == 0)
                    {
                        return true;
                    }
                    return false;
                case 5:
                case 6:
                    if (number.Group == 0 && number.Number == 41)
                    {
                        return true;
                    }
                    return false;
                default:
                    return true;
            }
        }

        private bool IsParameterRead(Parameter number)
        {
            switch (pa42)
            {
                case 0:
                case 4:
                case 5:
                    return true;
                case 1:
                    if (number.Group == 3)
                    {
                        return false;
                    }
                    return true;
                case 2:
                    if (number.Group <= 1)
                    {
                        return true;
                    }
                    return false;
                case 3:
                case 6:
                    if (number.Group == 0)
                    {
                        return true;
                    }
                    return false;
                default:
                    return true;
            }
        }

        private Parameter[] GetParameterArray()
        {
            Parameter[] parameterArray = null;
            if (curParGroupIndex < NormalParameterGroupNumber)
            {
                parameterArray = new Parameter[ParameterNumbers[curParGroupIndex]];
                for (int i = 0; i < parameterArray.Length; i++)
                {
                    parameterArray[i] = new Parameter(curParGroupIndex, i);
                }
            }
            else if (curParGroupIndex >= basicParameterGroupNumber)
            {
                int pidx = curParGroupIndex - basicParameterGroupNumber + 4;
                parameterArray = new Parameter[ParameterNumbers[pidx]];
                for (int i = 0; i < parameterArray.Length; i++)
                {
                    parameterArray[i] = new Parameter(pidx, i);
                }
            }
            else
            {
                switch (curParGroupIndex)
                {
                    case 4:
                        return VelocityParameters;
                    case 5:
                        return TorqueParameters;
                    case 6:
                        return PositionParameters;
                    case 7:
                        return SuppressParameters;
                    case 8:
                        return GainParameters;
                    case 9:
                        return IOPinParameters;
                    case 10:
                        return CommunicationParameters;
                    case 11:
                        return MonitorParameters;
                    case 12:
                        return OtherParameters;
                }
            }
            return parameterArray;
        }
        private void HideSettingValueTextBox()
        {
            settingValuePanel.Visible = false;
            settingValueTextBox.Parameter = new Parameter(-1, -1);
            btnWriteSingleParameter.Enabled = false;
        }
    }
#endif
}
