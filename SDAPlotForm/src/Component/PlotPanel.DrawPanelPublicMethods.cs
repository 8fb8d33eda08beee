/*
 * Lays out one chart panel inside a cell of its parent PlotPanel, converts between screen pixels
 * and data values, and handles selection, hit testing, undo/redo, printing and axis range limits.
 * ReLayout and InitialChart derive the panel's size, grid counts and pixels per grid from the
 * chart's data range. The exponent, scale, origin and local zoom fields they set are what the four
 * conversion methods at the end read. UndoRedo_Zoom, LimitRange_X and LimitRange_Y change
 * localScaleX/Y and originOffsetX/Y, then reposition data cursors and invalidate the parent. The
 * visible flag is cleared during layout, and HitTest, Print and UndoRedo_Zoom do nothing while it
 * is false.
 */
using System;
using System.Collections.Generic;

namespace SDAPlotForm.Component
{
    /// <summary>
    /// 绘图面板类。
    /// </summary>
    public partial class PlotPanel : System.Windows.Forms.UserControl, SDAInterface.ILanguage
    {
        /// <summary>
        /// 绘图画板类。
        /// </summary>
        public partial class DrawPanel : System.IDisposable
        {
            #region 私有变量

            // 图
            private Chart chart;
            // 父组件
            private Component.PlotPanel parent;

            // 标识符
            private uint identify;

            // X轴的幂
            private int exponentX;
            // Y轴的幂
            private int exponentY;
            // X轴局部幂
            private int localExponentX;
            // Y轴局部幂
            private int localExponentY;
            // X轴格数
            private int nGridX;
            // Y轴格数
            private int nGridY;
            // X轴的每格的像素数
            private int nPixelGridX;
            // Y轴的每格的像素数
            private int nPixelGridY;
            // X轴的局部每格的像素数
            private int nLocalPixelGridX;
            // Y轴的局部每格的像素数
            private int nLocalPixelGridY;
            // X轴的每格的单位值
            private double unitGridX;
            // Y轴的每格的单位值
            private double unitGridY;
            // X轴的局部每格的单位值
            private double localUnitGridX;
            // Y轴的局部每格的单位值
            private double localUnitGridY;

            // X轴的比例
            private double scaleX;
            // Y轴的比例
            private double scaleY;
            // X轴的原点偏移量(实际坐标系)
            private long originOffsetX;
            // Y轴的原点偏移量(实际坐标系)
            private long originOffsetY;
            // Y轴的最长字符串的长度
            private int maxLenScaleY;

            // 被选中的对象
            public object selectedObject;
            // 鼠标动作
            private MouseMotion mouseMotion;

            // X轴标签
            private HorizontalLabel labelX;
            // Y轴标签
            private VerticalLabel labelY;
            // 标题标签
            private HorizontalLabel labelTitle;
            // 图例
            private Legend legend;

            // 可见
            private bool visible;

            // 标度字体属性
            private EUClass.FontProperty scaleFontProperty;
            // 背景颜色
            private System.Drawing.Color backColor;
            // X轴标度数字是否反向排列
            private bool bReverseX;
            // Y轴标度数字是否反向排列
            private bool bReverseY;

            // 位置
            private System.Drawing.Point location;
            // 大小
            private System.Drawing.Size size;
            // 实际大小
            private System.Drawing.Size realSize;
            // 父组件的大小
            private System.Drawing.Size sizePlotPanel;

            // X轴的局部比例
            private double localScaleX;
            // Y轴的局部比例
            private double localScaleY;

            // 坐标原点
            private System.Drawing.Point origin;
            // Y轴的最长字符串
            private string strMaxLenScaleY;

            // 局部的选择区域的第一个点
            private System.Drawing.Point ptLocalSelectedStart;
            // 局部的选择区域的第二个点
            private System.Drawing.Point ptLocalSelectedEnd;

            /// <summary>
            /// 基准标签列表。
            /// </summary>
            private List<BasedLabel> listLabel;
            /// <summary>
            /// 数据光标列表。
            /// </summary>
            private List<DataCursor> listDataCursor;
            /// <summary>
            /// 是否创建新的数据光标类。
            /// </summary>
            private bool bCreateNewDataCursor;

            #endregion

            /// <summary>
            /// 获取当前绘图画板的图。
            /// </summary>
            public Chart Chart => chart;
            /// <summary>
            /// 获取当前绘图画板的边界框。
            /// </summary>
            public System.Drawing.Rectangle Bounds { get; set; }
            /// <summary>
            /// 获取当前绘图画板是否可见。
            /// </summary>
            public bool Visible => visible;
            /// <summary>
            /// 获取当前绘图画板是否被选中。
            /// </summary>
            public bool Selected => selectedObject == null ? false : selectedObject == this;

