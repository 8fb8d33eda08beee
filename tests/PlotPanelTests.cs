/*
 * Drives PlotPanel through a shown 800x600 form holding a docked TestPanel and a figure of two
 * charts, feeding it synthetic mouse and key events and reading the results back. Helpers use
 * reflection to reach private state: the chart-to-DrawPanel map, the data cursor list, menu fields
 * and the Save method. Assertions can then check ranges, cursor samples, layout and saved files
 * directly. Points are built by At, which turns chart values into PlotPanel coordinates. xUnit
 * builds a fresh instance per test, so each test starts from the constructor's figure, and Dispose
 * closes the form and deletes the temp directory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using EUClass;
using SDAClass;
using SDAPlotForm;
using SDAPlotForm.Component;
using Xunit;

namespace GalvoNor.Tests
{
    public class PlotPanelTests : IDisposable
    {
        /// <summary>
        /// Instance-only flags: every reflected member used here is an instance field, property or
        /// method, public or private; static members are not found with these flags.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>以受保護的 On... 方法送出滑鼠與鍵盤事件的 PlotPanel</summary>
        private class TestPanel : PlotPanel
        {
            /// <summary>
            /// The press reports one click; the move below reports zero clicks with the left button
            /// held, which is how a drag looks to the handlers.
            /// </summary>
            public void Down(Point pt, MouseButtons button = MouseButtons.Left) { OnMouseDown(new MouseEventArgs(button, 1, pt.X, pt.Y, 0)); }
            public void Move(Point pt) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, pt.X, pt.Y, 0)); }
            public void Up(Point pt, MouseButtons button = MouseButtons.Left)
            {
                // A capture change follows the release, mirroring the capture loss a real button
                // release causes, so any handling tied to that event also runs.
                OnMouseUp(new MouseEventArgs(button, 1, pt.X, pt.Y, 0));
                OnMouseCaptureChanged(EventArgs.Empty);
            }
            /// <summary>
            /// The press and release go to the same point, so a tool sees a click with no drag
            /// distance.
            /// </summary>
            public void Click(Point pt, MouseButtons button = MouseButtons.Left) { Down(pt, button); Up(pt, button); }
            /// <summary>
            /// The double click is raised between the press and the release at the same point.
            /// </summary>
            public void DoubleClickAt(Point pt) { Down(pt); OnDoubleClick(EventArgs.Empty); Up(pt); }
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
            /// <summary>
            /// The whole client rectangle is passed as the clip, so every chart area is painted
            /// into the given Graphics.
            /// </summary>
            public void PaintTo(Graphics grfx) { OnPaint(new PaintEventArgs(grfx, ClientRectangle)); }
        }

        private readonly Form form = new Form();
        private readonly TestPanel panel = new TestPanel();
        private readonly Figure figure = new Figure();
        /// <summary>
        /// A GUID-suffixed folder keeps the files of separate test instances apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "PlotPanelTests" + Guid.NewGuid().ToString("N"));

        /// <summary>兩個圖表, 各有紅、藍兩條曲線 (y = ±x(10 - x) 依圖表放大), 顯示在 800x600 的視窗</summary>
        public PlotPanelTests()
        {
            Directory.CreateDirectory(dir);
            for (int c = 0; c < 2; c++)
            {
                Chart chart = new Chart();
                chart.Title = "Chart" + c;
                chart.DescriptionX = "X";
                chart.DescriptionY = "Y";
                for (int s = 0; s < 2; s++)
                {
                    // Eleven samples x = 0..10 with y = ±x(10 - x)(c + 1); for example chart 0 at
                    // x = 4 gives 24 and -24, and chart 1 at x = 4 gives 48 and -48, which later
                    // tests hit directly.
                    Series series = new Series(Enumerable.Range(0, 11).Select(i => new PointD(i, (s == 0 ? 1 : -1) * i * (10 - i) * (c + 1))).ToArray());
                    series.LineName = "S" + s;
                    series.LineColor = s == 0 ? Color.Red : Color.Blue;
                    chart.Add(series);
                }
                figure.Charts.Add(chart);
            }
            form.ClientSize = new Size(800, 600);
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            // The form is shown and its messages pumped before the figure is assigned, so the
            // panel already has its docked size when the figure is laid out.
            form.Show();
            Application.DoEvents();
            panel.Figure = figure;
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private PlotPanel.DrawPanel DrawPanelOf(Chart chart)
        {
            // Looks up the DrawPanel built for a chart in the panel's private dictChart map; the
            // as cast yields null when the entry is not a DrawPanel.
            return ((IDictionary)typeof(PlotPanel).GetField("dictChart", Any).GetValue(panel))[chart] as PlotPanel.DrawPanel;
        }

        /// <summary>圖表上實際座標 (x, y) 在 PlotPanel 上的位置</summary>
        private Point At(Chart chart, double x, double y)
        {
            PlotPanel.DrawPanel dp = DrawPanelOf(chart);
            Point pt = dp.RealCoordinatesConvertToClientCoordinates(new PointD(x, y));
            // The conversion gives a point in DrawPanel client coordinates; adding the DrawPanel's
            // location makes it a point on the PlotPanel, where the synthetic events are
            // delivered.
            return new Point(pt.X + dp.Location.X, pt.Y + dp.Location.Y);
        }

        /// <summary>圖表目前顯示的範圍: 左、右、上、下的實際值</summary>
        private double[] Range(Chart chart)
        {
            // The range is read from an undo snapshot taken with reason LocalZoom, in the order
            // left, right, top, bottom.
            PlotPanel.UndoRedoManager.UndoRedoObject o = DrawPanelOf(chart).GetUndoRedoObject(PlotPanel.UndoRedoManager.UndoRedoReason.LocalZoom);
            return new[] { o.LeftValue, o.RightValue, o.TopValue, o.BottomValue };
        }

        private IList DataCursors(Chart chart)
        {
            // Returns the live list, so a reference kept by a test reflects later additions and
            // deletions.
            return (IList)typeof(PlotPanel.DrawPanel).GetField("listDataCursor", Any).GetValue(DrawPanelOf(chart));
        }

        private static PointD DataOf(object dataCursor)
        {
            return (PointD)dataCursor.GetType().GetProperty("Data", Any).GetValue(dataCursor, null);
        }

        private object PanelField(string name)
        {
            return typeof(PlotPanel).GetField(name, Any).GetValue(panel);
        }

        private void SaveTo(string path)
        {
            // The overload taking a single string is chosen explicitly; the file extension decides
            // which format the tests expect.
            typeof(PlotPanel).GetMethod("Save", Any, null, new[] { typeof(string) }, null).Invoke(panel, new object[] { path });
        }

        private static int CountColor(Bitmap bmp, Color color)
        {
            // Compares exact ARGB values, so anti-aliased or blended pixels of a curve are not
            // counted.
            int n = 0;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            return n;
        }

        [Fact]
        public void PaintDrawsBothChartsWithCurvesAxesAndLabels()
        {
            using (Bitmap bmp = new Bitmap(panel.ClientSize.Width, panel.ClientSize.Height))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    grfx.Clear(Color.White);
                    panel.PaintTo(grfx);
                }
                // Bounds are taken after painting, in figure order, so index 0 is chart 0.
                Rectangle[] bounds = figure.Charts.Cast<Chart>().Select(c => DrawPanelOf(c).Bounds).ToArray();
                // The two charts are stacked with the first fully above the second.
                Assert.True(bounds[0].Bottom < bounds[1].Top);
                Assert.True(CountColor(bmp, Color.Red) > 200);
                Assert.True(CountColor(bmp, Color.Blue) > 200);
                // 座標軸: 兩個圖表的左邊界是黑線
                foreach (Rectangle r in bounds)
                    Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(r.Left, r.Top + r.Height / 4).ToArgb());
                // 標題文字畫在圖表區上方
                Assert.Contains(Enumerable.Range(bounds[0].Left, bounds[0].Width).SelectMany(x => Enumerable.Range(bounds[0].Top - 30, 24).Select(y => bmp.GetPixel(x, y))), c => c.R + c.G + c.B < 200);
            }
        }

        [Fact]
        public void ZoomInByBoxThenUndoAndRedo()
        {
            Chart chart = figure.Charts[0];
            double[] full = Range(chart);
            panel.Tool = PlotPanel.ToolType.ZoomIn;
            // Drags a box from (2, 20) to (6, -10); after release the X range should be about 2 to
            // 6, within 0.1.
            panel.Down(At(chart, 2, 20));
            panel.Move(At(chart, 6, -10));
            panel.Up(At(chart, 6, -10));
            double[] zoomed = Range(chart);
            Assert.InRange(zoomed[0], 1.9, 2.1);
            Assert.InRange(zoomed[1], 5.9, 6.1);
            Assert.True(panel.CanUndo);

            panel.Undo();
            // Undo must restore the exact original values and Redo the exact zoomed values, not
            // just close ones.
            Assert.Equal(full, Range(chart));
            Assert.True(panel.CanRedo);
            panel.Redo();
            Assert.Equal(zoomed, Range(chart));
        }

        [Fact]
        public void ZoomInByClickHalvesTheRangeAndZoomOutRestoresIt()
        {
            Chart chart = figure.Charts[1];
            double[] full = Range(chart);
            panel.Tool = PlotPanel.ToolType.ZoomIn;
            // One click with ZoomIn should halve the X width and center it on the clicked x = 5,
            // each within 0.1.
            panel.Click(At(chart, 5, 0));
            double[] zoomed = Range(chart);
            Assert.InRange(zoomed[1] - zoomed[0], (full[1] - full[0]) / 2 - 0.1, (full[1] - full[0]) / 2 + 0.1);
            Assert.InRange((zoomed[0] + zoomed[1]) / 2, 4.9, 5.1);

            panel.Tool = PlotPanel.ToolType.ZoomOut;
            panel.Click(At(chart, 5, 0));
            // A ZoomOut click at the same point should return exactly to the full range.
            Assert.Equal(full, Range(chart));
        }

        [Fact]
        public void DoubleClickResetsTheZoom()
        {
            Chart chart = figure.Charts[0];
            double[] full = Range(chart);
            panel.Tool = PlotPanel.ToolType.ZoomIn;
            panel.Click(At(chart, 3, 10));
            // Two zoom-in clicks leave the range well away from full before the double click
            // resets it.
            panel.Click(At(chart, 3, 10));
            Assert.NotEqual(full, Range(chart));
            panel.DoubleClickAt(At(chart, 3, 10));
            Assert.Equal(full, Range(chart));
        }

        [Fact]
        public void MovingAChartByItsBorderCanBeUndone()
        {
            Chart chart = figure.Charts[0];
            PlotPanel.DrawPanel dp = DrawPanelOf(chart);
            Point start = dp.Location;
            // A point on the chart's left border, a quarter of the way down, grabs the chart
            // itself in Select mode.
            Point border = new Point(start.X, start.Y + dp.Size.Height / 4);
            panel.Tool = PlotPanel.ToolType.Select;
            panel.Down(border);
            panel.Move(new Point(border.X + 30, border.Y + 20));
            panel.Up(new Point(border.X + 30, border.Y + 20));
            // The chart moves by the drag offset of (30, 20) exactly.
            Assert.Equal(new Point(start.X + 30, start.Y + 20), dp.Location);

            panel.Undo();
            Assert.Equal(start, dp.Location);
            panel.Redo();
            Assert.Equal(new Point(start.X + 30, start.Y + 20), dp.Location);
        }

        [Fact]
        public void DataCursorSnapsToASampleStepsWithArrowKeysAndIsDeleted()
        {
            Chart chart = figure.Charts[0];
            panel.Tool = PlotPanel.ToolType.DataCursor;
            Point hit = At(chart, 4, 24);
            // Clicks one pixel right of the red sample (4, 24); the cursor must snap onto that
            // sample, not the clicked spot.
            panel.Click(new Point(hit.X + 1, hit.Y));
            IList cursors = DataCursors(chart);
            Assert.Equal(1, cursors.Count);
            Assert.Equal(new PointD(4, 24), DataOf(cursors[0]));

            panel.Key(Keys.Right);
            // Right steps to the next sample: x = 5 gives 5 * 5 = 25.
            Assert.Equal(new PointD(5, 25), DataOf(cursors[0]));
            panel.Key(Keys.Down);
            // Down is expected to land on the last sample (10, 0), and Right there leaves the
            // cursor where it is.
            Assert.Equal(new PointD(10, 0), DataOf(cursors[0]));
            panel.Key(Keys.Right);
            Assert.Equal(new PointD(10, 0), DataOf(cursors[0]));

            panel.Key(Keys.Delete);
            // The list fetched earlier is the live one, so its count drops to zero after Delete.
            Assert.Equal(0, cursors.Count);
        }

        [Fact]
        public void DataCursorMovesOntoAnotherSeriesAndFollowsItsMovedChart()
        {
            Chart chart = figure.Charts[0];
            panel.Tool = PlotPanel.ToolType.DataCursor;
            Point red = At(chart, 4, 24), blue = At(chart, 4, -24);
            panel.Click(new Point(red.X + 1, red.Y));
            // Clicking the blue sample while a cursor exists moves that cursor onto the blue
            // series instead of adding a second one.
            panel.Click(new Point(blue.X + 1, blue.Y));
            IList cursors = DataCursors(chart);
            Assert.Equal(1, cursors.Count);
            Assert.Equal(new PointD(4, -24), DataOf(cursors[0]));
            panel.Key(Keys.Right);
            // Arrow keys now step along the blue series: x = 5 gives -25.
            Assert.Equal(new PointD(5, -25), DataOf(cursors[0]));

            // 移動圖表後按下資料游標: 重繪的範圍含游標的新位置
            PlotPanel.DrawPanel dp = DrawPanelOf(chart);
            Point border = new Point(dp.Location.X, dp.Location.Y + dp.Size.Height / 4);
            panel.Tool = PlotPanel.ToolType.Select;
            panel.Down(border);
            panel.Move(new Point(border.X + 30, border.Y + 20));
            panel.Up(new Point(border.X + 30, border.Y + 20));
            var invalid = new System.Collections.Generic.List<Rectangle>();
            // Subscribed only after the move, so the collected rectangles come from the following
            // press alone.
            panel.Invalidated += (s, e) => invalid.Add(e.InvalidRect);
            Point marker = At(chart, 5, -25);
            panel.Down(marker);
            // The repainted area must contain the cursor's position in the moved chart.
            Assert.Contains(invalid, r => r.Contains(marker));
        }

        [Fact]
        public void ThreeChartsTwoPerRowFillTwoRows()
        {
            // Two cells across and two down: three charts fill the first row and wrap the third to
            // the left of the second row.
            figure.CellRange = new Size(2, 2);
            Chart chart = new Chart();
            chart.Add(new Series(new[] { new PointD(0, 0), new PointD(1, 1) }));
            // The figure is already on the panel, so adding a chart lays out its DrawPanel
            // immediately.
            figure.Charts.Add(chart);
            Rectangle[] b = figure.Charts.Cast<Chart>().Select(c => DrawPanelOf(c).Bounds).ToArray();
            Assert.True(b[0].Right < b[1].Left);
            Assert.True(b[1].Bottom < b[2].Top);
            Assert.True(b[2].Left < b[1].Left);
        }

        [Fact]
        public void LineMenuOfASelectedSeriesSetsStyleAndWidth()
        {
            Chart chart = figure.Charts[1];
            Series blue = chart[1];
            panel.Tool = PlotPanel.ToolType.Select;
            // (3, -42) lies on chart 1's blue series: -3 * 7 * 2 = -42.
            Point hit = At(chart, 3, -42);
            panel.Click(hit);
            // The left click selects the series; the right click on it then opens the line menu.
            panel.Click(hit, MouseButtons.Right);
            ContextMenuStrip menu = (ContextMenuStrip)PanelField("LineContextMenu");
            Assert.True(menu.Visible);
            ToolStripMenuItem width = (ToolStripMenuItem)PanelField("lineWidthMenuItem");
            ToolStripMenuItem style = (ToolStripMenuItem)PanelField("lineStyleMenuItem");
            // Width items are found by their text and style items by the DashStyle kept in their
            // Tag.
            width.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "3").PerformClick();
            style.DropDownItems.Cast<ToolStripItem>().Single(i => (DashStyle)i.Tag == DashStyle.Dash).PerformClick();
            menu.Close();

            Assert.Equal(3, blue.LineWidth);
            Assert.Equal(DashStyle.Dash, blue.LineStyle);
            // Only the selected series changes: the red one keeps width 1 and the blue one stays
            // selected.
            Assert.Equal(1, chart[0].LineWidth);
            Assert.Same(blue, DrawPanelOf(chart).SelectedObject);
        }

        [Fact]
        public void SaveAsTextWritesEachChartsPoints()
        {
            string path = Path.Combine(dir, "plot.txt");
            SaveTo(path);
            string[] lines = File.ReadAllLines(path);
            // The header numbers charts from 1, so the first chart, titled Chart0, is written as
            // Chart1, followed by the series names.
            Assert.Equal("Chart1 : S0,S1", lines[0]);
            // Two header lines precede the rows, so index 6 is the sample at x = 4, giving x and y
            // for each series: 4, 24, 4, -24.
            string[] row = lines[2 + 4].Split(',').Select(s => s.Trim()).ToArray();
            Assert.Equal(new[] { "4", "24", "4", "-24" }, row);
            Assert.Contains("Chart2 : S0,S1", lines);
            // Each chart takes 2 header lines, 11 sample rows and 1 more line: 2 * 14 = 28.
            Assert.Equal(2 * (2 + 11 + 1), lines.Length);
        }

        [Fact]
        public void SaveAsPngAndSpf()
        {
            string png = Path.Combine(dir, "plot.png"), spf = Path.Combine(dir, "plot.spf");
            SaveTo(png);
            using (Bitmap bmp = new Bitmap(png))
            {
                // The saved image has the panel's client size.
                Assert.Equal(panel.ClientSize, bmp.Size);
                Assert.True(CountColor(bmp, Color.Red) > 200);
            }
            SaveTo(spf);
            Figure copy;
            using (FileStream fs = File.OpenRead(spf))
                copy = (Figure)new BinaryFormatter().Deserialize(fs);
            Assert.Equal(2, copy.Charts.Count);
            Assert.Equal("Chart1", copy.Charts[1].Title);
            // Chart 1's blue series at index 4 holds -4 * 6 * 2 = -48.
            Assert.Equal(new PointD(4, -48), copy.Charts[1][1][4]);

            // 讀回的圖表仍通知變更
            int modified = 0;
            copy.Charts[0].ItemModified += (s, e) => modified++;
            copy.Charts[0][0].LineWidth = 2;
            // Change notification must still work on the deserialized chart, raising exactly one
            // ItemModified for one property change.
            Assert.Equal(1, modified);
        }

        [Fact]
        public void PrintDrawsTheChartsOnTheGivenGraphics()
        {
            using (Bitmap bmp = new Bitmap(panel.ClientSize.Width, panel.ClientSize.Height))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    grfx.Clear(Color.White);
                    panel.Print(grfx);
                }
                Assert.True(CountColor(bmp, Color.Red) > 200);
                Assert.True(CountColor(bmp, Color.Blue) > 200);
            }
        }

        [Fact]
        public void LanguageChangedSetsMenuTextsAndPropertyNames()
        {
            // The texts are static and shared by every test, so the old values are kept for the
            // finally block.
            string oldLineColor = PlotPanel.strLineColor, oldName = PropertyGridString.Get("LineName");
            string ini = Path.Combine(dir, "lang.ini");
            // The Plot section sets the static strLineColor text and the property grid display
            // name of LineName.
            File.WriteAllText(ini, "[Plot]\nstrLineColor=Line colour...\nstrPGLineName=Line name\n");
            try
            {
                panel.LanguageChanged(ini, "Plot");
                // Invokes the menu's Opening handler with a null sender, after which the item text
                // is expected to be the loaded value.
                typeof(PlotPanel).GetMethod("LineContextMenu_Opening", Any).Invoke(panel, new object[] { null, new CancelEventArgs() });
                Assert.Equal("Line colour...", ((ToolStripMenuItem)PanelField("lineColorMenuItem")).Text);
                Assert.Equal("Line name", TypeDescriptor.GetProperties(typeof(PlotPanel.PropertyGridSeries))["LineName"].DisplayName);
            }
            finally
            {
                // Restores the shared texts: the display name through a rewritten file and reload,
                // strLineColor by direct assignment.
                File.WriteAllText(ini, "[Plot]\nstrPGLineName=" + oldName + "\n");
                PropertyGridString.LanguageChanged(ini, "Plot");
                PlotPanel.strLineColor = oldLineColor;
            }
        }

        [Fact]
        public void ChartPropertyChangeReachesItsDrawPanel()
        {
            Chart chart = figure.Charts[0];
            int raised = 0;
            panel.FigurePropertyChanged += (s, e) => raised++;
            double[] before = Range(chart);
            // Reversing X should swap the left and right values exactly and raise
            // FigurePropertyChanged at least once.
            chart.IsReverseX = true;
            double[] after = Range(chart);
            Assert.Equal(before[0], after[1]);
            Assert.Equal(before[1], after[0]);
            Assert.True(raised > 0);
        }

        [Fact]
        public void AddingAChartToTheShownFigureLaysOutANewDrawPanel()
        {
            Chart chart = new Chart();
            chart.Add(new Series(new[] { new PointD(0, 0), new PointD(1, 1) }));
            Rectangle first = DrawPanelOf(figure.Charts[0]).Bounds;
            figure.Charts.Add(chart);
            Assert.NotNull(DrawPanelOf(chart));
            // The new chart goes below the existing two and the earlier charts shrink to make
            // room.
            Assert.True(DrawPanelOf(chart).Bounds.Top > DrawPanelOf(figure.Charts[1]).Bounds.Bottom);
            Assert.True(DrawPanelOf(figure.Charts[0]).Bounds.Height < first.Height);

            // 加入曲線: 圖表重新初始化, 範圍含新曲線
            chart.Add(new Series(new[] { new PointD(0, 0), new PointD(30, 5) }));
            // Adding a series re-initializes the chart so the range reaches the new x = 30.
            Assert.True(Range(chart)[1] >= 30);
        }

        /// <summary>在 150 到 500 點寬的視窗中各配置一個新圖表 (一條 X 由 fromX 到 toX 的曲線), 再交給 check</summary>
        private void ForEachWidth(double fromX, double toX, Action<Chart> check)
        {
            // 36 widths from 150 to 500 in steps of 10, each at height 300 and each with a fresh
            // one-chart figure assigned.
            for (int width = 150; width <= 500; width += 10)
            {
                form.ClientSize = new Size(width, 300);
                Chart chart = new Chart();
                chart.Add(new Series(new[] { new PointD(fromX, 0), new PointD(toX, 1) }));
                Figure f = new Figure();
                f.Charts.Add(chart);
                panel.Figure = f;
                check(chart);
            }
        }

        /// <summary>X 軸相鄰的刻度文字不重疊: 兩者寬度的一半相加再加 2 點, 不超過每格的像素</summary>
        private void AssertScaleLabelsXApart(Chart chart)
        {
            PlotPanel.DrawPanel dp = DrawPanelOf(chart);
            // Reads the private grid spacing in pixels, the value step per grid line and the
            // origin.
            int pixelGrid = (int)typeof(PlotPanel.DrawPanel).GetField("nPixelGridX", Any).GetValue(dp);
            double unitGrid = (double)typeof(PlotPanel.DrawPanel).GetField("unitGridX", Any).GetValue(dp);
            int originX = ((Point)typeof(PlotPanel.DrawPanel).GetField("origin", Any).GetValue(dp)).X;
            using (Graphics grfx = panel.CreateGraphics())
            using (Font font = chart.ScaleFontProperty.GetFont())
            {
                // Integer division starts k at the first grid line at or right of the left edge;
                // the loop runs while the next line is still inside the width.
                for (int k = -(originX / pixelGrid); originX + (k + 1) * pixelGrid < dp.Size.Width; k++)
                {
                    string a = Math.Round(k * unitGrid, 4).ToString(), b = Math.Round((k + 1) * unitGrid, 4).ToString();
                    // Each pair of neighbouring labels needs half of each measured width plus 2
                    // pixels; labels 40 and 60 pixels wide need 20 + 30 + 2 = 52 pixels per grid.
                    double halves = Math.Ceiling(grfx.MeasureString(a, font).Width) / 2 + Math.Ceiling(grfx.MeasureString(b, font).Width) / 2;
                    Assert.True(halves + 2 <= pixelGrid, a + " / " + b + ": " + pixelGrid + " px, width " + dp.Size.Width);
                }
            }
        }

        [Fact]
        public void XScaleLabelsDoNotOverlap()
        {
            // X 資料全為負值 (最大值 0): 配置時的刻度由最小值計算
            ForEachWidth(-9999, 0, AssertScaleLabelsXApart);
            // 0 到 1000: 加入曲線後重新初始化, 遠處較寬的刻度文字 (1000) 也要量
            ForEachWidth(0, 1000, chart =>
            {
                // Adding a series reinitializes the scale, and the labels are checked after that.
                chart.Add(new Series(new[] { new PointD(0, 1), new PointD(1000, 0) }));
                AssertScaleLabelsXApart(chart);
            });
        }

        [Fact]
        public void XDataSymmetricAboutZeroKeepsZeroInTheMiddle()
        {
            // -10 到 10: 格數為奇數時減一, 0 兩側的格數相同
            ForEachWidth(-10, 10, chart =>
            {
                chart.Add(new Series(new[] { new PointD(-10, 1), new PointD(10, 0) }));
                double[] range = Range(chart);
                // The left and right values must match in size with opposite signs, to 6 decimals.
                Assert.Equal(-range[0], range[1], 6);
            });
        }

        [Fact]
        public void ListWithEventsReportsAddAndRemoveAndChartsRefuseDuplicates()
        {
            ChartCollection charts = new ChartCollection();
            var events = new System.Collections.Generic.List<string>();
            // Each event is recorded as modification, start index, count and the collection's
            // count after the change.
            charts.ListModified += (s, e) => events.Add(e.Modification + ":" + e.StartIndex + ":" + e.Count + ":" + ((ChartCollection)s).Count);
            Chart a = new Chart(), b = new Chart();
            charts.Add(a);
            charts.AddRange(new[] { b });
            // Adding or inserting a chart already in the collection throws ApplicationException.
            Assert.Throws<ApplicationException>(() => charts.Add(a));
            Assert.Throws<ApplicationException>(() => charts.Insert(0, b));
            charts.Remove(a);
            // A second removal returns false and adds no event, so the expected list holds only
            // one ItemRemoved.
            Assert.False(charts.Remove(a));
            charts.Clear();
            // Clear reports the one chart it removed and a final count of 0.
            Assert.Equal(new[] { "ItemAdded:0:1:1", "RangeAdded:1:1:2", "ItemRemoved:0:1:1", "Cleared:0:1:0" }, events);

            // 移出集合的圖表不再通知
            int seriesCount = 0;
            charts.ChartSeriesCountChanged += (s, e) => seriesCount++;
            charts.Add(b);
            b.Add(new Series(new PointD[0]));
            // After RemoveAt the chart is detached, so its later series addition is not counted
            // and only the first one is.
            charts.RemoveAt(0);
            b.Add(new Series(new PointD[0]));
            Assert.Equal(1, seriesCount);
        }
    }
}
