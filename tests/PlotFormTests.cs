/*
 * Tests PlotForm through a nested subclass that exposes its inherited tab strip, cell container
 * and toolbar. Mouse input is simulated by calling Control's protected On* methods through
 * reflection. ShowForm shows an 800×600 form and adds the given figures, each one chart with three
 * points from MakeFigure. Cells returns the visible cells sorted by row and then column, and
 * FigureOf reads the figure shown in a cell. Split picks a grid size from the toolbar's split
 * drop-down, and the tests then check tabs, figure placement, border and title dragging, printing,
 * property editing and language texts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EUControl;
using SDAClass;
using SDAPlotForm;
using SDAPlotForm.Component;
using Xunit;

namespace GalvoNor.Tests
{
    public class PlotFormTests
    {
        private class TestPlotForm : PlotForm
        {
            public TabStrip TabStrip { get { return tabStrip1; } }
            public Panel LatticeContainer { get { return windowLatticeContainer; } }
            /// <summary>
            /// MenuStrip derives from ToolStrip, so it is filtered out. Single throws if anything
            /// other than exactly one toolbar remains.
            /// </summary>
            public ToolStrip ToolBar { get { return Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip)); } }
        }

        private static Figure MakeFigure(string text)
        {
            Chart chart = new Chart();
            chart.Add(new Series(new[] { new PointD(0, 0), new PointD(1, 1), new PointD(2, 0) }));
            Figure figure = new Figure();
            figure.Text = text;
            figure.Charts.Add(chart);
            return figure;
        }

        private static TestPlotForm ShowForm(params Figure[] figures)
        {
            TestPlotForm form = new TestPlotForm();
            form.Size = new Size(800, 600);
            form.Show();
            // DoEvents processes the messages queued by Show before figures are added.
            Application.DoEvents();
            foreach (Figure figure in figures) form.AddFigure(figure);
            return form;
        }

        /// <summary>看得見的視窗格子, 依列再依欄排列</summary>
        private static Control[] Cells(TestPlotForm form)
        {
            // For a 2×2 split the order is top-left, top-right, bottom-left, bottom-right.
            return form.LatticeContainer.Controls.Cast<Control>().Where(c => c.Visible).OrderBy(c => c.Top).ThenBy(c => c.Left).ToArray();
        }

        private static Figure FigureOf(Control cell)
        {
            // The first child of each cell is cast to PlotPanel. An empty cell gives a null
            // Figure, which the tests compare against.
            return ((PlotPanel)cell.Controls[0]).Figure;
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // The MethodInfo comes from Control, but Invoke dispatches virtually, so the control's
            // own override of the handler runs.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static MouseEventArgs Mouse(MouseButtons button, int x, int y)
        {
            // A move with no button pressed has a click count of 0, and any button press has a
            // count of 1.
            return new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, x, y, 0);
        }

        /// <summary>在分割下拉表格上點選 rows x columns</summary>
        private static void Split(TestPlotForm form, int rows, int columns)
        {
            ToolStripDropDownButton split = (ToolStripDropDownButton)form.ToolBar.Items["tbSplit"];
            TableSplitControl table = (TableSplitControl)((ToolStripControlHost)split.DropDown.Items[0]).Control;
            int step = table.CellSize + table.CellSpacing;
            // Aims at the centre of the grid cell that stands for rows × columns, past a 2-pixel
            // offset. For example, with CellSize 20 and CellSpacing 4, step is 24, and 2 columns
            // give x = 2 + 24 + 12 = 38.
            int x = 2 + (columns - 1) * step + step / 2, y = 2 + (rows - 1) * step + step / 2;
            // The move comes before the release, so the release happens over the chosen grid cell.
            Raise(table, "OnMouseMove", Mouse(MouseButtons.None, x, y));
            Raise(table, "OnMouseUp", Mouse(MouseButtons.Left, x, y));
        }

        [Fact]
        public void AddFigureAddsATabAndShowsTheFigure()
        {
            Figure a = MakeFigure("A"), b = MakeFigure("B");
            using (TestPlotForm form = ShowForm(a))
            {
                Assert.False(form.TabStrip.Visible);
                form.AddFigure(b);
                Assert.True(form.TabStrip.Visible);
                Assert.Same(b, FigureOf(Cells(form).Single()));
                form.TabStrip.SelectedAssignTab(0);
                Assert.Same(a, FigureOf(Cells(form).Single()));
                // Adding a figure that the form already holds throws an ApplicationException.
                Assert.Throws<ApplicationException>(() => form.AddFigure(a));
            }
        }

        [Fact]
        public void SplitDropDownSetsRowsByColumns()
        {
            Figure a = MakeFigure("A"), b = MakeFigure("B"), c = MakeFigure("C");
            using (TestPlotForm form = ShowForm(a, b, c))
            {
                Split(form, 1, 2);
                Control[] cells = Cells(form);
                Assert.Equal(2, cells.Length);
                Assert.Equal(cells[0].Top, cells[1].Top);
                Assert.Equal(cells[0].Right, cells[1].Left);
                // With three figures in a 1×2 split, the expected order is c and then b.
                Assert.Equal(new[] { c, b }, cells.Select(FigureOf));

                Split(form, 2, 2);
                cells = Cells(form);
                Assert.Equal(4, cells.Length);
                // In a 2×2 split the figures appear in the order they were added, and the fourth
                // cell is empty.
                Assert.Equal(new[] { a, b, c, null }, cells.Select(FigureOf));
            }
        }

        [Fact]
        public void ClosingATabDeletesItsFigure()
        {
            Figure a = MakeFigure("A"), b = MakeFigure("B");
            using (TestPlotForm form = ShowForm(a, b))
            {
                form.TabStrip.CloseAssignTab(1);
                Assert.Same(a, FigureOf(Cells(form).Single()));
                // With one tab left the tab strip hides. Closing the last tab leaves the cell
                // empty.
                Assert.False(form.TabStrip.Visible);
                form.TabStrip.CloseAssignTab(0);
                Assert.Null(FigureOf(Cells(form).Single()));
            }
        }

        [Fact]
        public void DraggingATitleOntoAnotherCellSwapsTheFigures()
        {
            Figure a = MakeFigure("A"), b = MakeFigure("B");
            using (TestPlotForm form = ShowForm(a, b))
            {
                Split(form, 1, 2);
                Control[] cells = Cells(form);
                Assert.Equal(new[] { a, b }, cells.Select(FigureOf));
                // 先拖曳邊界使兩格寬度不同: 交換後每個圖表要依新的格子排列
                int width = cells[0].Width;
                // Pressing at width - 1 grabs the border, and the move of 200 pixels widens the
                // first cell before the title is dragged.
                Raise(cells[0], "OnMouseDown", Mouse(MouseButtons.Left, width - 1, 100));
                Raise(cells[0], "OnMouseMove", Mouse(MouseButtons.Left, width + 199, 100));
                Raise(cells[0], "OnMouseUp", Mouse(MouseButtons.Left, width + 199, 100));
                // Pressing at (20, 10) grabs the title. The drop point is the same spot inside the
                // second cell, expressed in the first cell's coordinates.
                Raise(cells[0], "OnMouseDown", Mouse(MouseButtons.Left, 20, 10));
                Raise(cells[0], "OnMouseMove", Mouse(MouseButtons.Left, cells[1].Left - cells[0].Left + 20, 10));
                Raise(cells[0], "OnMouseUp", Mouse(MouseButtons.Left, cells[1].Left - cells[0].Left + 20, 10));
                // The same cells array is read again: the figures swap, while the cell controls
                // stay in place.
                Assert.Equal(new[] { b, a }, cells.Select(FigureOf));
                foreach (PlotPanel plotPanel in cells.Select(c => (PlotPanel)c.Controls[0]))
                {
                    // listDrawPanel is private, so it is read by reflection.
                    foreach (PlotPanel.DrawPanel drawPanel in (System.Collections.IEnumerable)typeof(PlotPanel).GetField("listDrawPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plotPanel))
                    {
                        // Every draw panel must lie inside its PlotPanel after the swap, even
                        // though the two cells now differ in width.
                        Assert.True(plotPanel.ClientRectangle.Contains(drawPanel.Bounds), drawPanel.Bounds + " / " + plotPanel.ClientRectangle);
                    }
                }
            }
        }

        [Fact]
        public void DraggingATitleOntoAnEmptyCellMovesTheFigureThatCanThenBeClosed()
        {
            Figure a = MakeFigure("A");
            using (TestPlotForm form = ShowForm(a))
            {
                Split(form, 1, 2);
                Control[] cells = Cells(form);
                Assert.Equal(new[] { a, null }, cells.Select(FigureOf));
                Raise(cells[0], "OnMouseDown", Mouse(MouseButtons.Left, 20, 10));
                Raise(cells[0], "OnMouseMove", Mouse(MouseButtons.Left, cells[1].Left - cells[0].Left + 20, 10));
                Raise(cells[0], "OnMouseUp", Mouse(MouseButtons.Left, cells[1].Left - cells[0].Left + 20, 10));
                Assert.Equal(new[] { null, a }, cells.Select(FigureOf));
                form.TabStrip.CloseAssignTab(0);
                Assert.Equal(new Figure[] { null, null }, cells.Select(FigureOf));
            }
        }

        [Fact]
        public void PrintFitsAFigureWiderThanThePageIntoTheMarginBounds()
        {
            using (TestPlotForm form = ShowForm(MakeFigure("A")))
            using (Bitmap page = new Bitmap(425, 550))
            {
                // Widening the form to 1200 makes the figure much wider than the 325-pixel margin.
                form.Width = 1200;
                Application.DoEvents();
                Rectangle margin = new Rectangle(50, 50, 325, 450);
                using (Graphics grfx = Graphics.FromImage(page))
                {
                    // Magenta marks untouched pixels. Every other pixel was drawn by the print
                    // handler and must lie inside the margin.
                    grfx.Clear(Color.Magenta);
                    // The arguments are the graphics, the margin bounds, the page bounds, and null
                    // page settings.
                    PrintPageEventArgs e = new PrintPageEventArgs(grfx, margin, new Rectangle(0, 0, 425, 550), null);
                    typeof(PlotForm).GetMethod("printDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, e });
                }
                int drawn = 0;
                for (int y = 0; y < page.Height; y++)
                    for (int x = 0; x < page.Width; x++)
                        if (page.GetPixel(x, y).ToArgb() != Color.Magenta.ToArgb())
                        {
                            Assert.True(margin.Contains(x, y), x + "," + y);
                            drawn++;
                        }
                // More than 1000 drawn pixels shows that the figure was printed and not just
                // skipped.
                Assert.True(drawn > 1000);
            }
        }

        [Fact]
        public void DraggingABorderMovesItAndKeepsTheMinimumCellSize()
        {
            using (TestPlotForm form = ShowForm(MakeFigure("A")))
            {
                Split(form, 1, 2);
                Control[] cells = Cells(form);
                int width = cells[0].Width, total = cells[0].Width + cells[1].Width;
                Raise(cells[0], "OnMouseDown", Mouse(MouseButtons.Left, width - 1, 100));
                Raise(cells[0], "OnMouseMove", Mouse(MouseButtons.Left, width + 39, 100));
                // Pressing at width - 1 and moving to width + 39 is a 40-pixel drag, so the border
                // and the first cell's width move by 40.
                Assert.Equal(width + 40, cells[0].Width);
                Assert.Equal(cells[0].Right, cells[1].Left);
                // The drag goes past the combined width, so the second cell is held at its
                // 25-pixel minimum and the total width is preserved.
                Raise(cells[0], "OnMouseMove", Mouse(MouseButtons.Left, total + 100, 100));
                Raise(cells[0], "OnMouseUp", Mouse(MouseButtons.Left, total + 100, 100));
                Assert.Equal(25, cells[1].Width);
                Assert.Equal(total, cells[0].Width + cells[1].Width);
            }
        }

        [Fact]
        public void PropertyGridEditReachesTheSelectedChart()
        {
            Figure a = MakeFigure("A");
            using (TestPlotForm form = ShowForm(a))
            {
                PropertyGrid grid = form.Controls.OfType<PropertyGrid>().Single();
                PlotPanel plotPanel = (PlotPanel)Cells(form).Single().Controls[0];
                // The toolbar's select button sets the plot panel's tool to Select, which clicking
                // a chart needs.
                form.ToolBar.Items["tbSelect"].PerformClick();
                Assert.Equal(PlotPanel.ToolType.Select, plotPanel.Tool);
                MouseEventArgs click = Mouse(MouseButtons.Left, plotPanel.Width / 2, plotPanel.Height / 2);
                // A press and release at the panel's centre select the chart there, and the
                // property grid then shows a PropertyGridChart wrapper for it.
                Raise(plotPanel, "OnMouseDown", click);
                Raise(plotPanel, "OnMouseUp", click);
                Assert.IsType<PlotPanel.PropertyGridChart>(grid.SelectedObject);
                // Setting BackColor through the type descriptor, as the grid would, must change
                // the figure's own chart.
                TypeDescriptor.GetProperties(grid.SelectedObject)["BackColor"].SetValue(grid.SelectedObject, Color.Yellow);
                Assert.Equal(Color.Yellow, a.Charts[0].BackColor);
            }
        }

        [Fact]
        public void LanguageChangedChangesTheToolBarTexts()
        {
            // The language files are read from the Language folder next to the test binaries.
            string languageDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            using (TestPlotForm form = ShowForm())
            {
                form.LanguageChanged(Path.Combine(languageDir, "en-US.ini"), "FFTForm");
                Assert.Equal("Zoom In", form.ToolBar.Items["tbZoomIn"].Text);
                // strDeleteAll and strDataCursorStyle are static, so a language change affects
                // every form. Switching back to zh-TW restores them for later tests.
                Assert.Equal("Delete All", PlotForm.strDeleteAll);
                Assert.Equal("Data Cursor Style", PlotPanel.strDataCursorStyle);
                form.LanguageChanged(Path.Combine(languageDir, "zh-TW.ini"), "FFTForm");
                Assert.Equal("放大", form.ToolBar.Items["tbZoomIn"].Text);
                Assert.Equal("全部刪除", PlotForm.strDeleteAll);
                Assert.Equal("資料游標樣式", PlotPanel.strDataCursorStyle);
            }
        }
    }
}
