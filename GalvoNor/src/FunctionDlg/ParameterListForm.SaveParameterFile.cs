/*
 * Saves the form's parameter table to a file the user picks, in a layout chosen by the typed
 * extension: length-prefixed binary strings (.par), a padded text table (.txt), or an Excel
 * workbook or Word document built through late-bound COM calls (.xls, .doc). Every layout reads
 * the same per-group arrays (settingValues, InitialValues, Ranges, Symbols, Units, Descriptions)
 * and the infoHeader rows. The text, Excel and Word layouts also drop the same SDB-only
 * parameters. The last folder and filter are stored in user settings, and a successful save
 * renames the form after the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg {
    internal partial class ParameterListForm : FunctionForm {
        /// <summary>
        /// Returns true only when a branch reaches its last step. Cancelling, choosing the .par
        /// filter with another extension, an extension with no case below, or any exception caught
        /// inside a branch all return false. Errors are shown in a message box rather than thrown,
        /// so callers only see the bool.
        /// </summary>
        private bool SaveParameterFile() {
            // The dialog is created on each call and disposed by the using block, which also
            // covers every early return inside the branches below.
            using (SaveFileDialog dlg = new SaveFileDialog()) {
                // When parameterFileName is empty a fixed default name is offered. Otherwise the
                // current parameterFileName is offered, which this method sets after each
                // successful save.
                if (parameterFileName == "")
                    dlg.FileName = "Contoso";
                else
                    dlg.FileName = parameterFileName;
                // AddExtension appends the selected filter's extension when the typed name has
                // none. A bare name typed with the Excel filter therefore becomes a .xls path and
                // reaches the .xls branch.
                dlg.AddExtension = true;
                // RestoreDirectory puts the process working directory back after the dialog
                // closes, so browsing in the dialog does not move relative paths used elsewhere.
                dlg.RestoreDirectory = true;
                // Filter indexes are one-based in this order: 1 is .par, 2 is .xls, 3 is .txt.
                // Only index 1 is checked against the extension below. With 2 or 3 the typed
                // extension alone picks the branch, which is also the only way a .doc name reaches
                // the Word branch.
                dlg.Filter = "Parameter File (*.par)|*.par|Excel File (*.xls)|*.xls|Text File (*.txt)|*.txt";
                // The stored folder is used only if it still exists; otherwise the dialog chooses
                // its own starting folder.
                string directory = GalvoNor.Properties.Settings.Default.SaveParameterFileDirectory;
                if (Directory.Exists(directory))
                    dlg.InitialDirectory = directory;
                // Restores the filter stored by the last save that passed the extension check, as
                // written a few lines further down.
                dlg.FilterIndex = GalvoNor.Properties.Settings.Default.SaveParameterFileTypeIndex;

                // Only OK continues. Any other dialog result falls through to the final return
                // false without touching settings or files.
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // GetExtension keeps the leading dot, which the case labels include.
                    // Lower-casing lets names such as AXIS.PAR or Data.Xls match their cases.
                    string strFileExtension = Path.GetExtension(dlg.FileName);
                    strFileExtension = strFileExtension.ToLower();
                    // With the .par filter chosen, any other extension is refused with a warning
                    // before anything is stored, so neither the settings nor any file changes.
                    if (dlg.FilterIndex == 1 && strFileExtension != ".par") {
                        MessageBox.Show(this, GlobalVariable.MessageString[21], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // Folder and filter index are stored only after the dialog and the extension
                    // check succeed. Save persists them at once, so they are kept even if writing
                    // the file later fails.
                    GalvoNor.Properties.Settings.Default.SaveParameterFileDirectory = Path.GetDirectoryName(dlg.FileName);
                    GalvoNor.Properties.Settings.Default.SaveParameterFileTypeIndex = dlg.FilterIndex;
                    GalvoNor.Properties.Settings.Default.Save();

                    // Seven column titles are shared by the text title rows, the first row of each
                    // Excel sheet and each group's title row in Word. English uses fixed strings;
                    // any other language uses the form's localized strings.
                    string[] columnTitle = new String[7];
                    if (GlobalVariable.CurrentLanguage == "en-US") {
                        columnTitle[0] = "Pr.";
                        columnTitle[1] = "Symbol";
                        columnTitle[2] = "Value";
                        columnTitle[3] = "Default";
                        columnTitle[4] = "Unit";
                        columnTitle[5] = "Range";
                        columnTitle[6] = "Description";
                    } else {
                        // The order here must match the column order used by every branch: label,
                        // symbol, set value, default, unit, range, description.
                        columnTitle[0] = strParameter;
                        columnTitle[1] = strSymbol;
                        columnTitle[2] = strSetValue;
                        columnTitle[3] = strInitialValue;
                        columnTitle[4] = strUnit;
                        columnTitle[5] = strRange;
                        columnTitle[6] = strDescription;
                    }
                    // bResult is set true only as the last statement of a branch's try block. Any
                    // exception, or an extension with no case, leaves it false and skips the
                    // success steps at the end.
                    bool bResult = false;
                    // The branch comes from the lower-cased extension, not the filter index. An
                    // extension with no case here writes nothing, shows no message and makes the
                    // method return false.
                    switch (strFileExtension) {
                        case ".par":  // 2009/09/01 廢除舊的*.par格式，改為可被其他的驅動器軟體上傳的格式，可和i Series共存
                            // The binary layout writes length-prefixed strings through
                            // BinaryWriter. First comes a signature ending with the three-part
                            // assembly version, then a second string that is written empty, then
                            // every set value group by group in index order. No SDB filtering is
                            // applied here, so each group contributes exactly
                            // ParameterNumbers[group] strings, and a reader must walk the same
                            // counts in the same order.
                            FileStream fs = null;
                            BinaryWriter w = null;
                            try {
                                // FileMode.Create replaces any existing file of that name, or
                                // creates it.
                                fs = new FileStream(dlg.FileName, FileMode.Create);
                                w = new BinaryWriter(fs);
                                StringBuilder signString = new StringBuilder("Synorel Driver");
                                signString.Append(" ").Append(Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                                w.Write(signString.ToString());
                                w.Write("");
                                // Values go out group-major: all of group 0 in number order, then
                                // group 1, and so on. Each value is a string, so each record
                                // carries its own length prefix.
                                for (int group = 0; group < ParameterGroup.GroupNumber; ++group) {
                                    for (int number = 0; number < ParameterNumbers[group]; ++number) {
                                        w.Write(settingValues[group][number]);
                                    }
                                }
                                // Reached only when every value has been written without an
                                // exception.
                                bResult = true;
                            } catch (Exception ex) {
                                // Any I/O error, such as a locked or read-only target, is shown as
                                // a warning and leaves bResult false.
                                MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            } finally {
                                // The writer is closed before the stream. Closing a BinaryWriter
                                // also closes the stream under it, so the later Close and Dispose
                                // calls on fs have no further effect.
                                if (w != null)
                                    w.Close();
                                if (fs != null) {
                                    fs.Close();
                                    fs.Dispose();
                                }
                            }
                            break;
                        case ".txt":
                            // The text layout writes a title line, a framed header-information
                            // block, and then one table per group. Each table has a bracketed
                            // title row, one padded line per kept parameter and a trailing blank
                            // line. Every line starts with the same five-space indent held in
                            // strSpace.
                            FileStream fs2 = null;
                            StreamWriter sw = null;
                            try {
                                fs2 = new FileStream(dlg.FileName, FileMode.Create);
                                // StreamWriter uses its default UTF-8 encoding here, which carries
                                // localized titles and descriptions unchanged.
                                sw = new StreamWriter(fs2);

                                string strSpace = "     "; // 共有五個空白字元
                                StringBuilder sbRead = new StringBuilder(strSpace);
                                sbRead.Append(GalvoNor.Properties.Settings.Default.CurrentServoSeries);
                                sbRead.Append(" Parameter");
                                sbRead.Append(" ").Append(Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                                sw.WriteLine(sbRead.ToString());

                                // Header Information
                                sw.WriteLine(strSpace + "[Header Information]");
                                // The equals-sign rules open and close the header block, and the
                                // dashed rule separates the two prompt lines from the infoHeader
                                // rows.
                                sw.WriteLine(strSpace + "===========================================================================================");
                                sw.WriteLine(strSpace + "This is the Header Information of this file, Don't change this sheet! ");
                                StringBuilder prompt = new StringBuilder(256);
                                // Reads the HeaderInformationPrompt entry of the ParameterListForm
                                // section from the language file into a buffer of capacity 256.
                                // The default argument is empty, so a missing entry leaves a line
                                // holding only the indent.
                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "HeaderInformationPrompt", "", prompt, prompt.Capacity, GlobalVariable.LanguageFilePath);
                                sw.WriteLine(strSpace + prompt.ToString());
                                prompt.Remove(0, prompt.Length);
                                sw.WriteLine(strSpace + "-------------------------------------------------------------------------------------------");
                                // Each infoHeader row becomes one comma-separated line after the
                                // indent, with every cell right-aligned to ten characters. For
                                // example, a row of A and BC gives nine spaces, A, a comma, eight
                                // spaces and BC. The last cell is written after the inner loop, so
                                // every row needs at least one entry. GetLength(0) on this jagged
                                // array is its row count.
                                for (int row = 0, rows = infoHeader.GetLength(0); row < rows; row++) {
                                    sw.Write(strSpace);
                                    int col;
                                    int colLast = infoHeader[row].Length - 1;
                                    for (col = 0; col < colLast; col++) {
                                        sw.Write(infoHeader[row][col].PadLeft(10) + ",");
                                    }
                                    sw.Write(infoHeader[row][col].PadLeft(10) + Environment.NewLine);
                                }
                                sw.WriteLine(strSpace + "===========================================================================================");
                                sw.WriteLine();

                                // 建立參數表
                                for (int group = 0; group < ParameterGroup.GroupNumber; ++group) {
                                    // Each title sits in square brackets separated by two spaces.
                                    // The Range title gets four extra spaces inside its brackets
                                    // on both sides.
                                    sw.WriteLine(strSpace + "  [" + columnTitle[0] + "]  [" + columnTitle[1] + "]  [" + columnTitle[2] + "]  [" + columnTitle[3] + "]  [" + columnTitle[4] + "]  [    " + columnTitle[5] + "    ]  [" + columnTitle[6] + "]");
                                    for (int number = 0; number < ParameterNumbers[group]; ++number) {
                                        // p is built only so the SDB test can read its Group and
                                        // Number. The values written come from the arrays indexed
                                        // by group and number.
                                        Parameter p = new Parameter(group, number);
                                        // With an SDB servo type, Basic numbers 3, 7 to 10 and 14
                                        // to 37 and Aux numbers 13 and 27 to 30 are left out, 34
                                        // in all (1+4+24 and 1+4). The same test appears in the
                                        // Excel and Word branches, and the Word table size
                                        // subtracts that count. The three copies and the constant
                                        // 34 in the Word branch therefore have to change together.
                                        if (GlobalVariable.ServoType == ServoTypes.SDB) {
                                            if (p.Group == ParameterGroup.Basic && (p.Number == 3 || (p.Number >= 7 && p.Number <= 10) || (p.Number >= 14 && p.Number <= 37)))
                                                continue;
                                            if (p.Group == ParameterGroup.Aux && (p.Number == 13 || (p.Number >= 27 && p.Number <= 30)))
                                                continue;
                                        }
                                        // The range string decides how value and default are
                                        // shown. An empty range blanks both, a range whose last
                                        // character is 'h' adds a 0x prefix to both, and anything
                                        // else is printed as stored. For example, a stored value
                                        // 1F with such a range prints as 0x1F.
                                        string range = Ranges[group][number];
                                        string setValue, initialValue;
                                        if (range == "")
                                            setValue = initialValue = "";
                                        else if (range[range.Length - 1] == 'h') {
                                            // Only the last character of the range is tested, so a
                                            // range that merely contains an h elsewhere is printed
                                            // as plain values.
                                            setValue = "0x" + settingValues[group][number];
                                            initialValue = "0x" + InitialValues[group][number];
                                        } else {
                                            setValue = settingValues[group][number];
                                            initialValue = InitialValues[group][number];
                                        }

                                        // English lines use widths 7 for label, 8 for symbol, 7
                                        // for value, 9 for default and 13 for range. Other
                                        // languages use 8, 6, 8, 8 and 12, and units are padded to
                                        // 8 in both. The label is two spaces, the group symbol, a
                                        // dash and the one-based number in two digits, so number 0
                                        // gives -01 and number 11 gives -12. Padding never cuts
                                        // text, so a longer value pushes the later columns to the
                                        // right.
                                        if (GlobalVariable.CurrentLanguage == "en-US") {
                                            sw.WriteLine(strSpace +
                                                ("  " + ParameterGroupSymbols[group] + "-" + (number + 1).ToString("D2")).PadRight(7) +
                                                "  " + Symbols[group][number].PadRight(8) +
                                                "  " + setValue.PadLeft(7) +
                                                "  " + initialValue.PadLeft(9) +
                                                "  " + Units[group][number].PadRight(8) +
                                                "  " + range.PadLeft(13) +
                                                "  " + Descriptions[group][number]
                                                );
                                        } else {
                                            // This line writes the same seven fields as the
                                            // English one, in the same order; only the pad widths
                                            // differ.
                                            sw.WriteLine(strSpace +
                                                ("  " + ParameterGroupSymbols[group] + "-" + (number + 1).ToString("D2")).PadRight(8) +
                                                "  " + Symbols[group][number].PadRight(6) +
                                                "  " + setValue.PadLeft(8) +
                                                "  " + initialValue.PadLeft(8) +
                                                "  " + Units[group][number].PadRight(8) +
                                                "  " + range.PadLeft(12) +
                                                "  " + Descriptions[group][number]
                                                );
                                        }
                                    }
                                    // A blank line separates each group's table from the next
                                    // group's title row.
                                    sw.WriteLine("");
                                }
                                bResult = true;
                            } catch (Exception ex) {
                                MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            } finally {
                                // The StreamWriter is closed first so its buffered text is flushed
                                // into the file. Closing it also closes fs2, so the later Close
                                // and Dispose of fs2 have no further effect.
                                if (sw != null) {
                                    sw.Close();
                                    sw.Dispose();
                                }
                                if (fs2 != null) {
                                    fs2.Close();
                                    fs2.Dispose();
                                }
                            }
                            break;
                        case ".xls":
                            // The Excel layout works through late binding: every property and
                            // method is reached with InvokeMember, so no interop assembly is
                            // referenced. Each COM wrapper is released with
                            // Marshal.ReleaseComObject once it is done with, and its variable is
                            // then set to null. The finally block therefore frees only what is
                            // still held when an exception or early return interrupts.
                            bool hasException = false;
                            object missing = Type.Missing;
                            object oApp = null;
                            object oWorkbooks = null;
                            object oWorkbook = null;
                            object oWorksheets = null;
                            // oWorksheet has one slot per parameter group plus one for the sheet
                            // added after the last group. That extra sheet is read from slot 4 as
                            // the Header Information sheet, so this branch relies on there being
                            // exactly four groups.
                            object[] oWorksheet = new object[5];
                            object oRange = null;
                            object oCell = null;
                            object oFont = null;
                            object oInterior = null;
                            object[] oParameter = null;
                            try {
                                //create the Excel Application object
                                Type tapp = Type.GetTypeFromProgID("Excel.Application");
                                if (tapp == null) {
                                    MessageBox.Show(this, strExcelNotExe, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                // Activator.CreateInstance starts or attaches to the Excel COM
                                // server and returns the application object used for every later
                                // call.
                                oApp = Activator.CreateInstance(tapp);
                                if (oApp == null) {
                                    MessageBox.Show(this, strExcelNotExe, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                oParameter = new object[1] { true };
                                // Excel is made visible, and on success it is released but never
                                // quit. The saved workbook therefore stays open in front of the
                                // user; only the exception path asks Excel to quit.
                                oApp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, oApp, oParameter);
                                // Workbooks is the application's workbook collection; Add on it
                                // creates the workbook filled below.
                                oWorkbooks = oApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, oApp, null);
                                oParameter = new object[1] { -4167 };
                                oWorkbook = oWorkbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oWorkbooks, oParameter);

                                // existFile is read here and again at the end to pick between Save
                                // and SaveAs. For a path that does not exist yet, the empty
                                // workbook is saved at once with SaveAs in the else branch.
                                FileInfo existFile = new FileInfo(dlg.FileName);
                                if (existFile.Exists) {
                                    oWorkbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, oWorkbook, null);
                                } else {
                                    // SaveAs gets twelve arguments: the file name, a 1 in the
                                    // seventh position, and Type.Missing everywhere else so Excel
                                    // uses its defaults for those.
                                    oParameter = new object[] { dlg.FileName, missing, missing, missing, missing, missing, 1, missing, missing, missing, missing, missing };
                                    oWorkbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, oWorkbook, oParameter);
                                }
                                oParameter = new object[] { true };
                                // Setting Saved to true marks the workbook as having no unsaved
                                // changes at this point.
                                oWorkbook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oWorkbook, oParameter);
                                oWorksheets = oWorkbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, oWorkbook, null);
                                oParameter = new object[] { 1 };
                                // Worksheets.Item(1) is the first sheet of the new workbook and
                                // becomes the sheet of group 0. If none comes back, the user is
                                // warned and the method returns false, while the finally block
                                // still releases what was obtained.
                                oWorksheet[0] = oWorksheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oWorksheets, oParameter);
                                if (oWorksheet[0] == null) {
                                    MessageBox.Show(this, strBuildExcelSheetFailed, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }

                                // 建立參數表
                                for (int group = 0; group < ParameterGroup.GroupNumber; ++group) {
                                    // Each group's sheet is named with the group symbol followed
                                    // by -XX; for example, a symbol S gives S-XX.
                                    oParameter = new object[1] { ParameterGroupSymbols[group] + "-XX" };
                                    oWorksheet[group].GetType().InvokeMember("Name", BindingFlags.SetProperty, null, oWorksheet[group], oParameter); // 設sheet的名稱
                                    // Cells is the whole-sheet range; Item on it takes row then
                                    // column, both one-based.
                                    oRange = oWorksheet[group].GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, oWorksheet[group], null); // 取得sheet上的Cells
                                    // Row 1 gets the seven column titles, each bold, filled yellow
                                    // and given the same horizontal alignment value. col runs from
                                    // 0 to 6, so it maps to columns 1 to 7 and to
                                    // columnTitle[col].
                                    for (int col = 0; col < 7; col++) {
                                        oParameter = new object[2] { 1, col + 1 };
                                        oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                        oParameter = new object[1] { true };
                                        oFont = oCell.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oCell, null);
                                        oFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, oFont, oParameter);
                                        // The one-element array is reused for bold, alignment,
                                        // color and value in turn, and element 0 is overwritten
                                        // before each call.
                                        oParameter[0] = 3;
                                        oCell.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, oCell, oParameter);
                                        oInterior = oCell.GetType().InvokeMember("Interior", BindingFlags.GetProperty, null, oCell, null);
                                        // ColorTranslator.ToOle converts the .NET color to the OLE
                                        // color integer that Interior.Color takes.
                                        oParameter[0] = ColorTranslator.ToOle(Color.Yellow);
                                        oInterior.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, oInterior, oParameter);
                                        oParameter[0] = columnTitle[col];
                                        oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                        // Interior, font and cell are released in reverse order of
                                        // fetching before the next column. At most one such set is
                                        // held at a time, so the finally block has at most the
                                        // last one to free.
                                        Marshal.ReleaseComObject(oInterior);
                                        oInterior = null;
                                        Marshal.ReleaseComObject(oFont);
                                        oFont = null;
                                        Marshal.ReleaseComObject(oCell);
                                        oCell = null;
                                    }

                                    // Column 7, the descriptions, is widened to six times its
                                    // current width, and column 6, the ranges, to twice its width.
                                    // ColumnWidth read or set through a single cell applies to its
                                    // whole column. For example, a width of 8.43 becomes about
                                    // 50.6 and 16.9.
                                    oParameter = new object[2] { 1, 7 };
                                    oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                    // ColumnWidth comes back boxed as a double, and the cast
                                    // requires exactly that type.
                                    double width = (double)oCell.GetType().InvokeMember("ColumnWidth", BindingFlags.GetProperty, null, oCell, null);
                                    oParameter = new object[1] { width * 6 };
                                    oCell.GetType().InvokeMember("ColumnWidth", BindingFlags.SetProperty, null, oCell, oParameter);
                                    Marshal.ReleaseComObject(oCell);
                                    oCell = null;

                                    oParameter = new object[2] { 1, 6 };
                                    oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                    width = (double)oCell.GetType().InvokeMember("ColumnWidth", BindingFlags.GetProperty, null, oCell, null);
                                    oParameter = new object[1] { width * 2 };
                                    oCell.GetType().InvokeMember("ColumnWidth", BindingFlags.SetProperty, null, oCell, oParameter);
                                    Marshal.ReleaseComObject(oCell);
                                    oCell = null;
                                    // row counts only the parameters actually written, so skipped
                                    // SDB parameters leave no empty lines. sheetRow adds 2 because
                                    // row 1 holds the titles, giving rows 2, 3 and 4 for the first
                                    // three kept parameters.
                                    int row = 0;
                                    for (int number = 0; number < ParameterNumbers[group]; ++number) {
                                        bool bReserve = false;
                                        Parameter p = new Parameter(group, number);
                                        if (GlobalVariable.ServoType == ServoTypes.SDB) {
                                            if (p.Group == ParameterGroup.Basic && (p.Number == 3 || (p.Number >= 7 && p.Number <= 10) || (p.Number >= 14 && p.Number <= 37)))
                                                continue;
                                            if (p.Group == ParameterGroup.Aux && (p.Number == 13 || (p.Number >= 27 && p.Number <= 30)))
                                                continue;
                                        }

                                        // sheetRow is taken before row is incremented, so the
                                        // first kept parameter goes to sheet row 2.
                                        int sheetRow = row + 2;
                                        ++row;

                                        // Column 1 gets the label: the group symbol, a dash and
                                        // the one-based number in two digits; for example, number
                                        // 4 gives -05.
                                        oParameter = new object[2] { sheetRow, 1 };
                                        oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                        oParameter = new object[1] { ParameterGroupSymbols[group] + "-" + (number + 1).ToString("D2") };
                                        oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                        Marshal.ReleaseComObject(oCell);
                                        oCell = null;

                                        if (!bReserve) {
                                            oParameter = new object[2] { sheetRow, 2 };
                                            oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                            oParameter = new object[1] { 3 };
                                            oCell.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, oCell, oParameter);
                                            // The symbol reuses the one-element array that just
                                            // carried the alignment value, overwriting element 0.
                                            oParameter[0] = Symbols[group][number];
                                            oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                            Marshal.ReleaseComObject(oCell);
                                            oCell = null;

                                            // Set value and default follow the same range rule as
                                            // the text file. A plain value is converted with
                                            // Convert.ToInt32 so Excel stores a number rather than
                                            // text. A value that does not parse as an int throws
                                            // and ends in the catch block's warning, with bResult
                                            // still false.
                                            string strRange = Ranges[group][number];
                                            oParameter = new object[2] { sheetRow, 3 };
                                            oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                            oParameter = new object[1];
                                            if (strRange == "")
                                                oParameter[0] = "";
                                            else if (strRange[strRange.Length - 1] == 'h')
                                                // 加入"0x"表示法
                                                oParameter[0] = "0x" + settingValues[group][number];
                                            else
                                                oParameter[0] = Convert.ToInt32(settingValues[group][number]);
                                            oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                            Marshal.ReleaseComObject(oCell);
                                            oCell = null;

                                            oParameter = new object[2] { sheetRow, 4 };
                                            oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                            // The default in column 4 uses the same three-way rule
                                            // as the set value, reading InitialValues instead of
                                            // settingValues.
                                            oParameter = new object[1];
                                            if (strRange == "")
                                                oParameter[0] = "";
                                            else if (strRange[strRange.Length - 1] == 'h')
                                                // 加入"0x"表示法
                                                oParameter[0] = "0x" + InitialValues[group][number];
                                            else
                                                oParameter[0] = Convert.ToInt32(InitialValues[group][number]);
                                            oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                            Marshal.ReleaseComObject(oCell);
                                            oCell = null;

                                            oParameter = new object[2] { sheetRow, 5 };
                                            oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                            // Column 5 holds the unit text exactly as stored.
                                            oParameter = new object[1] { Units[group][number] };
                                            oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                            Marshal.ReleaseComObject(oCell);
                                            oCell = null;

                                            oParameter = new object[2] { sheetRow, 6 };
                                            oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                            // Column 6 holds the range text. This is the only call
                                            // in the branch that passes a culture, zh-TW, to
                                            // InvokeMember.
                                            oParameter = new object[1] { Ranges[group][number] };
                                            oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter, new System.Globalization.CultureInfo("zh-TW"));
                                            Marshal.ReleaseComObject(oCell);
                                            oCell = null;
                                        }

                                        // Column 7 gets the description for every written row.
                                        oParameter = new object[2] { sheetRow, 7 };
                                        oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                        oParameter = new object[1] { bReserve ? "預備" : Descriptions[group][number] };
                                        oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                        Marshal.ReleaseComObject(oCell);
                                        oCell = null;
                                    }
                                    // The sheet's Cells range is released before the next group
                                    // fetches its own, so only the current one is ever held.
                                    Marshal.ReleaseComObject(oRange);
                                    oRange = null;

                                    // Worksheets.Add takes Before, After, Count and Type. Passing
                                    // the current sheet as After appends a new sheet right behind
                                    // it, and that sheet fills slot group + 1. The next group uses
                                    // it, and after the last group it is the spare sheet that
                                    // becomes Header Information.
                                    oParameter = new object[] { missing, oWorksheet[group], missing, missing };
                                    oWorksheet[group + 1] = oWorksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oWorksheets, oParameter);
                                    if (oWorksheet[group + 1] == null) {
                                        MessageBox.Show(this, strBuildExcelSheetFailed, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return false;
                                    }
                                }

                                // 建立Header Information
                                oParameter = new object[1] { "Header Information" };
                                // The sheet left over after the last group is named Header
                                // Information and receives the infoHeader cells.
                                oWorksheet[4].GetType().InvokeMember("Name", BindingFlags.SetProperty, null, oWorksheet[4], oParameter); // 設sheet的名稱
                                oRange = oWorksheet[4].GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, oWorksheet[4], null); // 取得sheet上的Cells
                                // The whole sheet gets the text format "@" before filling, so
                                // header values keep their exact text instead of being read as
                                // numbers or dates.
                                oParameter = new object[1] { "@" };
                                oRange.GetType().InvokeMember("NumberFormatLocal", BindingFlags.SetProperty, null, oRange, oParameter);
                                // infoHeader[row][col] goes to sheet row row + 1 and column col +
                                // 1, so the grid starts at A1; rows may differ in length.
                                for (int row = 0; row < infoHeader.GetLength(0); row++) {
                                    for (int col = 0; col < infoHeader[row].Length; col++) {
                                        oParameter = new object[] { row + 1, col + 1 };
                                        oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                        oParameter = new object[1] { infoHeader[row][col] };
                                        oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                        Marshal.ReleaseComObject(oCell);
                                        oCell = null;
                                    }
                                }
                                // Rows 1 to 3 of column 6 then get the warning line, the localized
                                // prompt and the series title. These writes come after the grid
                                // loop, so they replace anything infoHeader put in column 6 of the
                                // first three rows.
                                oParameter = new object[] { 1, 6 };
                                oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                oParameter = new object[1] { "This is the Header Information of this file, Don't change this sheet!" };
                                oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                Marshal.ReleaseComObject(oCell);
                                oCell = null;
                                StringBuilder prompt = new StringBuilder(256);
                                // The prompt comes from the same language-file entry as in the
                                // text layout; a missing entry leaves the cell empty.
                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "HeaderInformationPrompt", "", prompt, prompt.Capacity, GlobalVariable.LanguageFilePath);
                                oParameter = new object[] { 2, 6 };
                                oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                oParameter = new object[1] { prompt.ToString() };
                                oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                Marshal.ReleaseComObject(oCell);
                                oCell = null;

                                oParameter = new object[] { 3, 6 };
                                oCell = oRange.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oRange, oParameter);
                                // This title is the same series, Parameter and version text as the
                                // text file's first line, without the five-space indent.
                                StringBuilder sbRead = new StringBuilder(GalvoNor.Properties.Settings.Default.CurrentServoSeries);
                                sbRead.Append(" Parameter");
                                sbRead.Append(" ").Append(Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                                oParameter = new object[1] { sbRead.ToString() };
                                oCell.GetType().InvokeMember("Value2", BindingFlags.SetProperty, null, oCell, oParameter);
                                Marshal.ReleaseComObject(oCell);
                                oCell = null;

                                Marshal.ReleaseComObject(oRange);
                                oRange = null;

                                // The first group's sheet is activated, so the workbook is shown
                                // on the parameter table rather than on the header sheet filled
                                // last.
                                oWorksheet[0].GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, oWorksheet[0], null);
                                // FileInfo caches the result the first time Exists is read and
                                // does not refresh on its own. This check therefore gives the same
                                // answer as at the start, even though the earlier SaveAs has
                                // created the file by now. A path that was new gets Save here; a
                                // path that already existed gets SaveAs.
                                if (existFile.Exists) {
                                    oParameter = new object[]{ dlg.FileName, missing, missing, missing, missing, missing, 1,
                                        missing, missing, missing, missing, missing};
                                    oWorkbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, oWorkbook, oParameter);
                                } else {
                                    oWorkbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, oWorkbook, null);
                                }
                                oParameter = new object[] { true };
                                // Saved is set again after the final save, leaving the visible
                                // workbook marked unchanged.
                                oWorkbook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oWorkbook, oParameter);

                                // Reached only when every sheet was filled and saved without an
                                // exception.
                                bResult = true;
                            } catch (Exception ex) {
                                // hasException tells the finally block to ask Excel to quit. On
                                // success and on the early returns it stays false, so Excel is
                                // only released and stays open.
                                hasException = true;
                                MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            } finally {
                                // Wrappers are released from the innermost outward: interior,
                                // font, cell, range, sheets, sheet collection, workbook, workbook
                                // collection, application. Each null check skips a wrapper already
                                // released and nulled in the try block.
                                if (oInterior != null) {
                                    Marshal.ReleaseComObject(oInterior);
                                    oInterior = null;
                                }
                                if (oFont != null) {
                                    Marshal.ReleaseComObject(oFont);
                                    oFont = null;
                                }
                                if (oCell != null) {
                                    Marshal.ReleaseComObject(oCell);
                                    oCell = null;
                                }
                                if (oRange != null) {
                                    Marshal.ReleaseComObject(oRange);
                                    oRange = null;
                                }
                                // Each filled slot of the sheet array is released; slots never
                                // filled are skipped.
                                if (oWorksheet != null) {
                                    for (int i = 0; i < oWorksheet.Length; ++i) {
                                        if (oWorksheet[i] != null) {
                                            Marshal.ReleaseComObject(oWorksheet[i]);
                                            oWorksheet[i] = null;
                                        }
                                    }
                                }
                                if (oWorksheets != null) {
                                    Marshal.ReleaseComObject(oWorksheets);
                                    oWorksheets = null;
                                }
                                if (oWorkbook != null) {
                                    Marshal.ReleaseComObject(oWorkbook);
                                    oWorkbook = null;
                                }
                                if (oWorkbooks != null) {
                                    Marshal.ReleaseComObject(oWorkbooks);
                                    oWorkbooks = null;
                                }
                                if (oApp != null) {
                                    // Only after an exception is UserControl cleared and Quit
                                    // called. Any error from these calls is swallowed so the
                                    // release of the application object below still runs.
                                    if (hasException) {
                                        try {
                                            oParameter = new object[] { false };
                                            oApp.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, oApp, oParameter);
                                            oApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, oApp, null);
                                        } catch { }
                                    }
                                    Marshal.ReleaseComObject(oApp);
                                    oApp = null;
                                }
                            }
                            break;
                        // The Word layout builds the document the same late-bound way: a bold
                        // title paragraph, a parameter table with one title row per group, a
                        // Header Information heading, then a second table for infoHeader. Switch
                        // sections share one scope, so variables declared for .xls are reused
                        // here, with oWorkbooks holding Documents and oWorkbook the document. Each
                        // must be assigned again before use.
                        case ".doc":
                            hasException = false;
                            missing = Type.Missing;
                            oApp = null;
                            oWorkbooks = null;
                            oWorkbook = null;
                            Object oTemplate = null;
                            Object oTables = null;
                            Object oTable = null;
                            Object oHeaderTable = null;
                            Object oCells = null;
                            Object oRange2 = null;
                            Object oBookmarks = null;
                            Object oSelection = null;
                            Object oParagraphs = null;
                            Object oParagraph = null;
                            oFont = null;
                            Object oFormat = null;
                            Object oBookmark = null;
                            Object oTableColumns = null;
                            Object oColumn = null;
                            Object oShadow = null;
                            oParameter = null;
                            try {
                                //create the Word Application object
                                Type tapp = Type.GetTypeFromProgID("Word.Application");
                                if (tapp == null) {
                                    MessageBox.Show(this, strWordNotExe, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                oApp = Activator.CreateInstance(tapp);
                                if (oApp == null) {
                                    MessageBox.Show(this, strWordNotExe, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                                // Word is made visible and, as with Excel, is left open on
                                // success.
                                oApp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, oApp, new object[] { true });
                                oWorkbooks = oApp.GetType().InvokeMember("Documents", BindingFlags.GetProperty, null, oApp, null);

                                // Documents.Add with four missing arguments creates a blank
                                // document from Word's default template.
                                oParameter = new object[] { missing, missing, missing, missing };
                                oWorkbook = oWorkbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oWorkbooks, oParameter);
                                // The attached template is marked Saved, so it counts as
                                // unchanged.
                                oTemplate = oWorkbook.GetType().InvokeMember("AttachedTemplate", BindingFlags.GetProperty, null, oWorkbook, null);
                                oTemplate.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oTemplate, new object[] { true });
                                // The empty document is saved under the chosen path right away.
                                // For an existing file SaveAs is tried first, and Save is called
                                // if Word throws. SaveAs gets sixteen arguments: the file name and
                                // fifteen Type.Missing values that keep Word's defaults.
                                if (File.Exists(dlg.FileName)) {
                                    try {
                                        oParameter = new object[]{ dlg.FileName, missing, missing, missing, missing, missing,
                                        missing, missing, missing, missing, missing, missing,
                                        missing, missing, missing, missing};
                                        oWorkbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, oWorkbook, oParameter);
                                    } catch {
                                        oWorkbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, oWorkbook, null);
                                    }
                                } else {
                                    oParameter = new object[]{ dlg.FileName, missing, missing, missing, missing, missing,
                                    missing, missing, missing, missing, missing, missing,
                                    missing, missing, missing, missing};
                                    oWorkbook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, oWorkbook, oParameter);
                                }
                                // Marks the document unchanged after the first save; the final
                                // Save at the end writes the filled content.
                                oWorkbook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oWorkbook, new object[] { true });

                                // Add header
                                oSelection = oWorkbook.GetType().InvokeMember("Content", BindingFlags.GetProperty, null, oWorkbook, null);
                                oParagraphs = oSelection.GetType().InvokeMember("Paragraphs", BindingFlags.GetProperty, null, oSelection, null);
                                oParagraph = oParagraphs.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oParagraphs, new object[] { missing });
                                oRange2 = oParagraph.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oParagraph, null);
                                oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                oFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, oFont, new object[] { 1 });
                                oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 24f });
                                oFormat = oParagraph.GetType().InvokeMember("Format", BindingFlags.GetProperty, null, oParagraph, null);
                                oFormat.GetType().InvokeMember("SpaceAfter", BindingFlags.SetProperty, null, oFormat, new object[] { 16f });
                                StringBuilder sbRead2 = new StringBuilder(GalvoNor.Properties.Settings.Default.CurrentServoSeries);
                                sbRead2.Append(" Parameter");
                                sbRead2.Append(" ").Append(Assembly.GetExecutingAssembly().GetName().Version.ToString(3));
                                // The title text is the series, Parameter and version string built
                                // the same way as in the other layouts.
                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { sbRead2.ToString() });
                                oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 1 });
                                // Every wrapper used for the title is released and nulled before
                                // the table is built, leaving nothing from this step for the
                                // finally block.
                                Marshal.ReleaseComObject(oFormat); oFormat = null;
                                Marshal.ReleaseComObject(oFont); oFont = null;
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oParagraph); oParagraph = null;
                                Marshal.ReleaseComObject(oParagraphs); oParagraphs = null;
                                Marshal.ReleaseComObject(oSelection); oSelection = null;

                                // 建立參數表
                                object endOfDoc = "\\endofdoc";
                                oBookmarks = oWorkbook.GetType().InvokeMember("Bookmarks", BindingFlags.GetProperty, null, oWorkbook, null);
                                oTables = oWorkbook.GetType().InvokeMember("Tables", BindingFlags.GetProperty, null, oWorkbook, null);
                                oBookmark = oBookmarks.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oBookmarks, new object[] { endOfDoc });
                                oRange2 = oBookmark.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oBookmark, null);
                                // The row count is normalParameterSum, minus the 34 parameters the
                                // SDB filter skips, plus 4. The loop below needs at least one row
                                // per written parameter plus one title row per group. For example,
                                // a sum of 100 on an SDB drive gives 100 - 34 + 4 = 70 rows, seven
                                // columns wide.
                                int iCount = normalParameterSum;
                                if (GlobalVariable.ServoType == ServoTypes.SDB)
                                    iCount -= 34;
                                oParameter = new object[] { oRange2, iCount + 4, 7, missing, missing };
                                oTables.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oTables, oParameter);
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oBookmark); oBookmark = null;
                                oParameter = new object[] { 1 };
                                // Tables.Item(1) is this parameter table. Word collections are
                                // one-based, and the header table added later is Item(2).
                                oTable = oTables.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTables, oParameter);
                                oTableColumns = oTable.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, oTable, null);

                                // 加大杂項的column寬度
                                int colRowCount = 7;
                                // shadowWidth sums the widths of the seven columns as first
                                // created. Columns 1 to 6 are then fixed at 30, 40, 40, 40, 40 and
                                // 60 points, 250 in all, and column 7 gets the remainder, so the
                                // table keeps its total width. For example, seven columns of 60
                                // points total 420, and column 7 becomes 170.
                                float shadowWidth = 0f;
                                for (int j = 1; j <= colRowCount; ++j) {
                                    try {
                                        // 由於word的column順序與excel的不同，
                                        // 這邊只是要計算所欲設定的value(shadowWidth為column的總寬度)而已，因此不管順序怎麼樣都沒關係。
                                        oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { j });
                                        // Width comes back boxed as a float. A column whose width
                                        // cannot be read is skipped by the empty catch, so its
                                        // share is left out of the total.
                                        shadowWidth += (float)oColumn.GetType().InvokeMember("Width", BindingFlags.GetProperty, null, oColumn, null);
                                        Marshal.ReleaseComObject(oColumn);
                                        oColumn = null;
                                    } catch (Exception ex) { ex.ToString(); }
                                }
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 1 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 30f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 2 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 3 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 4 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 5 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 6 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 60f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 7 });
                                // Column 7 takes the original total minus the 250 points given to
                                // columns 1 to 6.
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { shadowWidth - 250f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                Marshal.ReleaseComObject(oTableColumns); oTableColumns = null;

                                // sheetRow is the current group's title row and index the last row
                                // used. index goes up once for the title row and once per kept
                                // parameter, and sheetRow moves to index + 1 after each group. For
                                // example, with three kept parameters in group 0, the title is row
                                // 1, the parameters fill rows 2 to 4, and group 1's title is row
                                // 5.
                                int sheetRow = 1;
                                int index = 0;
                                for (int group = 0; group < ParameterGroup.GroupNumber; ++group) {
                                    ++index;
                                    // Each title cell is bold at 10 points, shaded with a fixed
                                    // background color and filled from columnTitle. col is
                                    // one-based here, hence columnTitle[col - 1].
                                    for (int col = 1; col <= colRowCount; col++) {
                                        oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { sheetRow, col });
                                        oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                        oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                        oFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, oFont, new object[] { 1 });
                                        oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                        oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                        oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 1 });
                                        oShadow = oRange2.GetType().InvokeMember("Shading", BindingFlags.GetProperty, null, oRange2, null);
                                        oShadow.GetType().InvokeMember("BackgroundPatternColor", BindingFlags.SetProperty, null, oShadow, new object[] { 0xE0E0E0 });
                                        oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { columnTitle[col - 1] });
                                        Marshal.ReleaseComObject(oShadow); oShadow = null;
                                        Marshal.ReleaseComObject(oFormat); oFormat = null;
                                        Marshal.ReleaseComObject(oFont); oFont = null;
                                        Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                        Marshal.ReleaseComObject(oCells); oCells = null;
                                    }

                                    oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { sheetRow, 1 });
                                    oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                    oRange2.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, oRange2, null);
                                    Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                    Marshal.ReleaseComObject(oCells); oCells = null;

                                    for (int number = 0; number < ParameterNumbers[group]; ++number) {
                                        Parameter p = new Parameter(group, number);
                                        if (GlobalVariable.ServoType == ServoTypes.SDB) {
                                            if (p.Group == ParameterGroup.Basic && (p.Number == 3 || (p.Number >= 7 && p.Number <= 10) || (p.Number >= 14 && p.Number <= 37)))
                                                continue;
                                            if (p.Group == ParameterGroup.Aux && (p.Number == 13 || (p.Number >= 27 && p.Number <= 30)))
                                                continue;
                                        }

                                        // index advances only for written parameters, so skipped
                                        // SDB entries leave no blank rows in the table.
                                        ++index;
                                        oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 1 });
                                        oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                        oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                        oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                        oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                        oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 0 });
                                        // Column 1 gets the same label as the other layouts: group
                                        // symbol, a dash and the one-based two-digit number.
                                        oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { ParameterGroupSymbols[group] + "-" + (number + 1).ToString("D2") });
                                        Marshal.ReleaseComObject(oFormat); oFormat = null;
                                        Marshal.ReleaseComObject(oFont); oFont = null;
                                        Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                        Marshal.ReleaseComObject(oCells); oCells = null;

                                        // With an empty range string, columns 2 to 6 (symbol,
                                        // value, default, unit, range) stay blank, and only the
                                        // label and description are written. Otherwise a range
                                        // ending in 'h' adds a 0x prefix to value and default.
                                        // Unlike the Excel branch, values stay text, so no
                                        // conversion can throw here.
                                        string strRange = Ranges[group][number];
                                        if (strRange != "") {
                                            bool bHex = strRange[strRange.Length - 1] == 'h';
                                            oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 2 });
                                            oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                            oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                            oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                            oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                            oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 1 });
                                            oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { Symbols[group][number] });
                                            Marshal.ReleaseComObject(oFormat); oFormat = null;
                                            Marshal.ReleaseComObject(oFont); oFont = null;
                                            Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                            Marshal.ReleaseComObject(oCells); oCells = null;

                                            oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 3 });
                                            oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                            oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                            oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                            oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                            oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 2 });
                                            // The set value is written as text with or without the
                                            // 0x prefix, so Word shows exactly the stored digits.
                                            if (bHex)
                                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { "0x" + settingValues[group][number] });
                                            else
                                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { settingValues[group][number] });
                                            Marshal.ReleaseComObject(oFormat); oFormat = null;
                                            Marshal.ReleaseComObject(oFont); oFont = null;
                                            Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                            Marshal.ReleaseComObject(oCells); oCells = null;

                                            oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 4 });
                                            oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                            oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                            oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                            oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                            oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 2 });
                                            if (bHex)
                                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { "0x" + InitialValues[group][number] });
                                            else
                                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { InitialValues[group][number] });
                                            Marshal.ReleaseComObject(oFormat); oFormat = null;
                                            Marshal.ReleaseComObject(oFont); oFont = null;
                                            Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                            Marshal.ReleaseComObject(oCells); oCells = null;

                                            oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 5 });
                                            oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                            oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                            oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                            oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                            oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 2 });
                                            oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { Units[group][number] });
                                            Marshal.ReleaseComObject(oFormat); oFormat = null;
                                            Marshal.ReleaseComObject(oFont); oFont = null;
                                            Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                            Marshal.ReleaseComObject(oCells); oCells = null;

                                            oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 6 });
                                            oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                            oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                            oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                            oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                            oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 2 });
                                            // Column 6 repeats the range string that decided the
                                            // formatting above.
                                            oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { Ranges[group][number] });
                                            Marshal.ReleaseComObject(oFormat); oFormat = null;
                                            Marshal.ReleaseComObject(oFont); oFont = null;
                                            Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                            Marshal.ReleaseComObject(oCells); oCells = null;
                                        }

                                        // Column 7 gets the description for every written row,
                                        // including those whose range is empty.
                                        oCells = oTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oTable, new object[] { index, 7 });
                                        oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                        oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                        oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                        oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                        oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 0 });
                                        oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { Descriptions[group][number] });
                                        Marshal.ReleaseComObject(oFormat); oFormat = null;
                                        Marshal.ReleaseComObject(oFont); oFont = null;
                                        Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                        Marshal.ReleaseComObject(oCells); oCells = null;
                                    }

                                    sheetRow = index + 1;
                                }

                                // The end-of-document bookmark is fetched again because the table
                                // has moved the end of the document. A paragraph added there
                                // becomes the Header Information heading, styled like the title.
                                oBookmark = oBookmarks.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oBookmarks, new object[] { endOfDoc });
                                oRange2 = oBookmark.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oBookmark, null);
                                oRange2.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, oRange2, null);

                                oSelection = oWorkbook.GetType().InvokeMember("Content", BindingFlags.GetProperty, null, oWorkbook, null);
                                oParagraphs = oSelection.GetType().InvokeMember("Paragraphs", BindingFlags.GetProperty, null, oSelection, null);
                                oParagraph = oParagraphs.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oParagraphs, new object[] { oRange2 });
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oBookmark); oBookmark = null;

                                oRange2 = oParagraph.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oParagraph, null);
                                oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                oFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, oFont, new object[] { 1 });
                                oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 24f });
                                oFormat = oParagraph.GetType().InvokeMember("Format", BindingFlags.GetProperty, null, oParagraph, null);
                                oFormat.GetType().InvokeMember("SpaceAfter", BindingFlags.SetProperty, null, oFormat, new object[] { 16f });
                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { "Header Information" });
                                oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 1 });
                                Marshal.ReleaseComObject(oFormat); oFormat = null;
                                Marshal.ReleaseComObject(oFont); oFont = null;
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oParagraph); oParagraph = null;
                                Marshal.ReleaseComObject(oParagraphs); oParagraphs = null;
                                Marshal.ReleaseComObject(oSelection); oSelection = null;

                                oBookmark = oBookmarks.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oBookmarks, new object[] { endOfDoc });
                                oRange2 = oBookmark.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oBookmark, null);
                                // A second table goes at the new document end, seven columns wide
                                // with one more row than infoHeader has. Row 1 is kept for the
                                // warning text, and rows 2 onward hold infoHeader. It follows the
                                // parameter table, so Tables.Item(2) returns it. Bookmarks is
                                // released here because it is not needed again.
                                oTables.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oTables, new object[] { oRange2, infoHeader.GetLength(0) + 1, 7, missing, missing });
                                oHeaderTable = oTables.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTables, new object[] { 2 });
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oBookmark); oBookmark = null;
                                Marshal.ReleaseComObject(oBookmarks); oBookmarks = null;
                                oTableColumns = oHeaderTable.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, oHeaderTable, null);

                                // 加大杂項的column寬度
                                colRowCount = 7;
                                // Same width rule as the parameter table: 250 points for columns 1
                                // to 6 and the rest of the original total for column 7.
                                shadowWidth = 0f;
                                for (int j = 1; j <= colRowCount; ++j) {
                                    try {
                                        // 由於word的column順序與excel的不同，
                                        // 這邊只是要計算所欲設定的value(shadowWidth為column的總寬度)而已，因此不管順序怎麼樣都沒關係。
                                        oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { j });
                                        shadowWidth += (float)oColumn.GetType().InvokeMember("Width", BindingFlags.GetProperty, null, oColumn, null);
                                        Marshal.ReleaseComObject(oColumn);
                                        oColumn = null;
                                    } catch (Exception ex) { ex.ToString(); }
                                }
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 1 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 30f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 2 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 3 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 4 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 5 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 40f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 6 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { 60f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                oColumn = oTableColumns.GetType().InvokeMember("Item", BindingFlags.InvokeMethod, null, oTableColumns, new object[] { 7 });
                                oColumn.GetType().InvokeMember("Width", BindingFlags.SetProperty, null, oColumn, new object[] { shadowWidth - 250f });
                                Marshal.ReleaseComObject(oColumn);
                                oColumn = null;
                                Marshal.ReleaseComObject(oTableColumns); oTableColumns = null;

                                StringBuilder prompt2 = new StringBuilder(256);
                                GlobalVariable.GetPrivateProfileString("ParameterListForm", "HeaderInformationPrompt", "", prompt2, prompt2.Capacity, GlobalVariable.LanguageFilePath);
                                // Cell (1, 7) gets the fixed warning line and the localized
                                // prompt, joined by a line break. The text is bold at 10 points in
                                // a fixed font color value.
                                oCells = oHeaderTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oHeaderTable, new object[] { 1, 7 });
                                oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                oFont = oRange2.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, oRange2, null);
                                oFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, oFont, new object[] { 1 });
                                oFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, oFont, new object[] { 10f });
                                oFont.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, oFont, new object[] { 128 });
                                oFormat = oRange2.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, oRange2, null);
                                oFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, oFormat, new object[] { 0 });
                                oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { "This is the Header Information of this file, Don't change this sheet!" + Environment.NewLine + prompt2.ToString() });
                                Marshal.ReleaseComObject(oFormat); oFormat = null;
                                Marshal.ReleaseComObject(oFont); oFont = null;
                                Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                Marshal.ReleaseComObject(oCells); oCells = null;

                                // infoHeader[row][col] goes to table row row + 2 and column col +
                                // 1. Each infoHeader row may hold at most seven entries, since the
                                // table has seven columns; asking Word for a cell beyond that
                                // throws into the catch.
                                for (int row = 0; row < infoHeader.GetLength(0); row++) {
                                    for (int col = 0; col < infoHeader[row].Length; col++) {
                                        oCells = oHeaderTable.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, oHeaderTable, new object[] { row + 2, col + 1 });
                                        oRange2 = oCells.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oCells, null);
                                        oRange2.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, oRange2, new object[] { infoHeader[row][col] });
                                        Marshal.ReleaseComObject(oRange2); oRange2 = null;
                                        Marshal.ReleaseComObject(oCells); oCells = null;
                                    }
                                }
                                // The final Save writes the filled document to the path set by the
                                // earlier save, and Saved then marks it unchanged. Word stays open
                                // and visible on success.
                                oWorkbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, oWorkbook, null);
                                oWorkbook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oWorkbook, new object[] { true });
                                bResult = true;
                            } catch (Exception ex) {
                                // hasException makes the finally block save, close and quit Word;
                                // on success Word is only released.
                                hasException = true;
                                MessageBox.Show(this, ex.Message, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            } finally {
                                // Wrappers are released from the smallest (font, format, shading,
                                // column) up to tables, bookmarks, paragraphs and template. Each
                                // null check skips one already released in the try block.
                                if (oFont != null) {
                                    Marshal.ReleaseComObject(oFont);
                                    oFont = null;
                                }
                                if (oFormat != null) {
                                    Marshal.ReleaseComObject(oFormat);
                                    oFormat = null;
                                }
                                if (oShadow != null) {
                                    Marshal.ReleaseComObject(oShadow);
                                    oShadow = null;
                                }
                                if (oColumn != null) {
                                    Marshal.ReleaseComObject(oColumn);
                                    oColumn = null;
                                }
                                if (oTableColumns != null) {
                                    Marshal.ReleaseComObject(oTableColumns);
                                    oTableColumns = null;
                                }
                                if (oRange2 != null) {
                                    Marshal.ReleaseComObject(oRange2);
                                    oRange2 = null;
                                }
                                if (oCells != null) {
                                    Marshal.ReleaseComObject(oCells);
                                    oCells = null;
                                }
                                if (oTable != null) {
                                    Marshal.ReleaseComObject(oTable);
                                    oTable = null;
                                }
                                if (oHeaderTable != null) {
                                    Marshal.ReleaseComObject(oHeaderTable);
                                    oHeaderTable = null;
                                }
                                if (oTables != null) {
                                    Marshal.ReleaseComObject(oTables);
                                    oTables = null;
                                }
                                if (oBookmark != null) {
                                    Marshal.ReleaseComObject(oBookmark);
                                    oBookmark = null;
                                }
                                if (oBookmarks != null) {
                                    Marshal.ReleaseComObject(oBookmarks);
                                    oBookmarks = null;
                                }
                                if (oParagraph != null) {
                                    Marshal.ReleaseComObject(oParagraph);
                                    oParagraph = null;
                                }
                                if (oParagraphs != null) {
                                    Marshal.ReleaseComObject(oParagraphs);
                                    oParagraphs = null;
                                }
                                if (oSelection != null) {
                                    Marshal.ReleaseComObject(oSelection);
                                    oSelection = null;
                                }
                                if (oTemplate != null) {
                                    Marshal.ReleaseComObject(oTemplate);
                                    oTemplate = null;
                                }
                                if (oApp != null) {
                                    // After an exception the document is saved, marked unchanged
                                    // and closed, and Word is asked to quit, each Close and Quit
                                    // with a numeric first argument. Errors here are swallowed so
                                    // the releases below still run.
                                    if (hasException) {
                                        try {
                                            if (oWorkbook != null) {
                                                oWorkbook.GetType().InvokeMember("Save", BindingFlags.InvokeMethod, null, oWorkbook, null);
                                                oWorkbook.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, oWorkbook, new object[] { true });
                                                oWorkbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, oWorkbook, new object[] { 0, missing, missing });
                                                Marshal.ReleaseComObject(oWorkbook);
                                                oWorkbook = null;
                                            }
                                            oApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, oApp, new Object[] { 0, missing, missing });
                                        } catch { }
                                    }
                                    // Document and Documents are released here when the
                                    // application object exists, or by the checks after this block
                                    // when it does not. Because each variable is nulled after
                                    // release, none is released twice.
                                    if (oWorkbook != null) {
                                        Marshal.ReleaseComObject(oWorkbook);
                                        oWorkbook = null;
                                    }
                                    if (oWorkbooks != null) {
                                        Marshal.ReleaseComObject(oWorkbooks);
                                        oWorkbooks = null;
                                    }
                                    Marshal.ReleaseComObject(oApp);
                                    oApp = null;
                                }
                                if (oWorkbook != null) {
                                    Marshal.ReleaseComObject(oWorkbook);
                                    oWorkbook = null;
                                }
                                if (oWorkbooks != null) {
                                    Marshal.ReleaseComObject(oWorkbooks);
                                    oWorkbooks = null;
                                }
                            }
                            break;
                    }

                    // On success the form keeps the file name without folder or extension, shows
                    // it in its caption as titleName, a dash and that name, and confirms with a
                    // message. For example, a save to axis1.par sets the caption to
                    // titleName-axis1.
                    if (bResult) {
                        parameterFileName = Path.GetFileNameWithoutExtension(dlg.FileName);
                        this.Text = titleName + "-" + parameterFileName;
                        MessageBox.Show(this, GlobalVariable.MessageString[22], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                }
                // Reached after a cancelled dialog or a failed or unmatched save; the using block
                // disposes the dialog either way.
                return false;
            }
        }
    }
}