            #region 公共方法
            /// <summary>
            /// 重新布置绘图画板。
            /// </summary>
            public void ReLayout(System.Drawing.Point cellLocation, System.Drawing.Size cellSize)
            {
                // Clearing visible first makes HitTest, Print and the zoom undo path ignore the
                // panel while its geometry is rebuilt. It is set true again only after every
                // position below has been assigned.
                visible = false;
                // 初始化
                Initial();

                // 获取X轴的最小值和最大值
                double minX = chart.MinimumX, maxX = chart.MaximumX;
                // A zero-width X range is widened by one unit so the grid and scale math has a
                // non-zero span. For example, min = max = 5 becomes 5..6.
                if (minX == maxX) maxX++;
                // 获取Y轴的最小值和最大值
                double minY = chart.MinimumY, maxY = chart.MaximumY;
                // Same widening for Y: a flat range such as 0..0 becomes 0..1.
                if (minY == maxY) maxY++;

                // The local copies are divided by 10^exponent when an exponent applies, and the
                // grid math uses them; minX/maxX keep the raw values.
                double localMinX = minX, localMaxX = maxX;
                double localMinY = minY, localMaxY = maxY;

                // Vertical reservations start from the title label above the chart and the X label
                // below it. An exponent superscript may enlarge either one.
                int maxHeight = labelTitle.Size.Height, maxBottomHeight = labelX.Size.Height;

                // 展开幂(处理X轴)
                exponentX = 0;
                double absMinX = Math.Abs(minX), absMaxX = Math.Abs(maxX);
                // The exponent comes from the larger absolute end of the range, so a range of
                // -20000..300 is judged by 20000.
                double E = absMinX >= absMaxX ? absMinX : absMaxX;
                double lg = 0;
                if (E != 0) lg = Math.Log10(E);
                // A shared power of ten applies only when log10 is at least 4 or at most -4. For
                // 25000, lg is about 4.4, so exponentX = 4. For 0.00025, lg is about -3.6, so
                // there is no exponent. For 0.00002, lg is about -4.7 and Floor gives -5, which
                // scales it to 2. A zero range keeps lg at 0 and no exponent.
                if (lg >= 4) exponentX = (int)lg;
                else if (lg <= -4) exponentX = (int)Math.Floor(lg);

                // 展开实际值(X轴)
                if (exponentX != 0)
                {
                    // Dividing by 10^exponentX brings the range into small magnitudes;
                    // 20000..50000 with exponent 4 becomes 2..5.
                    double tmp = Math.Pow(10, -exponentX);
                    localMinX *= tmp;
                    localMaxX *= tmp;

                    // GetSuperScript fills pt. The height the exponent text needs is then taken as
                    // font.Height minus pt.Y.
                    System.Drawing.Point pt = System.Drawing.Point.Empty;
                    using (System.Drawing.Font font = scaleFontProperty.GetFont())
                    using (System.Drawing.Font superFont = SDAClass.SuperSubScript.GetSuperScript(font, ref pt))
                    {
                        int i = font.Height - pt.Y;
                        // The X exponent sits below the chart, so it can only enlarge the bottom
                        // reservation, never shrink it.
                        if (i > maxBottomHeight) maxBottomHeight = i;
                    }
                }

                // 展开幂(处理Y轴)
                exponentY = 0;
                // The Y axis uses the same exponent rule as X, based on the larger absolute end of
                // the Y range.
                double absMinY = Math.Abs(minY), absMaxY = Math.Abs(maxY);
                E = absMinY >= absMaxY ? absMinY : absMaxY;
                lg = 0;
                if (E != 0) lg = Math.Log10(E);
                if (lg >= 4) exponentY = (int)lg;
                else if (lg <= -4) exponentY = (int)Math.Floor(lg);

                // 展开实际值(Y轴)
                if (exponentY != 0)
                {
                    // Scale the Y range into the exponent's units, as was done for X.
                    double tmp = Math.Pow(10, -exponentY);
                    localMinY *= tmp;
                    localMaxY *= tmp;

                    System.Drawing.Point pt = System.Drawing.Point.Empty;
                    using (System.Drawing.Font font = scaleFontProperty.GetFont())
                    using (System.Drawing.Font superFont = SDAClass.SuperSubScript.GetSuperScript(font, ref pt))
                    {
                        int i = font.Height - pt.Y;
                        // The Y exponent is reserved at the top, so the larger of it and the title
                        // height wins.
                        if (i > maxHeight) maxHeight = i;
                    }
                }

                // One Graphics from the parent and one scale font are created for all layout
                // measurements and disposed when the block ends.
                using (System.Drawing.Graphics graphics = parent.CreateGraphics())
                using (System.Drawing.Font font = scaleFontProperty.GetFont())
                {
                    // 这里假设x轴宽度等于一格时1，两格时2，三格时3，以此类推
                    int height, width;
                    int locationX, locationY;
                    // 获取X轴标签名的最长字符串的长度
                    int maxLenScaleX = 0;
                    int tickHeight = ChartToScaleXSpace; // 坐标轴刻度线长度
                    // X轴标签高度
                    double localTmp = Math.Ceiling(1 + font.GetHeight() / 2);
                    // The tick area is at least ChartToScaleXSpace and at least 1 plus half the
                    // font height, rounded up. A 13-pixel font gives Ceiling(7.5) = 8.
                    if (tickHeight < localTmp) tickHeight = (int)localTmp;

                    // 首先，要确定这个绘图画板的高度
                    height = cellSize.Height - (4 + maxHeight + TitleToChartSpace + tickHeight + font.Height + ScaleXToLabelXSpace + maxBottomHeight + 4);
                    // The candidate height is the cell height minus 4-pixel margins, the top
                    // reservation, the title gap, the tick area, one line of scale numbers, the
                    // gap to the X label and the bottom reservation. Above 100 pixels, 5% of it
                    // (capped at 60) is removed. For example, 400 loses 20, and half of that (10)
                    // becomes padding above the chart.
                    if (height > 100)
                    {
                        // 5%
                        int unimportant = (int)Math.Min(60, height * 0.05);
                        height -= unimportant;
                        unimportant /= 2;
                        // 还需要考虑Y轴标签的高度
                        locationY = cellLocation.Y + unimportant + 4 + maxHeight + TitleToChartSpace;
                    }
                    else if (height >= 3)
                    {
                        // Between 3 and 100 pixels, the chart sits directly under the title area
                        // with no padding.
                        locationY = cellLocation.Y + 4 + maxHeight + TitleToChartSpace;
                    }
                    else
                    {
                        // Below 3 pixels the height is forced to 3. The chart is placed so the
                        // ticks, numbers and X label still fit below it in the cell; if they
                        // cannot, it starts at the cell top.
                        height = 3;
                        int biggest = tickHeight + font.Height + ScaleXToLabelXSpace + maxBottomHeight + 4;
                        if (cellSize.Height - height >= biggest) locationY = cellLocation.Y + cellSize.Height - biggest - height;
                        else locationY = cellLocation.Y;
                    }

                    // 计算每个小格的高度
                    nGridY = CalculateGridCount_Y(height, localMinY, localMaxY);

                    // 计算每格像素数
                    nPixelGridY = (height - 1) / nGridY;
                    // 重新计算高度
                    height -= (height - 1) % nGridY;
                    // The height has just been trimmed so that height-1 divides evenly into nGridY
                    // grids. For example, height 305 with 6 grids gives 50 pixels per grid and a
                    // height of 301.
                    UpdateScaleProperty_Y(height, localMinY, localMaxY);

                    // 获取Y轴的最长字符串
                    maxLenScaleY = CalculateMaxLenScaleY(height, nPixelGridY, unitGridY, origin.Y, 0, out strMaxLenScaleY);
                    // 计算宽度
                    int standardWidth = 4 + labelY.Size.Width + LabelYToSacleYSpace + maxLenScaleY + ScaleYToChartSpace;
                    // The chart width is the cell width minus a 4-pixel margin, the Y label, its
                    // gap, the widest Y scale string and the gap to the chart.
                    width = cellSize.Width - standardWidth;

                    // 计算高度确定完毕后，需要对宽度进行计算
                    if (width <= 3)
                    {
                        // When too narrow, the chart is 3 pixels wide and pushed against the
                        // cell's right edge. The scale update runs before nPixelGridX is derived
                        // from nGridX.
                        width = 3;
                        locationX = cellLocation.X + cellSize.Width - width;
                        UpdateScaleProperty_X(width, localMinX, localMaxX);
                        // 获取每格像素数
                        nPixelGridX = (width - 1) / nGridX;
                    }
                    else
                    {
                        // 首先计算他的宽度
                        nGridX = OptimizeGridCountX(cellSize.Width, localMinX, localMaxX, (labelY.Size.Height - height) / 2d > tickHeight, out int standardLocation, out int leftWidth, out int perWidth, out maxLenScaleX);
                        // 计算宽度
                        width = cellSize.Width - standardLocation - leftWidth;

                        // 剩余量
                        int remainder = width - (perWidth * nGridX + 1);
                        // 剩余量太大，则分两次计算
                        if (remainder > 100)
                        {
                            // OptimizeGridCountX chose nGridX and the per-grid width, and the
                            // width is what remains after standardLocation and leftWidth. Slack
                            // beyond perWidth*nGridX+1 over 100 pixels is cut by 40% of it (at
                            // most 100), and half the cut becomes left padding. For example, a
                            // remainder of 200 removes 80 and shifts the chart 40 pixels right.
                            int delta = (int)Math.Min(100, remainder * 0.4);
                            width -= delta;
                            // 计算每个小格的宽度
                            nPixelGridX = (width - 1) / nGridX;
                            // 计算完每个小格的宽度后，需要精确化一下大小
                            width -= (width - 1) % nGridX;
                            // As on Y, the width is trimmed so width-1 splits evenly into nGridX
                            // grids before the scale properties are updated.
                            UpdateScaleProperty_X(width, nGridX, nPixelGridX, localMinX, localMaxX);
                            locationX = cellLocation.X + delta / 2 + standardLocation;
                        }
                        else if (width >= 3)
                        {
                            // 计算每个小格的宽度
                            nPixelGridX = (width - 1) / nGridX;
                            // 计算完每个小格的宽度后，需要精确化一下大小
                            width -= (width - 1) % nGridX;
                            UpdateScaleProperty_X(width, nGridX, nPixelGridX, localMinX, localMaxX);
                            // With moderate slack the same even trimming applies, and the chart
                            // starts at standardLocation inside the cell.
                            locationX = cellLocation.X + standardLocation;
                        }
                        else
                        {
                            // A width under 3 is clamped to 3. The chart starts at
                            // standardLocation if 3 pixels still fit after it; otherwise it hugs
                            // the cell's right edge.
                            width = 3;
                            UpdateScaleProperty_X(width, localMinX, localMaxX);
                            // 计算每个小格的宽度
                            nPixelGridX = (width - 1) / nGridX;
                            if (cellSize.Width - width >= standardLocation) locationX = cellLocation.X + standardLocation;
                            else locationX = cellLocation.X + cellSize.Width - width;
                        }
                    }

                    Location = new System.Drawing.Point(locationX, locationY);
                    Size = new System.Drawing.Size(width, height);
                    // realSize copies the size field right after the Size property is set, so it
                    // records the laid-out size.
                    realSize = size;
                    sizePlotPanel = parent.Size;
                    // The stored parent size has any zero dimension replaced by 1, so neither
                    // dimension kept here is zero.
                    if (sizePlotPanel.Width == 0) sizePlotPanel.Width = 1;
                    if (sizePlotPanel.Height == 0) sizePlotPanel.Height = 1;
                    // Series paths are rebuilt only after the final size, grid and scale values
                    // are in place.
                    UpdateSeriesPath();

                    // Each layout resets the legend anchor to the north-east corner.
                    legend.LocationType = SDAPlotForm.Chart.LegendLocationType.NorthEast;
                    // The X label is centred under the chart, below the tick area, one line of
                    // scale numbers and the label gap.
                    labelX.Location = new System.Drawing.Point(location.X + (size.Width - labelX.Size.Width) / 2, Bounds.Bottom + tickHeight + font.Height + ScaleXToLabelXSpace);
                    // The Y label sits left of the widest Y scale string and its gaps, shifted
                    // further left by maxLenScaleX from OptimizeGridCountX, and is centred
                    // vertically on the chart.
                    labelY.Location = new System.Drawing.Point(location.X - ScaleYToChartSpace - maxLenScaleY - LabelYToSacleYSpace - labelY.Size.Width - maxLenScaleX, location.Y + (size.Height - labelY.Size.Height) / 2);
                    // The title is centred above the chart with TitleToChartSpace between them.
                    labelTitle.Location = new System.Drawing.Point(location.X + (size.Width - labelTitle.Size.Width) / 2, location.Y - TitleToChartSpace - labelTitle.Size.Height);
                }
                visible = true;
            }
            /// <summary>
            /// 初始化图。
            /// </summary>
            public void InitialChart()
            {
                // Unlike ReLayout, this keeps the current location and size and only reinitialises
                // both axis scales, series paths, legend anchor and label positions. The panel is
                // likewise hidden until done.
                visible = false;
                // 初始化
                Initial();

                using System.Drawing.Font font = scaleFontProperty.GetFont();

                InitialScaleProperty_X();
                InitialScaleProperty_Y();
                
                // realSize records the size after both axis scales have been reinitialised.
                realSize = size;
                UpdateSeriesPath();

                legend.LocationType = SDAPlotForm.Chart.LegendLocationType.None;
                // The anchor is set to None before NorthEast, so the final assignment always
                // differs from the value just before it.
                legend.LocationType = SDAPlotForm.Chart.LegendLocationType.NorthEast;

                // 这里假设x轴宽度等于一格时1，两格时2，三格时3，以此类推
                int tickHeight = ChartToScaleXSpace; // 坐标轴刻度线长度
                double tmp = Math.Ceiling(1 + font.GetHeight() / 2);
                // Same tick-height rule as in ReLayout: at least 1 plus half the font height,
                // rounded up.
                if (tickHeight < tmp) tickHeight = (int)tmp;
                // This extra left shift applies only when the Y label is taller than the chart by
                // more than twice the tick height. In that case the label reaches down beside the
                // row of X scale numbers.
                int offsetLabelY = 0; // 标度字符串过长向左偏移量
                // 首先要获取Y轴标签的高度，然后再确定要给他留多高
                if ((labelY.Size.Height - size.Height) / 2d > tickHeight)
                {
                    using System.Drawing.Graphics graphics = parent.CreateGraphics();
                    // 标度字符串的长度
                    int width, width2 = LabelYToSacleYSpace + maxLenScaleY + ScaleYToChartSpace;
                    // With the origin at the left edge, the leftmost X number is "0". Only half a
                    // string width matters because each number is centred on its tick.
                    if(origin.X == 0)
                    {
                        width = (int)Math.Ceiling(graphics.MeasureString("0", font).Width / 2);
                    }
                    else
                    {
                        // The leftmost tick value is the number of whole grids left of the origin
                        // times the grid unit, negated, and flipped on a reversed axis. For
                        // example, origin.X 120 and 50 pixels per grid give 2 grids, so the value
                        // is -2*unitGridX.
                        tmp = -(origin.X / nPixelGridX) * unitGridX;
                        if (bReverseX) tmp *= -1;
                        width = (int)Math.Ceiling(graphics.MeasureString(parent.FormatScaleString(tmp), font).Width / 2);
                    }
                    // The label moves only by how much the half-string exceeds the existing gap. A
                    // half-width of 30 against a gap of 22 shifts it 8 pixels.
                    if(width > width2) offsetLabelY = width - width2;
                }

                labelX.Location = new System.Drawing.Point(location.X + (size.Width - labelX.Size.Width) / 2, Bounds.Bottom + tickHeight + font.Height + ScaleXToLabelXSpace);
                // Here offsetLabelY takes the place of the maxLenScaleX term that ReLayout
                // subtracts.
                labelY.Location = new System.Drawing.Point(location.X - ScaleYToChartSpace - maxLenScaleY - LabelYToSacleYSpace - labelY.Size.Width - offsetLabelY, location.Y + (size.Height - labelY.Size.Height) / 2);
                labelTitle.Location = new System.Drawing.Point(location.X + (size.Width - labelTitle.Size.Width) / 2, location.Y - TitleToChartSpace - labelTitle.Size.Height);
                visible = true;
            }
            /// <summary>
            /// 更新图例。
            /// </summary>
            public void UpdateLegend()
            {
                // One legend entry per series, in chart order, built from each series' name,
                // style, width and colour. An empty chart yields an empty array.
                Legend.SeriesInformation[] infs = new Legend.SeriesInformation[chart.Count];
                for (int i = 0; i < chart.Count; i++)
                {
                    Series series = chart[i];
                    infs[i] = new Legend.SeriesInformation(series.LineName, series.LineStyle, series.LineWidth, series.LineColor);
                }
                legend.SetContext(infs);
            }
            /// <summary>
            /// 取消选择其它组件。
            /// </summary>
            public void CancelSelectObject()
            {
                // 不为空，才有意义
                if (selectedObject != null)
                {
                    // 取消选择其它组件
                    if (selectedObject is VirtualControl virtualControl) virtualControl.Selected = false;
                    // 擦除选择区域
                    using System.Drawing.Graphics graphics = parent.CreateGraphics();
                    // A selected VirtualControl also has its own Selected flag cleared; any other
                    // selected object is only dropped from the field. Pending paints are flushed
                    // with parent.Update before the square is plotted. GetHdc and ReleaseHdc stay
                    // paired, and selectedObject is still set while PlotSelectedObjectSquare runs.
                    parent.Update();
                    IntPtr hdc = graphics.GetHdc();
                    PlotSelectedObjectSquare(hdc);
                    graphics.ReleaseHdc(hdc);
                    // 赋值为空
                    selectedObject = null;
                }
            }
            /// <summary>
            /// 取消光标动作。
            /// </summary>
            public void CancelMouseMotion()
            {
                // Only a zoom-in drag leaves a selection rectangle behind. If either corner is
                // set, both are reset and the panel area is invalidated. Every motion ends as
                // None.
                if (mouseMotion == MouseMotion.ZoomIn)
                {
                    if (ptLocalSelectedStart != System.Drawing.Point.Empty || ptLocalSelectedEnd != System.Drawing.Point.Empty)
                    {
                        ptLocalSelectedStart = System.Drawing.Point.Empty;
                        ptLocalSelectedEnd = System.Drawing.Point.Empty;
                        parent.Invalidate(Bounds);
                    }
                }
                mouseMotion = MouseMotion.None;
            }
            /// <summary>
            /// Tests run front to back: the legend first, then data cursors and labels from the
            /// last added down. That matches Print, which draws them in list order with the legend
            /// last. The panel bounds are tested last, and an invisible panel hits nothing.
            /// </summary>
            public bool HitTest(System.Drawing.Point pt)
            {
                // 可见的才进行此操作
                if (visible)
                {
                    // 先测试图例
                    if (legend.HitTest(pt)) return true;
                    // 再测试数据光标(要逆序遍历)
                    for (int i = listDataCursor.Count - 1; i >= 0; i--)
                        if (listDataCursor[i].HitTest(pt))
                            return true;
                    // 再测试标签列表(要逆序遍历)
                    for (int i = listLabel.Count - 1; i >= 0; i--)
                        if (listLabel[i].HitTest(pt))
                            return true;
                    // 最后测试边界框
                    return Bounds.Contains(pt);
                }
                return false;
            }
            /// <summary>
            /// 设置被选中的曲线的颜色。
            /// </summary>
            public void SetSelectedSeriesLineColor(System.Drawing.Color color)
            {
                // This and the two setters below act only when the selection is a Series. Any
                // other selection, or null, is ignored.
                if (selectedObject is Series series) series.LineColor = color;
            }
            /// <summary>
            /// 设置被选中的曲线的线型。
            /// </summary>
            public void SetSelectedSeriesLineStyle(System.Drawing.Drawing2D.DashStyle style)
            {
                if (selectedObject is Series series) series.LineStyle = style;
            }
            /// <summary>
            /// 设置被选中的曲线的线宽。
            /// </summary>
            public void SetSelectedSeriesLineWidth(int width)
            {
                if (selectedObject is Series series) series.LineWidth = width;
            }
            /// <summary>
            /// 删除当前数据光标。
            /// </summary>
            public void DeleteCurrentDataCursor()
            {
                // The current cursor is the last in the list. Removing the final one sets
                // bCreateNewDataCursor again. A repaint covering the panel plus the cursor is
                // requested only if the cursor was visible.
                if (listDataCursor.Count > 0)
                {
                    DataCursor dc = listDataCursor[listDataCursor.Count - 1];
                    this.listDataCursor.RemoveAt(listDataCursor.Count - 1);
                    if (listDataCursor.Count == 0) this.bCreateNewDataCursor = true;
                    if (dc.Visible) parent.Invalidate(System.Drawing.Rectangle.Union(Bounds, dc.Bounds));
                }
            }
            /// <summary>
            /// 删除全部数据光标。
            /// </summary>
            public void DeleteAllDataCursor()
            {
                if (listDataCursor.Count > 0)
                {
                    System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
                    // The repaint area collects only visible cursors. If none was visible, the
                    // list is still cleared but nothing is invalidated.
                    foreach (DataCursor dc in listDataCursor)
                        if (dc.Visible)
                            rect = System.Drawing.Rectangle.Union(rect, dc.Bounds);

                    listDataCursor.Clear();
                    bCreateNewDataCursor = true;
                    if (rect != System.Drawing.Rectangle.Empty)
                    {
                        rect = System.Drawing.Rectangle.Union(rect, Bounds);
                        parent.Invalidate(rect);
                    }
                }
            }
            /// <summary>
            /// 获取撤销重做对象。
            /// </summary>
            public UndoRedoManager.UndoRedoObject GetUndoRedoObject(UndoRedoManager.UndoRedoReason reason)
            {
                // Captures the state needed for one undo step. For a local zoom it stores the
                // scales, offsets and the real values at the first and last pixel corners. For
                // moves it stores the panel location or a label's or the legend's centre. Any
                // unlisted reason falls through to the Y label's centre.
                switch (reason)
                {
                    case UndoRedoManager.UndoRedoReason.LocalZoom:
                        double leftValue = 0, rightValue = 0, topValue = 0, bottomValue = 0;
                        // While hidden, the four edge values stay 0.
                        if (visible)
                        {
                            // Pixel (0,0) gives the left and top values, and (Width-1, Height-1)
                            // gives the right and bottom. On a reversed axis, left can exceed
                            // right, which UndoRedo_Zoom checks.
                            SDAClass.PointD pt = ClientCoordinatesConvertToRealCoordinates(System.Drawing.Point.Empty);
                            leftValue = pt.X;
                            topValue = pt.Y;

                            pt = ClientCoordinatesConvertToRealCoordinates(new System.Drawing.Point(size.Width - 1, size.Height - 1));
                            rightValue = pt.X;
                            bottomValue = pt.Y;
                        }

                        return new UndoRedoManager.UndoRedoObject(identify, reason, localScaleX, localScaleY, originOffsetX, originOffsetY, leftValue, rightValue, topValue, bottomValue);
                    case UndoRedoManager.UndoRedoReason.DrawPanelMove:
                        return new UndoRedoManager.UndoRedoObject(identify, reason, location);
                    case UndoRedoManager.UndoRedoReason.LegendMove:
                        return new UndoRedoManager.UndoRedoObject(identify, reason, legend.CenterLocation);
                    case UndoRedoManager.UndoRedoReason.MoveLabelTitle:
                        return new UndoRedoManager.UndoRedoObject(identify, reason, labelTitle.CenterLocation);
                    case UndoRedoManager.UndoRedoReason.MoveLabelX:
                        return new UndoRedoManager.UndoRedoObject(identify, reason, labelX.CenterLocation);
                    case UndoRedoManager.UndoRedoReason.MoveLabelY:
                    default:
                        return new UndoRedoManager.UndoRedoObject(identify, reason, labelY.CenterLocation);
                }
            }
            /// <summary>
            /// 撤销重做缩放操作。
            /// </summary>
            public void UndoRedo_Zoom(double _localScaleX, double _localScaleY, long _originOffsetX, long _originOffsetY, double _leftValue, double _rightValue, double _topValue, double _bottomValue)
            {
                // 不可见就没有意义
                if (!visible) return;

                // 首先，需要执行局部X轴缩回
                if (_localScaleX == 1 && _originOffsetX == 0)
                {
                    // The target is an unzoomed, unshifted X axis. Only a current unit-scale pan
                    // is undone here: the offset is cleared, the base X scale is rebuilt, and
                    // SizeChangedProcess receives the sizes before and after.
                    if (localScaleX == 1 && originOffsetX != 0)
                    {
                        // 首先，保存当前大小
                        System.Drawing.Size sz = size;
                        // 将局部原点偏移量赋值为0
                        originOffsetX = 0;
                        // 执行初始化更新比例操作
                        InitialScaleProperty_X();
                        SizeChangedProcess(sz, size);
                    }
                }
                else if (_localScaleX == 1)
                {
                    // For an unzoomed but panned target, the offset is recomputed from the stored
                    // real values instead of being reused. With the scale and offset reset, the
                    // stored left value is converted to a pixel, and the offset moves that pixel
                    // to the left edge or to Width-1. For example, pt.X = 130 gives offset -130.
                    bool leftMoreThanRight = _leftValue > _rightValue;
                    double tempScaleX = localScaleX;
                    long tempOriginX = originOffsetX;
                    localScaleX = 1;
                    originOffsetX = 0;
                    System.Drawing.Point pt = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(_leftValue, _topValue));
                    if (bReverseX)
                    {
                        if (leftMoreThanRight) _originOffsetX = -pt.X;
                        else _originOffsetX = size.Width - 1 - pt.X;
                    }
                    else
                    {
                        if (leftMoreThanRight) _originOffsetX = size.Width - 1 - pt.X;
                        else _originOffsetX = -pt.X;
                    }

                    // The temporaries hold the state before this call. If the new offset is zero
                    // while the panel was previously panned at unit scale, the base X scale is
                    // rebuilt.
                    if (_originOffsetX == 0 && tempScaleX == 1 && tempOriginX != 0)
                    {
                        // 首先，保存当前大小
                        System.Drawing.Size sz = size;

                        // 将局部原点偏移量赋值为0
                        originOffsetX = 0;

                        // 执行初始化更新比例操作
                        InitialScaleProperty_X();
                        SizeChangedProcess(sz, size);
                    }
                }
                else
                {
                    // For a zoomed target, any unit-scale pan is undone first so the new scale is
                    // measured against the base layout.
                    if (localScaleX == 1 && originOffsetX != 0)
                    {
                        // 首先，保存当前大小
                        System.Drawing.Size sz = size;

                        // 将局部原点偏移量赋值为0
                        originOffsetX = 0;

                        // 执行初始化更新比例操作
                        InitialScaleProperty_X();
                        SizeChangedProcess(sz, size);
                    }

                    double tmp = Math.Pow(10, -exponentX);
                    double maxTranslation = _rightValue * tmp;
                    double minTranslation = _leftValue * tmp;

                    // The local scale is the pixel span over the stored value span in exponent
                    // units, divided by the base scale. For example, 401 pixels, a span of 2.5 and
                    // a base of 40 px/unit give 400/2.5 = 160, then 160/40 = 4.
                    localScaleX = (size.Width - 1) / Math.Abs(maxTranslation - minTranslation);
                    localScaleX /= scaleX;
                    // A ratio of exactly 1 means no zoom, so the offset is cleared.
                    if (localScaleX == 1)
                    {
                        _originOffsetX = 0;
                        _localScaleX = 1;
                    }
                    else
                    {
                        _localScaleX = localScaleX;

                        bool leftMoreThanRight = _leftValue > _rightValue;

                        originOffsetX = 0;
                        // pt is computed with the new local scale but zero offset. It is the
                        // stored left value's pixel in the zoomed, unshifted frame.
                        System.Drawing.Point pt = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(_leftValue, _topValue));
                        if (bReverseX)
                        {
                            if (leftMoreThanRight) _originOffsetX = -pt.X;
                            else _originOffsetX = size.Width - 1 - pt.X;
                        }
                        else
                        {
                            if (leftMoreThanRight) _originOffsetX = size.Width - 1 - pt.X;
                            else _originOffsetX = -pt.X;
                        }

                        // The offset is applied before MatlabLocalAlgorithmX runs. If that reports
                        // failure, X falls back to scale 1 with no offset.
                        originOffsetX = _originOffsetX;
                        if (!MatlabLocalAlgorithmX())
                        {
                            _originOffsetX = 0;
                            _localScaleX = 1;
                        }
                    }
                }

