/*
 * Loads parameter settings from a file the user picks and puts them into the form's working
 * arrays. The file's extension chooses one of four readers: a binary .par reader, a line-based
 * .txt parser, and Excel .xls and Word .doc readers that drive the Office applications through
 * late-bound COM calls. Each reader first checks a signature or a header block, then fills
 * tempSettingValues group by group, mostly through SettingValueFromOpenParameterFile. Along the
 * way it records outcome codes in listOpenMsgCode and readable text in tbOpenFileMessage. The
 * display and window title are refreshed from the loaded values only when a reader sets readOk,
 * and code 0 is then added as the last entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;

namespace GalvoNor.FunctionDlg
{
    partial class ParameterListForm : FunctionForm
    {

        //----------------------------------------------------------------------------
        private void tbOpenParameterFile_Click(object sender, EventArgs e)
        {

            //--- 功能描述 ---
            //開啟檔案 (僅適用於當前網頁)

            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {

                // Starting with an empty file name means no entry is preselected. The order of
                // this filter fixes the 1-based FilterIndex values that are saved and restored
                // below: 1 is .par, 2 is .xls and 3 is .txt.
                openFileDialog1.FileName = string.Empty;
                openFileDialog1.Filter = "Parameter File (*.par)|*.par|Excel File (*.xls)|*.xls|Text File (*.txt)|*.txt";
                // RestoreDirectory puts the process working directory back after the dialog
                // closes. The last folder the user chose is remembered separately, through the
                // settings read below.
                openFileDialog1.RestoreDirectory = true; //--- 可記住上次開啟的路徑 (但似乎會被顯示中的資料夾路徑唄蓋過)

                // The saved folder is used only if it still exists. A folder that has been deleted
                // or renamed since the last session is ignored, and the dialog opens in its
                // default location.
                string lastDirectory = GalvoNor.Properties.Settings.Default.OpenParameterFileDirectory;
                if (Directory.Exists(lastDirectory) == true)
                {
                    openFileDialog1.InitialDirectory = lastDirectory; //--- 上次開啟時所在目錄
                }

                // Reselects the file type used last time. Because the index is 1-based, a stored
                // value of 2 preselects the Excel filter.
                openFileDialog1.FilterIndex = GalvoNor.Properties.Settings.Default.OpenParameterFileTypeIndex; //--- 上次開啟時的檔案類型

                // Cancelling the dialog ends the handler without touching settings, messages,
                // parameter arrays or the title.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // Folder and filter are saved before the file is read, so they are remembered
                    // even if the read fails later.
                    GalvoNor.Properties.Settings.Default.OpenParameterFileDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                    GalvoNor.Properties.Settings.Default.OpenParameterFileTypeIndex = openFileDialog1.FilterIndex;
                    GalvoNor.Properties.Settings.Default.Save();

                    // Lower-casing lets the switch match whatever case the name uses, so
                    // "SETTINGS.PAR" gives ".par". An extension that matches no case leaves readOk
                    // false, and nothing after the switch changes anything.
                    string fileExtension = Path.GetExtension(openFileDialog1.FileName);
                    fileExtension = fileExtension.ToLower();

                    //--- 清空顯示訊息 ---
                    tbOpenFileMessage.Text = "";

                    //--- 或許是為了避免開啟檔案完畢時才輸出訊息，因而拖慢了處理時間，所以將輸出訊息到另一暫存 List，待開啟結束時再顯示 ---
                    listOpenMsgCode.Clear();

                    // The pop-up is raised before any reading starts, so it is already up during
                    // the slow COM-based Excel and Word reads. The first tab is selected before
                    // the path and start messages are written.
                    popManager.Show(); //--- 先強迫跳出 PopWindow，以提示使用者開啟檔案中萬勿動作 ---
                    tabControl1.SelectedIndex = 0;

                    //--- 輸出檔案路徑 ---
                    tbOpenFileMessage.AppendText(strFilePath + Environment.NewLine);
                    // The full chosen path is echoed into the message box, so later warnings can
                    // be tied to the file they came from.
                    tbOpenFileMessage.AppendText(openFileDialog1.FileName + Environment.NewLine + Environment.NewLine);

                    tbOpenFileMessage.AppendText(strStartRead + Environment.NewLine + Environment.NewLine);

                    //--- 由於開啟的檔案類型不同，所以需要分別宣告各自的開啟方式 ---
                    //--- 開啟後更新相關變數 ---
                    bool readOk = false;

                    // readOk starts false, and only a reader that finishes without rejected values
                    // sets it true. Every early return inside a case skips the refresh block after
                    // the switch, but the finally of that case's try still runs and frees its
                    // resources.
                    switch (fileExtension)
                    {

                        //--- .par ---
                        case ".par":

                            // Both are declared outside the try so that finally can close
                            // whichever one was actually opened. If the FileStream constructor
                            // throws, both stay null.
                            FileStream fsPAR = null;
                            BinaryReader brPAR = null;

                            try
                            {

                                fsPAR = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
                                // The BinaryReader wraps the stream opened just above, so every
                                // read below advances the same file position.
                                brPAR = new BinaryReader(fsPAR);

                                // BinaryReader.ReadString reads a length-prefixed string, so the
                                // file must use the layout written by BinaryWriter.Write(string).
                                // If the first string lacks the expected signature text, the read
                                // stops with code 2, and the return still runs the finally that
                                // closes both streams.
                                string head = brPAR.ReadString();
                                if (head.Contains("Synorel Driver") == false)
                                {

                                    listOpenMsgCode.Add(2);
                                    tbOpenFileMessage.AppendText(strNotCyvalorFile + Environment.NewLine + Environment.NewLine + strReadFailed);
                                    return;
                                }

                                // The second stored string is read only to move the reader past it
                                // to the parameter values.
                                string serial = brPAR.ReadString();

                                // Values must come in strict group-then-number order, with exactly
                                // ParameterNumbers[group] strings per group. They are stored as
                                // raw text without any check against Ranges. A file that ends
                                // early makes ReadString throw EndOfStreamException, which is
                                // reported as code 3.
                                for (int group = 0; group < NormalParameterGroupNumber; ++group)
                                {
                                    for (int number = 0; number < ParameterNumbers[group]; ++number)
                                    {

                                        tempSettingValues[group][number] = brPAR.ReadString();

                                        // Only group 0, index 2 is converted. When its text is
                                        // exactly four characters long, it is parsed as
                                        // hexadecimal and stored as a decimal string: "00FF"
                                        // becomes "255" and "1A2B" becomes "6699". A
                                        // four-character text that is not valid hex throws and
                                        // ends up as code 3.
                                        if (group == 0 && number == 2)
                                        {

                                            if (tempSettingValues[group][number].Length == 4)
                                            {
                                                tempSettingValues[group][number] = Int32.Parse(tempSettingValues[group][number], NumberStyles.HexNumber).ToString();
                                            }
                                        }

                                    }
                                }

                                //--- 讀取正確結束 ---
                                readOk = true;

                            }
                            catch (Exception openException)
                            {

                                // Any failure while opening or reading is reported as code 3
                                // together with the exception message. This includes a truncated
                                // file or a bad four-character value. readOk stays false.
                                listOpenMsgCode.Add(3);
                                tbOpenFileMessage.AppendText(strException + Environment.NewLine + openException.Message
                                    + Environment.NewLine + Environment.NewLine + strReadFailed);

                            }
                            finally
                            {
                                // Closing the BinaryReader also closes its underlying stream, so
                                // the Close and Dispose calls on fsPAR that follow have no further
                                // effect.
                                if (brPAR != null) brPAR.Close();
                                if (fsPAR != null)
                                {
                                    fsPAR.Close();
                                    fsPAR.Dispose();
                                }
                            }

                            break;


                        //--- .txt ---
                        case ".txt":

                            // The text format is a header block whose comma-separated lines must
                            // match infoHeader row by row, followed by lines of space-separated
                            // tokens that name a parameter and give its value.
                            FileStream fsTXT = null;
                            StreamReader srTXT = null;

                            try
                            {

                                fsTXT = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
                                // The StreamReader shares fsTXT's position: the header scan below
                                // leaves it on the line after the header block, and the value loop
                                // continues from there.
                                srTXT = new StreamReader(fsTXT);

                                //--- 資料抬頭讀取正確性檢查 ---
                                string lineString;
                                // dimension counts how many consecutive lines have matched
                                // infoHeader rows so far. The loop keeps scanning until every row
                                // has matched in sequence, so any lines before the header block
                                // are skipped.
                                int dimension = 0;
                                while (true)
                                {

                                    lineString = srTXT.ReadLine();
                                    // Reaching the end of the file before the whole header
                                    // sequence is found fails with code 4. The return still closes
                                    // both streams in finally.
                                    if (lineString == null)
                                    {

                                        listOpenMsgCode.Add(4);
                                        tbOpenFileMessage.AppendText(strHeadetInfoNotMatch + Environment.NewLine + Environment.NewLine + strReadFailed);

                                        return;

                                    }
                                    else
                                    {

                                        // Trimming the whole line first means leading or trailing
                                        // spaces never create extra empty pieces at the ends.
                                        lineString = lineString.Trim();
                                        // A line matches a header row only if it splits into
                                        // exactly as many comma-separated pieces as that row has.
                                        // Each piece is trimmed before it is compared, so "A , B"
                                        // matches the row {"A","B"}.
                                        string[] stringArray = lineString.Split(new string[] { "," }, StringSplitOptions.None); //--- 另字串作 ',' 的分割
                                        if (stringArray.Length == infoHeader[dimension].Length)
                                        {

                                            //--- 總抬頭矩陣相符 ---
                                            bool columnRight = true;
                                            for (int count = 0; count < stringArray.Length; ++count)
                                            {

                                                // The comparison is exact and case-sensitive once
                                                // the surrounding spaces have been removed.
                                                stringArray[count] = stringArray[count].Trim();
                                                if (stringArray[count] != infoHeader[dimension][count])
                                                {

                                                    //--- 單項抬頭不符 ---
                                                    columnRight = false;
                                                    break;

                                                }
                                            }

                                            if (columnRight == true)
                                            {

                                                // Once the last header row matches, the scan ends
                                                // and value parsing begins. The header rows must
                                                // therefore sit on consecutive lines.
                                                ++dimension;
                                                if (dimension == infoHeader.GetLength(0))
                                                {
                                                    break;
                                                }

                                            }
                                            else
                                            {

                                                //--- 重新檢查 ---
                                                dimension = 0;
                                                // A mismatch resets matching to the first header row
                                                // and moves on to the next line. The line that did
                                                // not match is not tested again against the first
                                                // row.
                                                continue;

                                            }

                                        }
                                        else
                                        {

                                            //--- 重新檢查 ---
                                            dimension = 0;
                                            // A line with the wrong number of pieces resets the
                                            // match in the same way.
                                            continue;

                                        }

                                    }
                                }

                                //--- 加總已讀 Parameter 數量 ---
                                bool[][] parameterOpenCounts = new bool[NormalParameterGroupNumber][];
                                // parameterOpenCounts has the same shape as ParameterNumbers and
                                // marks each parameter that has received a value. It is used to
                                // spot duplicates and for the completeness check after the loop.
                                for (int group = 0; group < NormalParameterGroupNumber; ++group)
                                {
                                    parameterOpenCounts[group] = new bool[ParameterNumbers[group]];
                                }

                                //--- 讀取正確開始 ---
                                int tempMaxNum = 0;
                                // tempMaxNum holds the size of the group just identified.
                                // coverErrDetect records whether SettingValueFromOpenParameterFile
                                // rejected any value.
                                bool coverErrDetect = false;

                                // groupIndex and numberIndex carry the parameter found in a line's
                                // first token over to that line's value token.
                                int groupIndex = 0, numberIndex = 0;
                                while ((lineString = srTXT.ReadLine()) != null)
                                {

                                    lineString = lineString.Trim();

                                    // Splitting on single spaces keeps an empty entry for each
                                    // extra space in a run; these are skipped, and strFetched
                                    // counts only non-empty tokens. The first counted token names
                                    // the parameter, the second is passed over, and the third is
                                    // the value. For example, in a line "<symbol>-05 label 300",
                                    // "300" is the value for index 4.
                                    string[] tempStrArray = lineString.Split(new[] { " " }, StringSplitOptions.None);
                                    int strFetched = 0;

                                    for (int count = 0; count < tempStrArray.Length; ++count)
                                    {

                                        if (tempStrArray[count] != "")
                                        {

                                            //--- @Parameter ---
                                            if (strFetched == 0)
                                            {

                                                // The identifier needs a '-' with at least one
                                                // character after it. A token without one is skipped
                                                // and not counted, so the next non-empty token on
                                                // the line is tried as the identifier instead.
                                                int splitIndex = tempStrArray[count].IndexOf('-');
                                                if (splitIndex == -1 || splitIndex + 1 == tempStrArray[count].Length)
                                                {

                                                    continue;

                                                }
                                                else
                                                {

                                                    //--- 大寫轉換 ---
                                                    tempStrArray[count] = tempStrArray[count].ToUpper();

                                                    //--- 群組識別 ---
                                                    string fetchedGroup = tempStrArray[count].Substring(0, splitIndex);

                                                    // The upper-cased text before the first '-' must
                                                    // exactly equal one of ParameterGroupSymbols. An
                                                    // unknown symbol skips the token the same way,
                                                    // leaving strFetched at 0.
                                                    groupIndex = -1;
                                                    for (int gp = 0; gp < NormalParameterGroupNumber; ++gp)
                                                    {

                                                        if (fetchedGroup == ParameterGroupSymbols[gp])
                                                        {
                                                            groupIndex = gp;
                                                            tempMaxNum = ParameterNumbers[gp];
                                                            break;
                                                        }

                                                    }

                                                    if (groupIndex == -1)
                                                    {
                                                        continue;
                                                    }


                                                    //--- 編號識別 ---
                                                    string fetchedNumber = tempStrArray[count].Substring(splitIndex + 1, tempStrArray[count].Length - splitIndex - 1);

                                                    // A suffix that is not an integer skips the token,
                                                    // and the next token is tried as the identifier.
                                                    if (Int32.TryParse(fetchedNumber, out numberIndex) == false)
                                                    {
                                                        continue;
                                                    }

                                                    // The file numbers parameters from 1 and the arrays
                                                    // from 0, so a suffix of "05" selects index 4.
                                                    numberIndex -= 1;

                                                    // An index outside the group, or one whose Ranges
                                                    // entry is empty, abandons the rest of the line, so
                                                    // that line's value is never read.
                                                    if (numberIndex < 0 || numberIndex >= tempMaxNum || Ranges[groupIndex][numberIndex] == "")
                                                    {
                                                        break;
                                                    }

                                                    // A parameter that already has a value is reported
                                                    // with code 5 and its formatted id; index 4 prints
                                                    // as "-05". The later line is dropped, so the first
                                                    // value read is the one kept.
                                                    if (parameterOpenCounts[groupIndex][numberIndex] == true)
                                                    {

                                                        //--- 重覆被讀取 ---
                                                        listOpenMsgCode.Add(5);
                                                        tbOpenFileMessage.AppendText(ParameterGroupSymbols[groupIndex] + "-" + (numberIndex + 1).ToString("D2") + ": " + strParameterRepeat + Environment.NewLine);
                                                        break;

                                                    }

                                                }

                                            }


                                            //--- @Value ---
                                            else if (strFetched == 2)
                                            {

                                                // The value token is checked and stored by
                                                // SettingValueFromOpenParameterFile against the
                                                // parameter's Ranges text. A false result marks the
                                                // whole read as failed, but later lines are still
                                                // processed.
                                                if (SettingValueFromOpenParameterFile(groupIndex, numberIndex, Ranges[groupIndex][numberIndex], tempStrArray[count]) == false)
                                                {
                                                    coverErrDetect = true;
                                                }

                                                // The parameter counts as read even if its value was
                                                // rejected, so a rejected value does not also
                                                // trigger code 9. The break ignores any tokens after
                                                // the value.
                                                parameterOpenCounts[groupIndex][numberIndex] = true;
                                                break;

                                            }
                                            // This is reached by a first token that passed every
                                            // identifier check and by the ignored second token.
                                            // Tokens that fail a check leave through continue
                                            // before this line.
                                            ++strFetched;

                                        } //if (tempStrArray[count] != "")

                                    }
                                }

                                //--- 完備測試 ---
                                for (int gp = 0; gp < NormalParameterGroupNumber; ++gp)
                                {
                                    // Completeness check: each parameter with a non-empty Ranges
                                    // entry that no line supplied adds code 9. Only a code is
                                    // recorded, so a missing parameter does not by itself clear
                                    // readOk.
                                    for (int pNum = 0; pNum < ParameterNumbers[gp]; ++pNum)
                                    {

                                        //--- No. 2.3  Base Parameter Settings
                                        Parameter thisParameter = new Parameter(gp, pNum);

                                        #region - 移除 SDB 基準參數 - 
                                        // For the SDB servo type, the listed group 0 and group 2
                                        // parameters are exempt, so leaving them out of the file
                                        // adds no code 9.
                                        if (GlobalVariable.ServoType == ServoTypes.SDB)
                                        {
                                            if ((thisParameter.Group == 0 && thisParameter.Number == 3)
                                                || (thisParameter.Group == 0 && (thisParameter.Number >= 7 && thisParameter.Number <= 10)) //- 0-07~0-10
                                                || (thisParameter.Group == 0 && (thisParameter.Number >= 14 && thisParameter.Number <= 37)) //- 0-14~0-37
                                                || (thisParameter.Group == 2 && thisParameter.Number == 13)
                                                || (thisParameter.Group == 2 && (thisParameter.Number >= 27 && thisParameter.Number <= 30))
                                                )
                                            {
                                                continue;
                                            }
                                        }
                                        #endregion

                                        // A parameter whose Ranges entry is empty is never
                                        // expected in the file, so its absence adds nothing.
                                        if (parameterOpenCounts[gp][pNum] == false
                                            && Ranges[gp][pNum] != "")
                                        {

                                            listOpenMsgCode.Add(9);

                                        }

                                    }
                                }

                                // Only rejected values fail the text read. Missing parameters
                                // (code 9) and duplicates (code 5) still allow readOk.
                                if (coverErrDetect == true)
                                {

                                    listOpenMsgCode.Add(1);
                                    tbOpenFileMessage.AppendText(Environment.NewLine + strReadFailed);

                                }
                                else
                                {

                                    readOk = true;

                                }

                            }
                            catch (Exception openException)
                            {

                                // Any I/O error or exception during parsing is reported as code 3
                                // with its message.
                                listOpenMsgCode.Add(3);
                                tbOpenFileMessage.AppendText(strException + Environment.NewLine + openException.Message
                                    + Environment.NewLine + Environment.NewLine + strReadFailed);

                            }
                            finally
                            {
                                // Closing the StreamReader also closes fsTXT, so the calls on
                                // fsTXT that follow have no further effect.
                                if (srTXT != null) { srTXT.Close(); srTXT.Dispose(); }
                                if (fsTXT != null) { fsTXT.Close(); fsTXT.Dispose(); }
                            }


                            break;


                        //--- .xls ---
                        case ".xls":

                            // Excel is driven only through InvokeMember, so no interop types are
                            // referenced. Type.Missing fills the optional arguments that are left
                            // out. Each COM object obtained is kept in one of these locals so that
                            // finally can release it.
                            object MissingExcel = Type.Missing;

                            object excel = null;
                            object workbooks = null;
                            object workbook = null;
                            object worksheetsExcel = null;
                            object worksheetHeaderExcel = null;
                            object worksheetExcel = null;
                            object cellsExcel = null;
                            object rangeExcel = null;
                            object rowsExcel = null;
                            object columnsExcel = null;

                            object[] paramsExcel = null;


                            try
                            {

                                // A null type means Excel is not registered on this machine. This
                                // is reported as code 10, and the finally finds nothing to
                                // release.
                                Type tExcel = Type.GetTypeFromProgID("Excel.Application");
                                if (tExcel == null)
                                {

                                    listOpenMsgCode.Add(10);
                                    tbOpenFileMessage.AppendText(strExcelNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                                    return;

                                }

                                excel = Activator.CreateInstance(tExcel);
                                if (excel == null)
                                {

                                    listOpenMsgCode.Add(10);
                                    tbOpenFileMessage.AppendText(strExcelNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                                    return;

                                }

                                workbooks = excel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excel, null);

                                // _Open takes thirteen positional arguments, and Type.Missing
                                // leaves most of them at Excel's defaults. The third argument,
                                // true, opens the workbook read-only, and the seventh, false, is
                                // IgnoreReadOnlyRecommended.
                                paramsExcel = new object[] { openFileDialog1.FileName, MissingExcel, true, MissingExcel, MissingExcel,
																					MissingExcel, false, MissingExcel, MissingExcel, MissingExcel,
																					MissingExcel, MissingExcel, MissingExcel };
                                // The returned workbook is kept in its own local so that finally
                                // can release it even if a later step fails.
                                workbook = workbooks.GetType().InvokeMember("_Open", BindingFlags.InvokeMethod, null, workbooks, paramsExcel);

                                worksheetsExcel = workbook.GetType().InvokeMember("Sheets", BindingFlags.GetProperty, null, workbook, null);

                                // The workbook must have at least five sheets: group g is read
                                // from sheet g+1, and sheet 5 holds the header block. Fewer sheets
                                // fail with code 9.
                                int workbookNumbers = (int)worksheetsExcel.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, worksheetsExcel, null);
                                if (workbookNumbers < 5)
                                {

                                    listOpenMsgCode.Add(9);
                                    tbOpenFileMessage.AppendText(strParameterLack + Environment.NewLine + Environment.NewLine + strReadFailed);

                                    return;

                                }

                                //--- Header info using sheet 5 ---
                                paramsExcel = new object[] { 5 };
                                // Sheets.Item is 1-based, so passing 5 fetches the fifth sheet,
                                // the header sheet.
                                worksheetHeaderExcel = worksheetsExcel.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, worksheetsExcel, paramsExcel);
                                cellsExcel = worksheetHeaderExcel.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, worksheetHeaderExcel, null);

                                // Header row r, column c of infoHeader is compared with sheet cell
                                // (r+1, c+1), starting at the top-left cell. A null cell or any
                                // difference in text fails with code 4 at the first mismatch.
                                paramsExcel = new object[2];
                                for (int count = 0; count < infoHeader.GetLength(0); ++count)
                                {

                                    for (int count2 = 0; count2 < infoHeader[count].Length; ++count2)
                                    {

                                        paramsExcel[0] = count + 1; //--- row ---
                                        paramsExcel[1] = count2 + 1; //--- column ---
                                        rangeExcel = cellsExcel.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, cellsExcel, paramsExcel);

                                        object tempValue = rangeExcel.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, rangeExcel, null);
                                        // Each per-cell Range is released at once. Otherwise one
                                        // COM reference per header cell would stay alive until
                                        // garbage collection ran.
                                        Marshal.ReleaseComObject(rangeExcel);
                                        rangeExcel = null;

                                        if (tempValue == null || tempValue.ToString() != infoHeader[count][count2])
                                        {

                                            listOpenMsgCode.Add(4);
                                            tbOpenFileMessage.AppendText(strHeadetInfoNotMatch + Environment.NewLine + Environment.NewLine + strReadFailed);

                                            return;

                                        }


                                    }

                                }
                                Marshal.ReleaseComObject(cellsExcel);
                                cellsExcel = null;


                                bool coverErrDetect = false;
                                // Each group is read from its own sheet. The UsedRange row and
                                // column counts are read, and their COM objects are released
                                // straight away.
                                for (int group = 0; group < NormalParameterGroupNumber; ++group)
                                {

                                    paramsExcel = new object[] { group + 1 };
                                    worksheetExcel = worksheetsExcel.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, worksheetsExcel, paramsExcel);
                                    rangeExcel = worksheetExcel.GetType().InvokeMember("UsedRange", BindingFlags.GetProperty, null, worksheetExcel, null);
                                    rowsExcel = rangeExcel.GetType().InvokeMember("Rows", BindingFlags.GetProperty, null, rangeExcel, null);
                                    int yLimitExcel = (int)rowsExcel.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, rowsExcel, null);
                                    Marshal.ReleaseComObject(rowsExcel);
                                    rowsExcel = null;
                                    columnsExcel = rangeExcel.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, rangeExcel, null);
                                    int xLimitExcel = (int)columnsExcel.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, columnsExcel, null);
                                    Marshal.ReleaseComObject(columnsExcel);
                                    columnsExcel = null;
                                    Marshal.ReleaseComObject(rangeExcel);
                                    rangeExcel = null;

                                    int lowerYName2 = ParameterNumbers[group];

                                    // A group's values sit in column C from row 2 down, one row
                                    // per parameter. With ParameterNumbers[group] = 20, the range
                                    // is C2:C21.
                                    paramsExcel = new object[] { "C2", "C" + (lowerYName2 + 1) };
                                    rangeExcel = worksheetExcel.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, worksheetExcel, paramsExcel);
                                    // Value2 on a multi-cell range returns a two-dimensional
                                    // object array. The range is released right after the array is
                                    // copied out.
                                    object[,] values = (object[,])rangeExcel.GetType().InvokeMember("Value2", BindingFlags.GetProperty, null, rangeExcel, null);
                                    Marshal.ReleaseComObject(rangeExcel);
                                    rangeExcel = null;
                                    //--- Get column-2 limits ---
                                    int lowerXName2 = values.GetLowerBound(1);
                                    // The lower bounds are taken from the array itself rather than
                                    // assumed to be 0, and rowIndexName2 then steps through the
                                    // rows.
                                    int rowIndexName2 = values.GetLowerBound(0);

                                    //--- 使用另一計數器 ---
                                    int pCounter2 = 0;

                                    // pCounter2 indexes the parameter and rowIndexName2 the array
                                    // row. Both advance together, except for SDB-exempt
                                    // parameters, which advance only pCounter2 and keep their
                                    // previous tempSettingValues entry.
                                    for (int count = 0; count < ParameterNumbers[group]; ++count)
                                    {

                                        //--- No. 2.3  Base Parameter Settings
                                        Parameter thisParameter = new Parameter(group, pCounter2);

                                        #region - 移除 SDB 基準參數 - 
                                        if (GlobalVariable.ServoType == ServoTypes.SDB)
                                        {
                                            if ((thisParameter.Group == 0 && thisParameter.Number == 3)
                                                || (thisParameter.Group == 0 && (thisParameter.Number >= 7 && thisParameter.Number <= 10)) //- 0-07~0-10
                                                || (thisParameter.Group == 0 && (thisParameter.Number >= 14 && thisParameter.Number <= 37)) //- 0-14~0-37
                                                || (thisParameter.Group == 2 && thisParameter.Number == 13)
                                                || (thisParameter.Group == 2 && (thisParameter.Number >= 27 && thisParameter.Number <= 30))
                                                )
                                            {

                                                //--- counter+1 ---
                                                pCounter2++;
                                                continue;

                                            }
                                        }
                                        #endregion

                                        // The parameter's Ranges text decides the path: empty
                                        // means the parameter is cleared, and otherwise the cell
                                        // is read.
                                        string tempElement = Ranges[group][pCounter2];

                                        if (tempElement == "")
                                        {
                                            tempSettingValues[group][pCounter2] = "";
                                        }
                                        else if (values[rowIndexName2, lowerXName2] == null)
                                        {

                                            // A blank cell falls back to the parameter's
                                            // InitialValues entry and logs code 11. It does not
                                            // mark the read as failed.
                                            tempSettingValues[group][pCounter2] = InitialValues[group][pCounter2];

                                            listOpenMsgCode.Add(11);
                                            // A Ranges text ending in 'h' changes only how the
                                            // default is shown: a default of "1F" appears as "==>
                                            // 0x1F" instead of "==> 1F".
                                            if (tempElement[tempElement.Length - 1] == 'h')
                                            {
                                                tbOpenFileMessage.AppendText(ParameterGroupSymbols[group] + "-" + (pCounter2 + 1).ToString("D2")
                                                + ": " + strCellBlankSpace + " (     ==> 0x" + InitialValues[group][pCounter2] + ")" + Environment.NewLine);
                                            }
                                            else
                                            {
                                                tbOpenFileMessage.AppendText(ParameterGroupSymbols[group] + "-" + (pCounter2 + 1).ToString("D2")
                                                + ": " + strCellBlankSpace + " (     ==> " + InitialValues[group][pCounter2] + ")" + Environment.NewLine);
                                            }

                                        }
                                        else
                                        {

                                            // Other cells are converted with ToString and checked
                                            // against the Ranges text. A rejection marks the read
                                            // as failed, but the loop goes on to the next
                                            // parameter.
                                            if (SettingValueFromOpenParameterFile(group, pCounter2, tempElement, values[rowIndexName2, lowerXName2].ToString()) == false)
                                                coverErrDetect = true;

                                        }

                                        //--- counter+1 ---
                                        pCounter2++;
                                        // The array row advances only for parameters that are not
                                        // exempt.
                                        rowIndexName2++;

                                    } //--- loop in inner circle ---

                                    // Each group's sheet is released before the next group's sheet
                                    // is fetched into the same variable.
                                    Marshal.ReleaseComObject(worksheetExcel);
                                    worksheetExcel = null;


                                } //--- loop in outer circle ---


                                // Blank cells (code 11) only log a fallback; only rejected values
                                // prevent readOk.
                                if (coverErrDetect == true)
                                {

                                    listOpenMsgCode.Add(1);
                                    tbOpenFileMessage.AppendText(Environment.NewLine + strReadFailed);

                                }
                                else
                                {

                                    readOk = true;
                                }


                            } //--- try ---

                            catch (Exception openException)
                            {

                                // Any COM or conversion failure is reported as code 3 with its
                                // message, and the finally still releases Excel.
                                listOpenMsgCode.Add(3);
                                tbOpenFileMessage.AppendText(strException + Environment.NewLine + openException.Message
                                    + Environment.NewLine + Environment.NewLine + strReadFailed);

                            }
                            finally
                            {

                                //--- 釋放各式各類資源 ---
                                if (rowsExcel != null)
                                {

                                    // Releases run from the innermost objects up to the
                                    // Application. Each variable is nulled afterwards so it is
                                    // never released twice.
                                    Marshal.ReleaseComObject(rowsExcel);
                                    rowsExcel = null;
                                }

                                if (columnsExcel != null)
                                {

                                    Marshal.ReleaseComObject(columnsExcel);
                                    columnsExcel = null;
                                }

                                if (rangeExcel != null)
                                {

                                    Marshal.ReleaseComObject(rangeExcel);
                                    rangeExcel = null;
                                }

                                if (cellsExcel != null)
                                {

                                    Marshal.ReleaseComObject(cellsExcel);
                                    cellsExcel = null;
                                }

                                if (worksheetHeaderExcel != null)
                                {

                                    Marshal.ReleaseComObject(worksheetHeaderExcel);
                                    worksheetHeaderExcel = null;
                                }

                                if (worksheetExcel != null)
                                {

                                    Marshal.ReleaseComObject(worksheetExcel);
                                    worksheetExcel = null;
                                }

                                if (worksheetsExcel != null)
                                {

                                    Marshal.ReleaseComObject(worksheetsExcel);
                                    worksheetsExcel = null;
                                }

                                if (workbook != null)
                                {

                                    Marshal.ReleaseComObject(workbook);
                                    workbook = null;
                                }
                                if (workbooks != null)
                                {

                                    Marshal.ReleaseComObject(workbooks);
                                    workbooks = null;
                                }

                                if (excel != null)
                                {

                                    // UserControl and Quit have their own try, so a COM error
                                    // while quitting still lets the Application reference be
                                    // released below.
                                    try
                                    {
                                        paramsExcel = new object[] { false };
                                        excel.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, excel, paramsExcel); //--- Don't need user control, Excel can auto close ---
                                        excel.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, excel, null); //---Sometime it may cause problem. That's ok.---
                                    }
                                    catch { }

                                    // Releasing the Application reference last lets the Excel
                                    // process end once nothing else holds it.
                                    Marshal.ReleaseComObject(excel);
                                    excel = null;

                                }

                            } //--- finally ---




                            break;

                        //--- .doc ---
                        case ".doc":

                            // Word is driven with the same late binding as Excel. The header block
                            // is read from table 2, and the parameter values from column 3 of
                            // table 1.
                            object MissingWord = Type.Missing;

                            object word = null;
                            object worddocuments = null;
                            object worddocument = null;
                            object wordsTables = null;
                            object wordsTable = null;
                            object wordsParameterTable = null;
                            object wordsRows = null;
                            object wordsColumns = null;

                            object wordsRowTable = null;
                            object wordsCellTable = null;

                            object[] paramsWord = null;


                            try
                            {

                                // A null type means Word is not registered on this machine, which
                                // is reported as code 12.
                                Type tWord = Type.GetTypeFromProgID("Word.Application");
                                if (tWord == null)
                                {

                                    listOpenMsgCode.Add(12);
                                    tbOpenFileMessage.AppendText(strWordNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                                    return;

                                }

                                word = Activator.CreateInstance(tWord);
                                if (word == null)
                                {

                                    listOpenMsgCode.Add(12);
                                    tbOpenFileMessage.AppendText(strWordNotExe + Environment.NewLine + Environment.NewLine + strReadFailed);
                                    return;

                                }

                                worddocuments = word.GetType().InvokeMember("Documents", BindingFlags.GetProperty, null, word, null);

                                // Documents.Open is given twelve positional arguments. The third,
                                // true, opens the document read-only, and the twelfth, false,
                                // keeps it hidden.
                                paramsWord = new object[] { openFileDialog1.FileName, MissingWord, true, MissingWord, MissingWord, MissingWord, MissingWord, MissingWord, MissingWord, MissingWord, MissingWord, false };
                                worddocument = worddocuments.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, worddocuments, paramsWord);


                                /*
                                *
                                * Table is not a element of Application
                                * It must be the elemnet of a document.
                                * Application --> Document --> [Tables / Rows / Columns]
                                * Finally, read the cell in row/columns indexer, ex: Table.Cell(Row index, Column index)
                                * ex: worddocument.Tables.Item(1).Cell(2, 3)
                                */


                                wordsTables = worddocument.GetType().InvokeMember("Tables", BindingFlags.GetProperty, null, worddocument, null); //--- Using Item to retrieve spec Table. Item is similar with Cell too ---
                                int numbersTables = (int)wordsTables.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, wordsTables, null);
                                // The document needs at least two tables, one for the header and
                                // one for the values. Fewer tables fail with code 9.
                                if (numbersTables < 2)
                                {

                                    listOpenMsgCode.Add(9);
                                    tbOpenFileMessage.AppendText(strParameterLack + Environment.NewLine + Environment.NewLine + strReadFailed);

                                    return;

                                }

                                // Tables.Item is 1-based, so passing 2 fetches the second table,
                                // which holds the header.
                                wordsTable = wordsTables.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, wordsTables, new object[] { 2 });

                                //--- Retrive Table Column Numbers ---
                                wordsColumns = wordsTable.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, wordsTable, null);
                                int wordsNumberColumns = (int)wordsColumns.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, wordsColumns, null);
                                Marshal.ReleaseComObject(wordsColumns);
                                wordsColumns = null;

                                //--- Retrive Table Row Numbers ---
                                wordsRows = wordsTable.GetType().InvokeMember("Rows", BindingFlags.GetProperty, null, wordsTable, null);
                                // The row and column collections are released as soon as their
                                // counts have been read.
                                int wordsNumberRows = (int)wordsRows.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, wordsRows, null);
                                Marshal.ReleaseComObject(wordsRows);
                                wordsRows = null;

                                // The header table needs at least one more row than infoHeader has
                                // rows, and at least seven columns; otherwise the read fails with
                                // code 4. The extra row is there because header row r is read from
                                // table row r+2.
                                if ((wordsNumberRows < infoHeader.GetLength(0) + 1) || (wordsNumberColumns < 7))
                                {

                                    listOpenMsgCode.Add(4);
                                    tbOpenFileMessage.AppendText(strHeadetInfoNotMatch + Environment.NewLine + Environment.NewLine + strReadFailed);

                                    return;

                                }

                                // This two-byte control string is built once, and every cell text
                                // below is cut at its first occurrence.
                                byte[] tempBytesWord = new byte[2] { 0x0D, 0x07 };
                                ASCIIEncoding asciiEncodeWord = new ASCIIEncoding();
                                string controlStrWord = asciiEncodeWord.GetString(tempBytesWord);

                                paramsWord = new object[2];
                                for (int count = 0; count < infoHeader.GetLength(0); ++count)
                                {

                                    for (int count2 = 0; count2 < infoHeader[count].Length; ++count2)
                                    {

                                        paramsWord[0] = count + 2; //--- row ---
                                        paramsWord[1] = count2 + 1; //--- column ---

                                        // Table.Cell returns a cell whose Range.Text holds the
                                        // content. The cell and its range are both released right
                                        // after each read.
                                        wordsRowTable = wordsTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, wordsTable, paramsWord);
                                        wordsCellTable = wordsRowTable.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, wordsRowTable, null);
                                        string tempValue = (String)wordsCellTable.GetType().InvokeMember("Text", BindingFlags.GetProperty, null, wordsCellTable, null);
                                        Marshal.ReleaseComObject(wordsCellTable);
                                        wordsCellTable = null;

                                        Marshal.ReleaseComObject(wordsRowTable);
                                        wordsRowTable = null;

                                        // If the control string is missing from the text, IndexOf
                                        // returns -1 and Substring throws. The outer catch reports
                                        // that as code 3.
                                        tempValue = tempValue.Substring(0, tempValue.IndexOf(controlStrWord)); //--- Remove "\r" ---
                                        tempValue = tempValue.Trim();

                                        if (tempValue != infoHeader[count][count2])
                                        {

                                            listOpenMsgCode.Add(4);
                                            tbOpenFileMessage.AppendText(strHeadetInfoNotMatch + Environment.NewLine + Environment.NewLine + strReadFailed);

                                            return;

                                        }


                                    }

                                }

                                bool coverErrDetect = false;

                                // Table 1 holds every group's values, with rows worked out from
                                // xOffset2 further down.
                                wordsParameterTable = wordsTables.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, wordsTables, new object[] { 1 });

                                //--- Retrive Table Column Numbers ---
                                wordsColumns = wordsParameterTable.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, wordsParameterTable, null);
                                // wordsNumberColumns is reused here for table 1's column count,
                                // which replaces the header table's value.
                                wordsNumberColumns = (int)wordsColumns.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, wordsColumns, null);
                                Marshal.ReleaseComObject(wordsColumns);
                                wordsColumns = null;

                                //--- Retrive Table Row Numbers ---
                                wordsRows = wordsParameterTable.GetType().InvokeMember("Rows", BindingFlags.GetProperty, null, wordsParameterTable, null);
                                int wordsNumberRows2 = (int)wordsRows.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, wordsRows, null);
                                Marshal.ReleaseComObject(wordsRows);
                                wordsRows = null;


                                if ((wordsNumberRows2 < normalParameterSum + 4) || (wordsNumberColumns < 7))
                                {

                                    listOpenMsgCode.Add(9);
                                    tbOpenFileMessage.AppendText(strParameterLack + Environment.NewLine + Environment.NewLine + strReadFailed);

                                    return;

                                }

                                paramsWord = new object[2];
                                // xOffset2 marks the row just above each group's first parameter,
                                // so group 0's values start at row 2. After each group it moves on
                                // by the group's size plus one, which leaves one row between
                                // groups. With ParameterNumbers[0] = 5, group 0 uses rows 2 to 6,
                                // xOffset2 becomes 7, and group 1 starts at row 8.
                                int xOffset2 = 1;
                                for (int count = 0; count < NormalParameterGroupNumber; ++count)
                                {

                                    for (int count2 = 0; count2 < ParameterNumbers[count]; ++count2)
                                    {

                                        // A parameter with an empty Ranges entry is cleared and
                                        // not read. Its row is still passed over, because the row
                                        // comes from count2.
                                        string tempStr = Ranges[count][count2];
                                        if (tempStr == "")
                                        {
                                            tempSettingValues[count][count2] = "";
                                            continue;
                                        }

                                        paramsWord[0] = xOffset2 + 1 + count2; //--- row ---
                                        paramsWord[1] = 3; //--- column ---

                                        wordsRowTable = wordsParameterTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, wordsParameterTable, paramsWord);
                                        wordsCellTable = wordsRowTable.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, wordsRowTable, null);
                                        string tempValue = (String)wordsCellTable.GetType().InvokeMember("Text", BindingFlags.GetProperty, null, wordsCellTable, null);
                                        Marshal.ReleaseComObject(wordsCellTable);
                                        wordsCellTable = null;

                                        Marshal.ReleaseComObject(wordsRowTable);
                                        wordsRowTable = null;

                                        // The cell text is cut at the control string and trimmed,
                                        // the same way as the header cells.
                                        tempValue = tempValue.Substring(0, tempValue.IndexOf(controlStrWord)); //--- Remove "\r" ---
                                        tempValue = tempValue.Trim();

                                        // A blank cell falls back to InitialValues with code 11,
                                        // shown the same way as in the Excel reader, and skips the
                                        // check.
                                        if (tempValue == "")
                                        {
                                            tempSettingValues[count][count2] = InitialValues[count][count2];

                                            listOpenMsgCode.Add(11);
                                            if (tempStr[tempStr.Length - 1] == 'h')
                                            {
                                                tbOpenFileMessage.AppendText(ParameterGroupSymbols[count] + "-" + (count2 + 1).ToString("D2")
                                                + ": " + strCellBlankSpace + " (     ==> 0x" + InitialValues[count][count2] + ")" + Environment.NewLine);
                                            }
                                            else
                                            {
                                                tbOpenFileMessage.AppendText(ParameterGroupSymbols[count] + "-" + (count2 + 1).ToString("D2")
                                                + ": " + strCellBlankSpace + " (     ==> " + InitialValues[count][count2] + ")" + Environment.NewLine);
                                            }

                                            continue;

                                        }


                                        // Text that is not blank is checked and stored against its
                                        // Ranges text. A rejection marks the read as failed, but
                                        // the loop continues.
                                        if (SettingValueFromOpenParameterFile(count, count2, tempStr, tempValue) == false)
                                        {
                                            coverErrDetect = true;
                                        }

                                    }

                                    // This runs after each group's inner loop, so the next group
                                    // starts below this group's last row and one spacer row.
                                    xOffset2 += ParameterNumbers[count] + 1;

                                }

                                // Blank cells only log a fallback; only rejected values prevent
                                // readOk.
                                if (coverErrDetect == true)
                                {

                                    listOpenMsgCode.Add(1);
                                    tbOpenFileMessage.AppendText(Environment.NewLine + strReadFailed);

                                }
                                else
                                {

                                    readOk = true;
                                }


                            }

                            catch (Exception openException)
                            {

                                // Any COM failure, including a cell-text cut that throws, is
                                // reported as code 3.
                                listOpenMsgCode.Add(3);
                                tbOpenFileMessage.AppendText(strException + Environment.NewLine + openException.Message
                                    + Environment.NewLine + Environment.NewLine + strReadFailed);

                            }
                            finally
                            {

                                //--- 釋放各式各類資源 ---
                                if (wordsRows != null)
                                {

                                    Marshal.ReleaseComObject(wordsRows);
                                    wordsRows = null;
                                }

                                if (wordsColumns != null)
                                {

                                    Marshal.ReleaseComObject(wordsColumns);
                                    wordsColumns = null;
                                }

                                if (wordsCellTable != null)
                                {

                                    Marshal.ReleaseComObject(wordsCellTable);
                                    wordsCellTable = null;
                                }

                                if (wordsRowTable != null)
                                {

                                    Marshal.ReleaseComObject(wordsRowTable);
                                    wordsRowTable = null;
                                }

                                if (wordsParameterTable != null)
                                {

                                    Marshal.ReleaseComObject(wordsParameterTable);
                                    wordsParameterTable = null;
                                }

                                if (wordsTable != null)
                                {

                                    Marshal.ReleaseComObject(wordsTable);
                                    wordsTable = null;
                                }

                                if (wordsTables != null)
                                {

                                    Marshal.ReleaseComObject(wordsTables);
                                    wordsTables = null;
                                }

                                // The document is closed before Word quits. Both calls sit in a
                                // try that swallows COM errors, so the references can still be
                                // released afterwards even if Close or Quit fails.
                                if (word != null)
                                {
                                    try
                                    {
                                        if (worddocument != null)
                                        {

                                            paramsWord = new object[] { 0, MissingWord, MissingWord };
                                            worddocument.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, worddocument, paramsWord);

                                            Marshal.ReleaseComObject(worddocument);
                                            worddocument = null;
                                        }


                                        paramsWord = new object[] { 0 };
                                        word.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, word, paramsWord);
                                    }
                                    catch
                                    {
                                    }

                                    // If Close threw before the document reference was cleared, it
                                    // is released here instead.
                                    if (worddocument != null)
                                    {

                                        Marshal.ReleaseComObject(worddocument);
                                        worddocument = null;

                                    }

                                    if (worddocuments != null)
                                    {

                                        Marshal.ReleaseComObject(worddocuments);
                                        worddocuments = null;

                                    }

                                    // The Application reference is released last, after the
                                    // objects taken from it.
                                    Marshal.ReleaseComObject(word);
                                    word = null;
                                }

                                if (worddocument != null)
                                {

                                    Marshal.ReleaseComObject(worddocument);
                                    worddocument = null;
                                }

                                if (worddocuments != null)
                                {

                                    Marshal.ReleaseComObject(worddocuments);
                                    worddocuments = null;
                                }

                            } //--- finally ---

                            break;
                    }

                    // The refresh runs only after a successful read. IsShowHideParameter1 is
                    // cleared and pa42 is set to 0 before UpdateParameterContent(true) is called
                    // with the new tempSettingValues.
                    if (readOk == true)
                    {

                        IsShowHideParameter1 = false;
                        pa42 = 0;
                        UpdateParameterContent(true);

                        // The file name without its folder or extension is kept and added to the
                        // title, so "Motor1.par" gives titleName followed by "-Motor1".
                        parameterFileName = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);

                        this.Text = titleName + "-" + parameterFileName; //--- 將檔名資訊也存到程式的標題資訊 ---

                        // With no warning codes logged, the end message follows the start message
                        // directly. Otherwise a line break separates it from the warnings above.
                        if (listOpenMsgCode.Count == 0)
                        {
                            tbOpenFileMessage.AppendText(strReadEnd);
                        }
                        else
                        {
                            tbOpenFileMessage.AppendText(Environment.NewLine + strReadEnd);
                        }

                        // Code 0 is added last, so after a successful read listOpenMsgCode ends
                        // with 0. A failed read never contains 0.
                        listOpenMsgCode.Add(0);
                    }

                } //--- ~openFileDialog1.ShowDialog() == DialogResult.OK ---
            } //--- ~dialog ---
        } //--- Function ---

    } //--- class ---

} //--- namespace ---
