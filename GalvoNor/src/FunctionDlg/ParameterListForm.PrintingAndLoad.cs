/*
 * Prints the parameter list as a paged table, and lays out the on-screen parameter grid when the
 * form loads. BeginPrint resets a page counter and a parameter cursor, which are fields. PrintPage
 * then draws rows from printParameters, starting at that cursor, until the bottom margin is
 * reached, and sets HasMorePages so the next call carries on where it stopped. EndPrint clears the
 * preview flag. OnLoad chooses column widths from the font setting and builds the grid columns in
 * a fixed order. It then uses those widths to place the value editing panel and the helper box.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using CustomPopManager;
using SDAControl;
using EUControl;

#endregion  // Using Directives

namespace GalvoNor.FunctionDlg
{
    internal partial class ParameterListForm : FunctionForm
    {
        #region Methods (4) 

        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Both fields are read and advanced across PrintPage calls, so they must be reset for
            // every job, whether preview or printer. Without this, a second job would begin past
            // the last parameter and print only an empty table.
            currentPrintPageNumber = 1;
            currentPrintParameterIndex = 0;
        }
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // The origin is moved to the top-left corner of the margin. For a real printer the
            // PrintableArea offset is subtracted, because the printer's Graphics origin already
            // sits at the corner of the printable area rather than the page corner.
            if (bPreviewPrint)
				g.TranslateTransform(e.MarginBounds.X, e.MarginBounds.Y);
			else
				g.TranslateTransform(e.MarginBounds.X - e.PageSettings.PrintableArea.X, e.MarginBounds.Y - e.PageSettings.PrintableArea.Y);

            // y is the vertical position measured from the top margin after the translate, and it
            // grows as each band is drawn.
            int y = 0;

            using (Font headFont = new Font("Arial", 12, FontStyle.Bold))
            using (Font generalFont = new Font("Arial", 10))
            using (StringFormat sf = new StringFormat())
            {
                // The large centred title appears only on the first page; later pages start
                // straight at the top rule.
                if (currentPrintPageNumber == 1)
                {
                    using (Font titleFont = new Font("Arial", 36, FontStyle.Bold))
                    {
                        SizeF sz = g.MeasureString(Properties.Settings.Default.CurrentServoSeries, titleFont);
                        // Rounding up keeps the centring offset and the advance of y whole, so the
                        // rule below never cuts into the title.
                        sz.Width = (float)Math.Ceiling(sz.Width);
                        sz.Height = (float)Math.Ceiling(sz.Height);
                        g.DrawString(Properties.Settings.Default.CurrentServoSeries, titleFont, Brushes.MidnightBlue, (e.MarginBounds.Width - sz.Width) / 2, 0);

                        // The gap below the title is the title height plus one header-font line.
                        y += (int)(sz.Height + headFont.Height);
                    }
                }

                g.DrawLine(Pens.Black, 0, y, e.MarginBounds.Width - 1, y);
                // Steps past the one-unit rule, so the header text starts below it.
                y += 1;

                // The top of the header; the vertical column lines are drawn from here down to the
                // last row.
                int headColY = y;

                string[] strHeaders = new string[6];
                Rectangle[] headRects = new Rectangle[6];

                // The English layout gives the first column 100 units, while the other layout
                // gives it 60, and every later column shifts to match. In both, the last column
                // takes the rest of the margin width; for example, a margin width of 650 leaves
                // 250 for the description in English.
                if (GlobalVariable.CurrentLanguage == "en-US")
                {
                    strHeaders[0] = "Parameter";
                    strHeaders[1] = "Symbol";
                    strHeaders[2] = "Value";
                    strHeaders[3] = "Default";
                    strHeaders[4] = "Unit";
                    strHeaders[5] = "Description";

                    headRects[0] = new Rectangle(0, y, 100, headFont.Height);
                    headRects[1] = new Rectangle(100, y, 70, headFont.Height);
                    headRects[2] = new Rectangle(170, y, 80, headFont.Height);
                    headRects[3] = new Rectangle(250, y, 80, headFont.Height);
                    headRects[4] = new Rectangle(330, y, 70, headFont.Height);
                    headRects[5] = new Rectangle(400, y, e.MarginBounds.Width - 400, headFont.Height);
                }
                else
                {
                    strHeaders[0] = strParameter;
                    strHeaders[1] = strSymbol;
                    strHeaders[2] = strSetValue;
                    strHeaders[3] = strInitialValue;
                    strHeaders[4] = strUnit;
                    strHeaders[5] = strDescription;

                    headRects[0] = new Rectangle(0, y, 60, headFont.Height);
                    headRects[1] = new Rectangle(60, y, 70, headFont.Height);
                    headRects[2] = new Rectangle(130, y, 80, headFont.Height);
                    headRects[3] = new Rectangle(210, y, 80, headFont.Height);
                    headRects[4] = new Rectangle(290, y, 70, headFont.Height);
                    headRects[5] = new Rectangle(360, y, e.MarginBounds.Width - 360, headFont.Height);
                }

                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoClip; // Mono 列印時, 以矩形裁切的文字整個不會印出

                for (int i = 0; i < strHeaders.Length; i++)
                {
                    g.DrawString(strHeaders[i], headFont, Brushes.SteelBlue, headRects[i], sf);
                }
                y += headFont.Height;

                // Drawn at y - 1 so the rule lies on the last row of the header band instead of
                // inside the first data row.
                g.DrawLine(Pens.Black, 0, y - 1, e.MarginBounds.Width - 1, y - 1);

                // The header rectangles are reused as body cells, keeping their X and Width. Only
                // the height changes to the body font, and they move to the first row position.
                for (int i = 0; i < headRects.Length; i++)
                {
                    headRects[i].Height = generalFont.Height;
                    headRects[i].Y = y;
                }

                // Each column gets its own alignment: value and default are right-aligned, symbol
                // and unit are centred, and parameter and description are left-aligned.
                StringFormat[] sfs = new StringFormat[headRects.Length];
                for (int i = 0; i < sfs.Length; i++)
                {
                    sfs[i] = new StringFormat(StringFormatFlags.NoClip);
                }
                sfs[0].Alignment = StringAlignment.Near;
                sfs[0].LineAlignment = StringAlignment.Center;

                sfs[1].Alignment = StringAlignment.Center;
                sfs[1].LineAlignment = StringAlignment.Center;

                sfs[2].Alignment = StringAlignment.Far;
                sfs[2].LineAlignment = StringAlignment.Center;

                sfs[3].Alignment = StringAlignment.Far;
                sfs[3].LineAlignment = StringAlignment.Center;

                sfs[4].Alignment = StringAlignment.Center;
                sfs[4].LineAlignment = StringAlignment.Center;

                sfs[5].Alignment = StringAlignment.Near;
                sfs[5].LineAlignment = StringAlignment.Center;

                string[] strValues = new string[headRects.Length];

                // Resumes from the cursor kept in the field, so each page continues where the last
                // one stopped.
                while (currentPrintParameterIndex < printParameters.Count)
                {
                    // y counts from the top margin, so it is compared with the margin height. On
                    // break, the cursor still points at the unprinted parameter, which becomes the
                    // first row of the next page.
                    if (y >= e.MarginBounds.Height)
                    {
                        e.HasMorePages = true;
                        break;
                    }

                    Parameter printParameter = printParameters[currentPrintParameterIndex];
                    bool bPrint = true;

                    #region Program Mode Parameter
                    // For this servo type, the listed parameters are dropped from the printout.
                    // The cursor still advances past them further down, so they appear on no page.
                    // Number is zero-based: Group 0, Number 3 would have been labelled PA-04.
                    if (GlobalVariable.ServoType == ServoTypes.SDB)
                    {
                        if (printParameter.Group == 0)
                        {
                            if (printParameter.Number == 3
                                || printParameter.Number >= 7 && printParameter.Number <= 10
                                || printParameter.Number >= 14 && printParameter.Number <= 37)
                                bPrint = false;
                        }
                        if (printParameter.Group == 2) //H
                        {
                            if (printParameter.Number == 13
                                || printParameter.Number >= 27 && printParameter.Number <= 30)
                                bPrint = false;
                        }
                    }
                    #endregion Program Mode Parameter

                    if (bPrint)
                    {
                        // y moves down before drawing, but the cell rectangles still hold the
                        // previous y. The row is therefore drawn in the band that ends at the new
                        // y, then the rectangles move down for the next row.
                        y += generalFont.Height;

                        // Group 0 becomes 'A', 1 becomes 'B', and so on.
                        char groupSymbol = (char)('A' + printParameter.Group);

                        // For example, Group 2 and Number 12 give "PC-13"; D2 pads single digits,
                        // so Number 0 gives "-01".
                        strValues[0] = "P" + groupSymbol + "-" + (printParameter.Number + 1).ToString("D2");
                        // Every table is indexed as [group][number], so each one must cover every
                        // parameter that can be printed.
                        strValues[1] = Symbols[printParameter.Group][printParameter.Number];
                        strValues[2] = settingValues[printParameter.Group][printParameter.Number];
                        strValues[3] = InitialValues[printParameter.Group][printParameter.Number];
                        strValues[4] = Units[printParameter.Group][printParameter.Number];
                        strValues[5] = Descriptions[printParameter.Group][printParameter.Number];

                        for (int i = 0; i < headRects.Length; i++)
                        {
                            g.DrawString(strValues[i], generalFont, Brushes.Black, headRects[i], sfs[i]);
                            headRects[i].Y = y;
                        }

                        // This row separator also sits on the last unit of the row band, matching
                        // the header rule.
                        g.DrawLine(Pens.Black, 0, y - 1, e.MarginBounds.Width - 1, y - 1);
                    }

                    currentPrintParameterIndex++;
                }

                // Vertical lines run at each column's left edge from the header top to the bottom
                // of the last printed row on this page.
                for (int i = 0; i < headRects.Length; i++)
                {
                    g.DrawLine(Pens.Black, headRects[i].X, headColY, headRects[i].X, y - 1);
                }
                // The right border is drawn separately because the column rectangles only give
                // left edges.
                g.DrawLine(Pens.Black, e.MarginBounds.Width - 1, headColY, e.MarginBounds.Width - 1, y - 1);

                // Moving past page 1 stops the title from repeating on later pages.
                currentPrintPageNumber++;

                // These formats are created fresh on each page and are outside the using blocks,
                // so they are released here.
                for (int i = 0; i < sfs.Length; i++)
                {
                    sfs[i].Dispose();
                }
            }
        }
        private void PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            // Printing without preview later will then take the printer-offset branch in
            // PrintPage.
            bPreviewPrint = false;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            #region Set Font
            int headerHeight = 0;
            int paraWidth = 0;
            int symWidth = 0;
            int descWidth = 0;
            int blankWidth1 = 0;
            int blankWidth2 = 0;
            int blankWidth3 = 0;
            int valueWidth = 0;
            int initialWidth = 0;
            int unitWidth = 0;
            int rangeWidth = 0;

            // Any value other than the three listed leaves every width and the header height at
            // zero.
            switch (Properties.Settings.Default.CurrentFont)
            {
                case "Small":
                    headerHeight = 28;
                    paraWidth = 50;
                    symWidth = 50;
                    descWidth = 194;
                    blankWidth1 = 24;
                    blankWidth2 = 24;
                    blankWidth3 = 24;
                    valueWidth = 75;
                    initialWidth = 70;
                    unitWidth = 55;
                    rangeWidth = 100;
                    break;
                case "Regular":
                    headerHeight = 32;
                    paraWidth = 60;
                    symWidth = 60;
                    descWidth = 240;
                    blankWidth1 = 24;
                    blankWidth2 = 24;
                    blankWidth3 = 24;
                    valueWidth = 90;
                    initialWidth = 85;
                    unitWidth = 65;
                    rangeWidth = 108;
                    break;
                case "Big":
                    headerHeight = 36;
                    paraWidth = 70;
                    symWidth = 70;
                    descWidth = 405;
                    blankWidth1 = 24;
                    blankWidth2 = 24;
                    blankWidth3 = 24;
                    valueWidth = 100;
                    initialWidth = 95;
                    unitWidth = 75;
                    rangeWidth = 120;
                    break;
                default:
                    break;
            }
            #endregion Set Font

            #region ExcelTable
            excelTable1.AllowUserToResizeColumns = false;
            excelTable1.HeaderStyles.BackColor = Color.FromArgb(209, 209, 207);
            excelTable1.HeaderStyles.ForeColor = Color.Black;
            excelTable1.HeaderStyles.FontProperty = new EUClass.FontProperty("Arial", GlobalVariable.CurrentFont.SizeInPoints, FontStyle.Bold);
            excelTable1.HeaderStyles.Height = headerHeight;
            excelTable1.RowStyles.ItemBorder3D = true;
            excelTable1.RowStyles.Height = headerHeight;
            excelTable1.GridLines = true;
            excelTable1.GridLinesColor = Color.Black;

            // The column order matters: the position of the value panel below is computed as the
            // sum of the six columns before the value column.
            ExcelTable.ColumnHeader column;

            column = new ExcelTable.ColumnHeader();
            column.Text = strParameter;
            column.BackColor = Color.FromArgb(209, 209, 207);
            column.ForeColor = Color.Black;
            column.FontProperty = excelTable1.HeaderStyles.FontProperty;
            column.ItemAlignment = StringAlignment.Center;
            column.WordWrap = false;
            column.Width = paraWidth;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strSymbol;
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Center;
            column.WordWrap = false;
            column.Width = symWidth;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strDescription;
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Near;
            column.WordWrap = true;
            column.Width = descWidth;
            excelTable1.Columns.Add(column);

            // Three narrow columns with no text and no alignment sit between the description and
            // the value columns.
            column = new ExcelTable.ColumnHeader();
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.Width = blankWidth1;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.Width = blankWidth2;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.Width = blankWidth3;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strSetValue;
            // Unlike the other body columns, the value column uses the current font in bold.
            column.FontProperty = new EUClass.FontProperty(GlobalVariable.CurrentFont.Name, GlobalVariable.CurrentFont.SizeInPoints, FontStyle.Bold);
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Far;
            column.WordWrap = false;
            column.Width = valueWidth;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strInitialValue;
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Far;
            column.WordWrap = false;
            column.Width = initialWidth;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strUnit;
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Far;
            column.WordWrap = false;
            column.Width = unitWidth;
            excelTable1.Columns.Add(column);

            column = new ExcelTable.ColumnHeader();
            column.Text = strRange;
            column.BackColor = Color.FromArgb(255, 215, 215);
            column.ForeColor = Color.Black;
            column.ItemAlignment = StringAlignment.Far;
            column.WordWrap = false;
            column.Width = rangeWidth;
            excelTable1.Columns.Add(column);
            #endregion

            #region ComboBox
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the
            // handler is called directly to fill the grid for the first group.
            cbGroup.SelectedIndex = 0;
            cbGroup_SelectionChangeCommitted(cbGroup, EventArgs.Empty);
            #endregion

            #region Setting Value Panel
            settingValuePanel.Width = valueWidth;
            settingValuePanel.Height = settingValueTextBox.Height;

            settingValueTextBox.Location = Point.Empty;
            // X is the total width of the columns before the value column, and Y is the header
            // height, so the panel sits over the value cell of the first row. With "Regular", that
            // gives 60+60+240+24*3 = 432 and Y = 32.
            settingValuePanel.Location = new Point(paraWidth + symWidth + descWidth + blankWidth1 + blankWidth2 + blankWidth3, excelTable1.HeaderStyles.Height);

            #endregion Setting Value Panel

            #region SmallHelper
            // Placed 5 units below the read-all button, as wide as the initial, unit and range
            // columns together, and four rows high. With "Regular", that is 85+65+108 = 258 wide
            // and 4*32 = 128 high.
            smallHelper.Bounds = new Rectangle(btnReadAllParameter.Left,
                                                btnReadAllParameter.Bottom + 5,
                                                initialWidth+unitWidth+rangeWidth,
                                                4*excelTable1.RowStyles.Height);
            #endregion

            // The popup size is fixed and does not follow the font setting chosen above.
            popManager.ControlSize = new Size(375, 250);
        }
        #endregion Methods 
    }
}