                // Y mirrors X using the top and bottom values. A unit scale with no stored offset
                // passes straight to the final assignments.
                if (_localScaleY == 1)
                {
                    if (_originOffsetY != 0)
                    {
                        // topMoreThanBottom is true when the top value is numerically smaller. On
                        // a non-reversed axis it puts the top value's pixel on the bottom row.
                        bool topMoreThanBottom = _topValue < _bottomValue;
                        localScaleY = 1;
                        originOffsetY = 0;
                        System.Drawing.Point pt = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(_leftValue, _topValue));
                        if (bReverseY)
                        {
                            if (topMoreThanBottom) _originOffsetY = -pt.Y;
                            else _originOffsetY = size.Height - 1 - pt.Y;
                        }
                        else
                        {
                            if (topMoreThanBottom) _originOffsetY = size.Height - 1 - pt.Y;
                            else _originOffsetY = -pt.Y;
                        }
                    }
                }
                else
                {
                    double tmp = Math.Pow(10, -exponentY);
                    double maxTranslation = _topValue * tmp;
                    double minTranslation = _bottomValue * tmp;

                    // Same ratio as X: the pixel span over the stored value span in exponent
                    // units, divided by the base Y scale.
                    localScaleY = (size.Height - 1) / Math.Abs(maxTranslation - minTranslation);
                    localScaleY /= scaleY;

                    if (localScaleY == 1)
                    {
                        _originOffsetY = 0;
                        _localScaleY = 1;
                    }
                    else
                    {
                        _localScaleY = localScaleY;

                        bool topMoreThanBottom = _topValue < _bottomValue;

                        originOffsetY = 0;
                        System.Drawing.Point pt = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(_leftValue, _topValue));
                        if (bReverseY)
                        {
                            if (topMoreThanBottom) _originOffsetY = -pt.Y;
                            else _originOffsetY = size.Height - 1 - pt.Y;
                        }
                        else
                        {
                            if (topMoreThanBottom) _originOffsetY = size.Height - 1 - pt.Y;
                            else _originOffsetY = -pt.Y;
                        }

                        // As for X, the offset must be live before MatlabLocalAlgorithmY runs.
                        // Failure resets Y to scale 1 and offset 0.
                        originOffsetY = _originOffsetY;
                        if (!MatlabLocalAlgorithmY())
                        {
                            _originOffsetY = 0;
                            _localScaleY = 1;
                        }
                    }
                }

                // The possibly adjusted arguments become the live state together at the end.
                // Cursors are then repositioned and the whole parent repainted.
                originOffsetX = _originOffsetX;
                originOffsetY = _originOffsetY;
                localScaleX = _localScaleX;
                localScaleY = _localScaleY;
                foreach (DataCursor dc in listDataCursor) dc.UpdateLocation();
                parent.Invalidate();
            }
            /// <summary>
            /// 撤销重做移动操作。
            /// </summary>
            public void UndoRedo_Move(UndoRedoManager.UndoRedoReason reason, System.Drawing.Point _location)
            {
                // Labels are stored by centre, so half of each label's size is subtracted to get
                // its top-left. The legend converts its own location. Reasons without a case, such
                // as LocalZoom, change nothing.
                switch (reason)
                {
                    case UndoRedoManager.UndoRedoReason.DrawPanelMove: Location = _location; break;
                    case UndoRedoManager.UndoRedoReason.LegendMove: legend.UndoRedo_Move(_location); break;
                    case UndoRedoManager.UndoRedoReason.MoveLabelTitle: labelTitle.Location = new System.Drawing.Point(_location.X - labelTitle.Size.Width / 2, _location.Y - labelTitle.Size.Height / 2); break;
                    case UndoRedoManager.UndoRedoReason.MoveLabelX: labelX.Location = new System.Drawing.Point(_location.X - labelX.Size.Width / 2, _location.Y - labelX.Size.Height / 2); break;
                    case UndoRedoManager.UndoRedoReason.MoveLabelY: labelY.Location = new System.Drawing.Point(_location.X - labelY.Size.Width / 2, _location.Y - labelY.Size.Height / 2); break;
                }
            }
            /// <summary>
            /// 打印。
            /// </summary>
            public void Print(System.Drawing.Graphics grfx)
            {
                // A hidden panel prints nothing, not even its background.
                if (!visible) return;
                // 背景色
                using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(backColor)) grfx.FillRectangle(brush, Bounds);
                // 绘制图
                {
                    System.Drawing.Drawing2D.GraphicsState state;

                    // The chart is drawn clipped to the panel and translated to its location.
                    // Restoring the saved state drops both, so scales, labels, cursors and legend
                    // are not clipped to the panel.
                    state = grfx.Save();
                    grfx.SetClip(Bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                    grfx.TranslateTransform(location.X, location.Y);
                    DrawChart(grfx);
                    grfx.Restore(state);

                    // Scales are drawn in panel-local coordinates without the clip. The local grid
                    // set is used whenever that axis is zoomed.
                    grfx.TranslateTransform(location.X, location.Y);
                    // 绘制X轴
                    if (localScaleX == 1) PlotScaleX(grfx, nPixelGridX, unitGridX, exponentX);
                    else PlotScaleX(grfx, nLocalPixelGridX, localUnitGridX, localExponentX);
                    // 绘制Y轴
                    if (localScaleY == 1) PlotScaleY(grfx, nPixelGridY, unitGridY, exponentY);
                    else PlotScaleY(grfx, nLocalPixelGridY, localUnitGridY, localExponentY);
                    // Translating back lets labels, cursors and the legend each translate from
                    // their own absolute locations.
                    grfx.TranslateTransform(-location.X, -location.Y);

                    // 绘制标签列表
                    foreach (BasedLabel bl in listLabel)
                    {
                        // Each item translates to its location, prints, and translates back, so
                        // the transform returns to the base every time. The legend prints last and
                        // ends up on top.
                        grfx.TranslateTransform(bl.Location.X, bl.Location.Y);
                        bl.Print(grfx);
                        grfx.TranslateTransform(-bl.Location.X, -bl.Location.Y);
                    }
                    // 绘制数据光标
                    foreach (DataCursor dc in listDataCursor)
                    {
                        grfx.TranslateTransform(dc.Location.X, dc.Location.Y);
                        dc.Print(grfx);
                        grfx.TranslateTransform(-dc.Location.X, -dc.Location.Y);
                    }
                    // 绘制图例
                    grfx.TranslateTransform(legend.Location.X, legend.Location.Y);
                    legend.Print(grfx);
                    grfx.TranslateTransform(-legend.Location.X, -legend.Location.Y);
                }
            }
            /// <summary>
            /// 限定X轴范围。
            /// </summary>
            public void LimitRange_X(double minValue, double maxValue)
            {
                // Equal bounds are ignored and reversed bounds are swapped, so either order may be
                // passed.
                if (minValue == maxValue) return;
                if (minValue > maxValue)
                {
                    double tmp = minValue;
                    minValue = maxValue;
                    maxValue = tmp;
                }

                // 备份
                long tBackupOriginOffset = originOffsetX;
                double tBackupLocalScale = localScaleX;

                // 获取原来的坐标
                double tOriginMinValue = ClientCoordinatesConvertToRealCoordinates(new System.Drawing.Point(0, 0)).X;
                // The visible range is read from pixel columns 0 and Width-1. On a reversed axis
                // these come out high to low and are swapped before comparing.
                double tOriginMaxValue = ClientCoordinatesConvertToRealCoordinates(new System.Drawing.Point(size.Width - 1, 0)).X;
                if (bReverseX)
                {
                    double tmp = tOriginMinValue;
                    tOriginMinValue = tOriginMaxValue;
                    tOriginMaxValue = tmp;
                }
                // Requesting exactly the current range returns with no change and no repaint.
                if (minValue == tOriginMinValue && maxValue == tOriginMaxValue) return;

                // 移动到原点
                if (localScaleX == 1 && originOffsetX != 0)
                {
                    // 首先，保存当前大小
                    System.Drawing.Size sz = size;

                    // 将局部原点偏移量赋值为0
                    originOffsetX = 0;

                    // 执行初始化更新比例操作
                    InitialScaleProperty_X();
                    SizeChangedProcess(sz, size);

                    // A unit-scale pan is undone first. The backup offset becomes 0 so a later
                    // restore cannot bring that pan back.
                    tBackupOriginOffset = 0;
                }

                // 计算宽度
                int width = size.Width;
                // A range that spans or touches zero (product <= 0, e.g. -2..3) uses one pixel
                // less.
                if (minValue * maxValue <= 0) width--;

                // 计算比例
                localScaleX = width / ((maxValue - minValue) * Math.Pow(10, -exponentX)) / scaleX;

                // 移动到原点
                originOffsetX = 0;

                // 计算原始坐标对应的判定点
                int p1 = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(minValue, 0)).X;
                // With a 400-pixel panel, range 0..10 (399 pixels), exponent 0 and base scale
                // 19.95, the local scale is 399/10/19.95 = 2. p1 and p2 are the columns of the
                // bounds at that scale with zero offset.
                int p2 = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(maxValue, 0)).X;

                // 正则排序
                int tp1 = p1, tp2 = p2;
                // On a reversed axis the maximum is the leftmost column, so tp1 is always the left
                // end.
                if (bReverseX)
                {
                    tp1 = p2;
                    tp2 = p1;
                }

                // 最后，虽然获取到了关键判定点了，但是难免会有异常情况，比如坐标大小变为小于零，或者两个坐标对应到同一个点上等等
                // 先进行健壮性处理
                if (tp1 == tp2)
                {
                    // If both ends round to the same column, the previous scale and offset are
                    // restored.
                    localScaleX = tBackupLocalScale;
                    originOffsetX = tBackupOriginOffset;
                }
                else
                {
                    // 开始正常条件下的赋值
                    originOffsetX = -tp1;

                    // The offset moves the left end to column 0. If the computed scale is exactly
                    // 1, the shift is treated as a plain pan and the base X scale is rebuilt.
                    if (localScaleX == 1 && originOffsetX != 0)
                    {
                        // 首先，保存当前大小
                        System.Drawing.Size sz = size;

                        // 执行初始化更新比例操作
                        InitialScaleProperty_X();
                        SizeChangedProcess(sz, size);
                    }
                    // 执行局部坐标轴算法(由于之前已经排除了localScale为0的情况，因此可以安全的执行此判断)
                    else if (!MatlabLocalAlgorithmX())
                    {
                        // 如果不成(比如，原始比例是奇异值导致的情况)
                        localScaleX = tBackupLocalScale;
                        // If the local axis algorithm fails, the previous X scale and offset come
                        // back. Cursors are still updated and the panel repainted.
                        originOffsetX = tBackupOriginOffset;
                    }
                }

                // 无论如何，还需要进行数据光标的重新矫正
                foreach (DataCursor dc in listDataCursor) dc.UpdateLocation();
                // 这里可以安全的认为图形本体发生了变化，因此将图像全体置为重绘
                parent.Invalidate();
            }
            /// <summary>
            /// 限定Y轴范围。
            /// </summary>
            public void LimitRange_Y(double minValue, double maxValue)
            {
                // Same argument handling as the X version: equal bounds are ignored and reversed
                // bounds are swapped.
                if (minValue == maxValue) return;
                if (minValue > maxValue)
                {
                    double tmp = minValue;
                    minValue = maxValue;
                    maxValue = tmp;
                }


                // 备份
                long tBackupOriginOffset = originOffsetY;
                double tBackupLocalScale = localScaleY;

                // 获取原来的坐标
                double tOriginMinValue = ClientCoordinatesConvertToRealCoordinates(new System.Drawing.Point(0, size.Height - 1)).Y;
                // Screen Y grows downward, so the minimum comes from the bottom row and the
                // maximum from the top row.
                double tOriginMaxValue = ClientCoordinatesConvertToRealCoordinates(new System.Drawing.Point(0, 0)).Y;
                if (bReverseY)
                {
                    double tmp = tOriginMinValue;
                    tOriginMinValue = tOriginMaxValue;
                    tOriginMaxValue = tmp;
                }
                // Requesting exactly the current range returns with no change.
                if (minValue == tOriginMinValue && maxValue == tOriginMaxValue) return;

                // 计算宽度
                int height = size.Height;
                // As on X, a range spanning or touching zero uses one pixel less of the height.
                if (minValue * maxValue <= 0) height--;

                // 计算比例
                localScaleY = height / ((maxValue - minValue) * Math.Pow(10, -exponentY)) / scaleY;

                // 移动到原点
                originOffsetY = 0;

                // 计算原始坐标对应的判定点
                int p1 = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(0, minValue)).Y;
                // These are the rows of the bounds at the new scale with zero offset.
                int p2 = RealCoordinatesConvertToClientCoordinates(new SDAClass.PointD(0, maxValue)).Y;

                // 正则排序
                int tp1 = p2, tp2 = p1;
                // Without reversal the maximum has the smaller row, so tp1 starts as p2 and is the
                // top end. Reversal swaps them.
                if (bReverseY)
                {
                    tp1 = p1;
                    tp2 = p2;
                }

                // 最后，虽然获取到了关键判定点了，但是难免会有异常情况，比如坐标大小变为小于零，或者两个坐标对应到同一个点上等等
                // 先进行健壮性处理
                if (tp1 == tp2)
                {
                    // Both ends rounded to the same row, so the old state returns without any
                    // repaint.
                    localScaleY = tBackupLocalScale;
                    originOffsetY = tBackupOriginOffset;

                    return;
                }

                // 开始正常条件下的赋值
                originOffsetY = -tp1;
                // 执行局部坐标轴算法(但是由于之前已经排除了localScale为0的情况，不可以安全的执行此判断)
                if (localScaleY != 1 && !MatlabLocalAlgorithmY())
                {
                    // 如果不成(比如，原始比例是奇异值导致的情况)
                    localScaleY = tBackupLocalScale;
                    // The local algorithm runs only when the scale is not exactly 1. On failure
                    // the old state returns without a repaint.
                    originOffsetY = tBackupOriginOffset;

                    return;
                }

                // 这里进行一些判断，来重新计算Y轴标签位置
                int tmpMaxLenScaleY = maxLenScaleY;
                int locationDeltaY;
                if (localScaleY == 1)
                {
                    // Y scale strings may have changed width, so the widest is recomputed from the
                    // grid set in use. The Y label moves by the change: a width going from 40 to
                    // 28 moves it 12 pixels right.
                    int startPoint = SearchStartPointY(size.Height, nPixelGridY, unitGridY, out double tmp);
                    maxLenScaleY = CalculateMaxLenScaleY(size.Height, nPixelGridY, unitGridY, startPoint, tmp, out strMaxLenScaleY);
                }
                else
                {
                    int startPoint = SearchStartPointY(size.Height, nLocalPixelGridY, localUnitGridY, out double tmp);
                    maxLenScaleY = CalculateMaxLenScaleY(size.Height, nLocalPixelGridY, localUnitGridY, startPoint, tmp, out strMaxLenScaleY);
                }
                locationDeltaY = tmpMaxLenScaleY - maxLenScaleY;

                labelY.Location = new System.Drawing.Point(labelY.Location.X + locationDeltaY, labelY.Location.Y);
                foreach (DataCursor dc in listDataCursor) dc.UpdateLocation();
                parent.Invalidate();
            }

            #endregion

            #region 坐标转换公式
            /// <summary>
            /// 将屏幕坐标系转换为曲线坐标系。
            /// </summary>
            /// <remarks> 此方法不考虑反向问题。 </remarks>
            public SDAClass.PointD ClientCoordinatesConvertToLineCoordinates(System.Drawing.Point pt)
            {
                // Line coordinates are pixels relative to the origin and pan offset, divided by
                // the zoom. For example, pt.X 250, origin 50, offset -100 and zoom 2 give 50. Y
                // keeps the screen direction.
                return new SDAClass.PointD((pt.X - origin.X - originOffsetX) / localScaleX, (pt.Y - origin.Y - originOffsetY) / localScaleY);
            }
            /// <summary>
            /// 将屏幕坐标系转换为实际坐标系。
            /// </summary>
            /// <remarks> 此方法考虑反向问题。 </remarks>
            public SDAClass.PointD ClientCoordinatesConvertToRealCoordinates(System.Drawing.Point pt)
            {
                SDAClass.PointD getPoint = ClientCoordinatesConvertToLineCoordinates(pt);
                // Real values divide by the base scale and multiply by 10^exponent. Y is negated
                // because screen Y grows downward. For example, line X 150, scaleX 20 and exponent
                // 4 give 75000.
                SDAClass.PointD convertPoint = new SDAClass.PointD(getPoint.X / scaleX * Math.Pow(10, exponentX), -(getPoint.Y / scaleY) * Math.Pow(10, exponentY));
                // 判断是否需要反向
                if (bReverseX) convertPoint.X *= -1;
                // Reversed axes flip the sign after scaling.
                if (bReverseY) convertPoint.Y *= -1;
                return convertPoint;
            }
            /// <summary>
            /// 将实际坐标系转换为曲线坐标系。
            /// </summary>
            /// <remarks> 此方法考虑反向问题。 </remarks>
            public SDAClass.PointD RealCoordinatesConvertToLineCoordinates(SDAClass.PointD pt)
            {
                // This is the inverse of the real-value step above: multiply by the base scale,
                // divide by 10^exponent, negate Y, then apply reversal.
                SDAClass.PointD convertPoint = new SDAClass.PointD(pt.X * scaleX * Math.Pow(10, -exponentX), -pt.Y * scaleY * Math.Pow(10, -exponentY));
                // 判断是否需要反向
                if (bReverseX) convertPoint.X *= -1;
                if (bReverseY) convertPoint.Y *= -1;
                return convertPoint;
            }
            /// <summary>
            /// 将实际坐标系转换为屏幕坐标系。
            /// </summary>
            /// <remarks> 此方法考虑反向问题。 </remarks>
            public System.Drawing.Point RealCoordinatesConvertToClientCoordinates(SDAClass.PointD pt)
            {
                pt = RealCoordinatesConvertToLineCoordinates(pt);
                // Results are rounded to whole pixels after zoom, origin and pan are applied. A
                // round trip through ClientCoordinatesConvertToRealCoordinates can therefore be
                // off by up to half a pixel.
                return new System.Drawing.Point((int)Math.Round(pt.X * localScaleX + origin.X + originOffsetX), (int)Math.Round(pt.Y * localScaleY + origin.Y + originOffsetY));
            }
            #endregion
        }
    }
}
