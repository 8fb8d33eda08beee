/*
 * Lays out the axis ticks and handles mouse input for the nested DrawPanel of a PlotPanel. Axis
 * setup finds a power-of-ten exponent for large or tiny ranges and asks for a grid count. It then
 * trims the panel's width or height so the grid lines fall on whole pixels. The re-calculate
 * methods keep a local zoom on the same data range after a resize, and the Matlab-style routines
 * choose a tick step from a 1-2-5 sequence for a zoomed view. Mouse events go first to the legend,
 * data cursors and labels, and only reach the panel's select, move, resize, zoom and data-cursor
 * tools when none of them takes the event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SDAInterface;
using EUClass;
using SDAClass;

namespace SDAPlotForm.Component {
    public partial class PlotPanel : UserControl, ILanguage {

        #region DrawPanel类

        /// <summary>
        /// 控件在绘制的时候，为了减少代码复杂度以及提高可读性,采用虚拟控件的思想
        /// 当虚拟控件被选中的时候,不会对当前选中的虚拟控件直接操作,增加鼠标操作的响应速度
        /// 在每次OnPaint的时候,都会让当前选中的虚拟控件画一下,以避免被其他的虚拟控件屏蔽
        /// </summary>
        public partial class DrawPanel : IDisposable {

            #region 方法
            #region 方法-MatlabLocalAlgorithm
            //对Y轴数值进行进一步处理，目的是为了使刻度线显示更加精确

            /// <summary>
            /// 基于Matlab的算法进一步处理垂直方向上的刻度
            /// </summary>
            /// <returns>
            /// 如果返回结果为True，则说明有进一步处理
            /// 如果返回结果为False，这外种情况
            /// </returns>
            private bool MatlabLocalAlgorithmY() {
                // The step loop below keeps the local tick count between these limits; above
                // MAX_NGRID it keeps widening the step, and below MIN_NGRID it gives up.
                const int MAX_NGRID = 10;
                const int MIN_NGRID = 2;
                double scaleMinimumY, scaleMaximumY;
                double delta;
                double localUnitGridY;
                int nLocalGridY;
                int nLocalPixelGridY;
                int seq;
                //从亚像素求出实型坐标值
                scaleMinimumY = ClientCoordinatesConvertToRealCoordinates(new Point(0, 0)).Y;
                // Pixel row 0 is the top edge and Height-1 the bottom edge, so these two values
                // are the Y range now visible; their order does not matter because delta is made
                // positive below.
                scaleMaximumY = ClientCoordinatesConvertToRealCoordinates(new Point(0, this.size.Height - 1)).Y;

                //localScaleY
                this.localExponentY = 0;
                // Stays 1 when no local exponent is chosen, so dividing by it later changes
                // nothing.
                double pow = 1.0;
                // Turns a true value into the units of the axis-wide exponentY used by scaleY; it
                // is applied when the step is converted to pixels.
                double invert = Math.Pow(10, -exponentY);
                double abs1 = Math.Abs(scaleMinimumY);
                double abs2 = Math.Abs(scaleMaximumY);
                double max;
                if (abs1 >= abs2)
                    max = abs1;
                else
                    max = abs2;
                // A zero magnitude keeps the exponent at 0 and avoids Log10(0). Only magnitudes of
                // 10^4 or more, or 10^-4 or less, get a local exponent. For example, 25000 gives
                // log10 ≈ 4.4, so localExponentY = 4; 0.00025 gives ≈ -3.6, so it stays 0; 0.00003
                // gives ≈ -4.5, which floors to -5.
                double exponent = 0;
                if (max != 0)
                    exponent = Math.Log10(max);
                if (exponent >= 4)
                    this.localExponentY = (int)exponent;
                else if (exponent <= -4)
                    this.localExponentY = (int)Math.Floor(exponent);
                // localExponentY is written even if the method later returns false; only the grid
                // fields are left as they were on failure.
                if (this.localExponentY != 0) {
                    pow = Math.Pow(10, -this.localExponentY);
                    scaleMinimumY *= pow;
                    scaleMaximumY *= pow;
                }

                //求出垂直方向上delta对应的范围
                delta = scaleMaximumY - scaleMinimumY;
                // A zero range has no step, and CalculateUnitGrid_MatlabLocalAlgorithm must not be
                // given zero, so this exits first.
                if (delta == 0)
                    return false;
                if (delta < 0)
                    delta *= -1;

                //重新设置UnitGrid
                localUnitGridY = CalculateUnitGrid_MatlabLocalAlgorithm(delta);
                // A zero step would divide by zero when counting grids, so it is rejected.
                if (localUnitGridY == 0)
                    return false;

                seq = 0;
                // Truncation counts only whole steps; for example, delta 0.73 with step 0.1 gives
                // 7.
                nLocalGridY = (int)(delta / localUnitGridY);
                using (Font fontScale = scaleFontProperty.GetFont()) {
                    while (true) {
                        // A step is accepted only if there are at most MAX_NGRID steps, the panel
                        // is tall enough for one font line per step, and a step is at least one
                        // pixel apart.
                        if (nLocalGridY <= MAX_NGRID && this.size.Height >= fontScale.Height * nLocalGridY) {
                            // The step is divided by pow to undo the local exponent and multiplied
                            // by invert to reach exponentY units. It is then converted to pixels
                            // with the combined scale. For example, a step of 0.5 with pow 1e-4 is
                            // 5000; with exponentY 4 it is 0.5 again, and it is then multiplied by
                            // the pixels per unit.
                            nLocalPixelGridY = (int)Math.Round(localUnitGridY / pow * invert * (this.scaleY * this.localScaleY));
                            if (nLocalPixelGridY >= 1) {
                                this.localUnitGridY = localUnitGridY;
                                this.nLocalPixelGridY = nLocalPixelGridY;
                                break;
                            }

                        }
                        // seq cycles through 0, 1, 2 and multiplies by 2, 2.5, 2 in turn. Starting
                        // from the power of ten this method is given, the steps run 0.1, 0.2, 0.5,
                        // 1, 2, 5, 10 and so on.
                        if (seq == 0 || seq == 2)
                            localUnitGridY *= 2;
                        else
                            localUnitGridY *= 2.5;
                        nLocalGridY = (int)(delta / localUnitGridY);
                        // Widening has gone too far to show at least MIN_NGRID steps, so the local
                        // grid fields keep their old values.
                        if (nLocalGridY < MIN_NGRID)
                            return false;
                        seq++;
                        if (seq == 3)
                            seq = 0;
                    }
                }
                // localUnitGridY and nLocalPixelGridY now hold the accepted step and its pixel
                // spacing.
                return true;
            }

            /// <summary>
            /// Matlab中的一种处理方法
            /// </summary>
            /// <param name="delta"></param>
            /// <returns></returns>
            private double CalculateUnitGrid_MatlabLocalAlgorithm(double delta) {
                    // Returns a power of ten chosen from the size of delta. The caller then widens
                    // it in 2, 2.5, 2 steps until the grid fits. The caller rejects a zero delta
                    // before calling.
                    if (delta < 0)
                        delta *= -1;
                    double deltaLower, deltaHigher;
                    int n;
                    // For ranges below 1, deltaLower drops by ten, and n drops with it, until it
                    // is at or below delta. n rises by one more if delta is at least five times
                    // deltaLower. For example, 0.3 gives n = -1, so the result is 0.01; 0.7 gives
                    // n = 0, so the result is 0.1; 0.03 gives n = -2, so the result is 0.001.
                    if (delta < 1) {
                        deltaLower = 0.1;
                        n = -1;
                        while (true) {
                            if (delta >= deltaLower) {
                                if (delta >= 5 * deltaLower) {
                                    n++;
                                    break;
                                }
                                else
                                    break;
                            }
                            n--;
                            deltaLower /= 10;
                        }
                    }
                    else {
                        // For ranges of 1 or more, deltaHigher grows by ten, and n with it, until
                        // it is above delta. n rises by one more if delta is at least half of
                        // deltaHigher. For example, 3 gives 0.1, 7 gives 1, 42 gives 1, and 60
                        // gives 10.
                        deltaHigher = 10;
                        n = 0;
                        while (true) {
                            if (delta < deltaHigher) {
                                if (delta >= .5 * deltaHigher) {
                                    n++;
                                    break;
                                }
                                else
                                    break;
                            }
                            n++;
                            deltaHigher *= 10;
                        }
                    }
                    // The result is 10^n divided by ten, so it is always a power of ten.
                    return Math.Pow(10, n) / 10;
            }

            #endregion

            #region 方法-初始化X,Y属性

            /// <summary>
            /// 初始化X轴属性
            /// 这个函数会自动调整DrawPanel的Location和Size以及nXGrid,nPixelGridX的值
            /// </summary>
            private void InitialScaleProperty_X() {
                // Works from the chart's full X range and ignores any local zoom;
                // ReCalulateScaleProperty_X resets the zoom before it calls this.
                double tempMinimumX = chart.MinimumX;
                double tempMaximumX = chart.MaximumX;

                // Equal limits would make a zero-width range, so the maximum is raised by one; for
                // example, 5..5 becomes 5..6.
                if (tempMinimumX == tempMaximumX) {
                    tempMaximumX++;
                }

                // Only these copies are scaled by the exponent; the temp values keep the true
                // range for the magnitude test.
                double minimumX = tempMinimumX;
                double maximumX = tempMaximumX;
                // Same exponent rule as on the Y axis: a magnitude of 10^4 or more uses the
                // truncated log, one of 10^-4 or less uses the floored log, and anything else
                // keeps 0.
                this.exponentX = 0;
                double abs1 = Math.Abs(tempMinimumX);
                double abs2 = Math.Abs(tempMaximumX);
                double max;
                if (abs1 >= abs2)
                    max = abs1;
                else
                    max = abs2;
                double exponent = 0;
                if (max != 0)
                    exponent = Math.Log10(max);
                if (exponent >= 4)
                    this.exponentX = (int)exponent;
                else if (exponent <= -4)
                    this.exponentX = (int)Math.Floor(exponent);
                if (this.exponentX != 0) {
                    double pow = Math.Pow(10, -exponentX);
                    minimumX *= pow;
                    maximumX *= pow;
                }

                // Receives the exponent-scaled limits, so the X scale works in units of
                // 10^exponentX.
                UpdateScaleProperty_X(this.size.Width, minimumX, maximumX);

                // Integer division; the remainder is trimmed below so that every grid cell gets
                // the same whole number of pixels.
                this.nPixelGridX = (this.size.Width - 1) / nGridX;

                // The trimming is skipped while the axis has an origin offset.
                if (originOffsetX == 0) {
                    // For example, Width 203 with nGridX 4 gives 202 % 4 = 2, so Width becomes 201
                    // and each of the 4 cells is 50 pixels.
                    int wid = (this.size.Width - 1) % nGridX;
                    if (wid != 0) {
                        this.size.Width -= wid;               //对于DrawPanel来说，Width和Height的长度是不需要包含边框的线宽的
                        // When the user drags a left-side grip, the left edge moves right by the
                        // trimmed amount so the right edge stays where it was; for right-side
                        // grips, the right edge simply moves in.
                        if (this.mouseMotion == MouseMotion.ChangeChartSize) {
                            switch (this.resizeDirection) {
                                case ResizeDirection.LeftTop:
                                case ResizeDirection.Left:
                                case ResizeDirection.LeftBottom:
                                    this.Location = new Point(this.location.X + wid, this.location.Y);
                                    break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// 初始化y轴属性
            /// 所有的偏差量在这里体现出来
            /// </summary>
            private void InitialScaleProperty_Y() {
                // The logical coordinate at the origin pixel is saved before scaleY and origin
                // change, so the offset can be rebuilt to keep the same value in place.
                double oldY = (origin.Y + originOffsetY) / scaleY;         //求出输入这个函数之前，原点的逻辑坐标
                oldY /= localScaleY;

                double tempMinimumY = chart.MinimumY;
                double tempMaximumY = chart.MaximumY;

                // Equal limits are widened by one so the range is never zero.
                if (tempMinimumY == tempMaximumY) {
                    tempMaximumY++;
                }
                double minimumY = tempMinimumY;
                double maximumY = tempMaximumY;
                // Same exponent rule as on the X axis; minimumY and maximumY are scaled by
                // 10^-exponentY.
                this.exponentY = 0;
                double abs1 = Math.Abs(tempMinimumY);
                double abs2 = Math.Abs(tempMaximumY);
                double max;
                if (abs1 >= abs2)
                    max = abs1;
                else
                    max = abs2;
                double exponent = 0;
                if (max != 0)
                    exponent = Math.Log10(max);
                if (exponent >= 4)
                    this.exponentY = (int)exponent;
                else if (exponent <= -4)
                    this.exponentY = (int)Math.Floor(exponent);
                if (this.exponentY != 0) {
                    double pow = Math.Pow(10, -exponentY);
                    minimumY *= pow;
                    maximumY *= pow;
                }

                // The grid count comes from the height and the scaled range; the pixel spacing is
                // set before the trim, and the trim does not change the quotient.
                this.nGridY = CalculateGridCount_Y(size.Height,minimumY,maximumY);
                this.nPixelGridY = (this.size.Height - 1) / nGridY;
                // For example, Height 305 with nGridY 6 gives 304 % 6 = 4, so Height becomes 301
                // and each cell is 50 pixels.
                int hei = (this.size.Height - 1) % nGridY;
                if (hei != 0) {
                    this.size.Height -= hei; //对于DrawPanel来说，Width和Height的长度是不需要包含边框的线宽的
                    // When the user drags a top-side grip, the top edge moves down by the trimmed
                    // amount so the bottom edge stays where it was.
                    if (this.mouseMotion == MouseMotion.ChangeChartSize) {
                        switch (this.resizeDirection) {
                            case ResizeDirection.LeftTop:
                            case ResizeDirection.Top:
                            case ResizeDirection.RightTop:
                                this.Location = new Point(this.location.X, this.location.Y + hei);
                                break;
                        }
                    }
                }

                // This runs after the trim, so the scale is built for the final height.
                UpdateScaleProperty_Y(this.size.Height,minimumY,maximumY);

                //origin更新完毕，再更新originOffsetY
                if (originOffsetY != 0) {
                    // Only an existing offset is rebuilt; it is set so that oldY lands on the same
                    // origin pixel under the new scale.
                    originOffsetY = (long)Math.Round(oldY * scaleY * localScaleY - origin.Y);
                }

                // The widest tick label of the base grid is stored with its text; the local-zoom
                // path and labelY's position depend on it.
                double startPoint;
                int startGrid = SearchStartPointY(size.Height,nPixelGridY,unitGridY,out startPoint);
                this.maxLenScaleY = CalculateMaxLenScaleY(this.size.Height, nPixelGridY, this.unitGridY, startGrid, startPoint, out this.strMaxLenScaleY);
            }

            #endregion

            #region 方法-ReCalculateScaleProperty_X/Y
            //重新计算X,Y轴的属性
            //在localZoom里面调用

            /// <summary>
            /// 重新计算X轴属性
            /// 重新计算可能对于是的Location及Size进行变化
            /// </summary>
            private void ReCalulateScaleProperty_X(Size oldSize) {
                // With no local zoom there is no visible range to keep, so a plain
                // re-initialisation is enough.
                if (this.localScaleX == 1.0) {
                    InitialScaleProperty_X();
                    return;
                }
                // Turns the old pixel edges 0 and Width-1 into values, so the same data range can
                // be spread over the new width.
                long oldX = origin.X + originOffsetX;
                double left = -oldX / (scaleX * localScaleX);            //转换起点实数坐标
                double right = (oldSize.Width - 1 - oldX) / (scaleX * localScaleX);        //转换终点实数坐标
                // The zoom is cleared before re-initialising so that the base scale and trimmed
                // size come from the chart's full range.
                this.originOffsetX = 0;
                this.localScaleX = 1;
                InitialScaleProperty_X();
                if (left != right) {
                    // The new zoom fits right-left into the new width. The offset puts left at
                    // pixel 0. For example, a width of 401 and a range of 2 give 200 pixels per
                    // unit before dividing by scaleX.
                    localScaleX = (this.size.Width - 1) / (right - left);
                    localScaleX /= scaleX;
                    this.originOffsetX = (long)Math.Round(-left * localScaleX * scaleX - origin.X);
                    // If no acceptable local tick step exists, the view drops back to the unzoomed
                    // axis.
                    if (!MatlabLocalAlgorithmX()) {
                        this.originOffsetX = 0;
                        this.localScaleX = 1;
                    }
                }
            }

            /// <summary>
            /// 重新计算Y轴属性
            /// 重新计算可能对于是的Location及Size进行变化
            /// </summary>
            private void ReCalulateScaleProperty_Y(Size oldSize) {
                //提前计算出上一次的值
                int preMaxLenScaleY = this.maxLenScaleY;

                // As on the X axis, an unzoomed axis only needs re-initialising; a zoomed one
                // keeps its visible value range, from top to bottom.
                if (this.localScaleY == 1.0) {
                    InitialScaleProperty_Y();
                }
                else {
                    long oldY = origin.Y + originOffsetY;
                    // Y grows upward, so the top row is the origin position divided by the scale,
                    // and the bottom row is Height-1 pixels below it.
                    double top = oldY / (scaleY * localScaleY);
                    double bottom = (oldY - (oldSize.Height - 1)) / (scaleY * localScaleY);
                    this.originOffsetY = 0;
                    this.localScaleY = 1;
                    InitialScaleProperty_Y();
                    if (top != bottom) {
                        // The zoom fits top-bottom into the new height. The offset puts top at
                        // pixel row 0.
                        localScaleY = (this.size.Height - 1) / (top - bottom);
                        localScaleY /= scaleY;
                        this.originOffsetY = (long)Math.Round(top * localScaleY * scaleY - origin.Y);
                        // On success, the label width is measured again using the local grid,
                        // because the tick text differs from the base grid.
                        if (MatlabLocalAlgorithmY()) {
                            double startPoint;
                            int startGrid = SearchStartPointY(size.Height,nLocalPixelGridY,localUnitGridY,out startPoint);
                            this.maxLenScaleY = CalculateMaxLenScaleY(this.size.Height, nLocalPixelGridY, this.localUnitGridY, startGrid, startPoint, out this.strMaxLenScaleY);
                        }
                        else {
                            this.originOffsetY = 0;
                            this.localScaleY = 1;
                        }
                    }
                }
                // labelY moves sideways by the change in tick-label width. For example, labels
                // growing from 30 to 42 pixels move labelY 12 pixels left.
                this.labelY.Location = new Point(this.labelY.Location.X + (preMaxLenScaleY - this.maxLenScaleY), this.labelY.Location.Y);
            }

            #endregion

            #region 事件流

            /// <summary>
            /// 发送SizeChanged事件
            /// </summary>
            private void SizeChangedProcess(Size oldSize,Size newSize) {
                // The series paths are rebuilt even when the size did not change.
                UpdateSeriesPath();
                if (oldSize != newSize) {
                    foreach (DataCursor dc in listDataCursor) {
                        dc.UpdateLocation();
                    }
                    // The event carries the panel's current size as the new size.
                    OnSizeChanged(new SizeChangedEventArgs(oldSize, this.size));
                }
                // The whole parent is repainted, because the panel's area and its labels may have
                // moved.
                parent.Invalidate();
            }

            /// <summary>
            /// 处理MouseDown事件流
            /// </summary>
            public void OnMouseDown(MouseEventArgs e) { 
                // While a part holds the capture, every press goes to it in its own coordinates.
                // Otherwise, hit testing runs from the legend to data cursors to labels, and the
                // panel handles the press only if none of them is hit.
                if (this.captureControl == null) {
                    if (!this.bCaptureChart) {
                        // The legend is tested before everything else, so it wins over any cursor
                        // or label beneath it.
                        if (legend.HitTest(e.Location)) {
                            this.legend.Capture = true;
                            if (parent.tool == ToolType.Select) {
                                if (this.selectedObject != this.legend) {
                                    CancelSelectObject();
                                    this.SelectedObject = this.legend;
                                    this.legend.Selected = true;
                                    // Selection handles are drawn at once through a device context
                                    // on the parent, rather than waiting for the next paint.
                                    using (Graphics g = parent.CreateGraphics()) {
                                        IntPtr hdc = g.GetHdc();
                                        PlotSelectedLegendSqure(hdc);
                                        g.ReleaseHdc(hdc);
                                    }
                                }
                            }
                            // Coordinates are changed to be relative to the legend's location.
                            this.legend.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X - this.legend.Location.X, e.Y - this.legend.Location.Y, e.Delta));
                            this.captureControl = legend;
                            return;
                        }
                        else {
                            // The list is walked from its end, so the last cursor is treated as
                            // topmost and takes the hit.
                            for (int i = listDataCursor.Count - 1; i >= 0; i--) {
                                DataCursor dCursor = listDataCursor[i];
                                if (dCursor.HitTest(e.Location)) {
                                    dCursor.Capture = true;
                                    dCursor.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X - dCursor.Location.X, e.Y - dCursor.Location.Y, e.Delta));
                                    this.captureControl = dCursor;
                                    // A hit cursor is moved to the end of the list so it becomes
                                    // topmost. Only the areas where it overlaps other cursors are
                                    // invalidated, so it is redrawn above them.
                                    if (i != listDataCursor.Count - 1) {
                                        //移动DataCursor至列表的末尾
                                        //重绘坐标
                                        Rectangle rect = Rectangle.Empty;
                                        for (int j = listDataCursor.Count - 1; j >= 0; j--) {
                                            if (j != i && dCursor.Bounds.IntersectsWith(listDataCursor[j].Bounds)) {
                                                Rectangle overlap = Rectangle.Intersect(dCursor.Bounds, listDataCursor[j].Bounds);
                                                rect = rect.IsEmpty ? overlap : Rectangle.Union(rect, overlap);
                                            }
                                        }
                                        listDataCursor.RemoveAt(i);
                                        listDataCursor.Add(dCursor);
                                        parent.Invalidate(rect);
                                    }
                                    return;
                                }
                            }
                            // Labels are searched topmost first, with the same move-to-end rule as
                            // the data cursors.
                            for (int i = listLabel.Count - 1; i >= 0; i--) {
                                BasedLabel bLabel = listLabel[i];
                                if (bLabel.HitTest(e.Location)) {
                                    bLabel.Capture = true;
                                    if (this.parent.tool == ToolType.Select) {
                                        if (this.selectedObject != bLabel) {
                                            CancelSelectObject();
                                            this.SelectedObject = bLabel;
                                            bLabel.Selected = true;

                                            using (Graphics g = parent.CreateGraphics()) {
                                                IntPtr hdc = g.GetHdc();
                                                // HorizontalLabel gets its own handles; any other
                                                // label gets the vertical-label handles drawn for
                                                // labelY.
                                                HorizontalLabel hlabel = bLabel as HorizontalLabel;
                                                if (hlabel == null) {
                                                    PlotSelectedVerticalLabelSqure(hdc, this.labelY);
                                                }
                                                else {
                                                    PlotSelectedHorizontalLabelSqure(hdc, hlabel);
                                                }
                                                g.ReleaseHdc(hdc);
                                            }
                                        }
                                    }
                                    bLabel.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X - bLabel.Location.X, e.Y - bLabel.Location.Y, e.Delta));

                                    #region undoredo
                                    // The label's center is saved for undo before the drag starts,
                                    // tagged by which axis or title label it is.
                                    if(bLabel == labelX){
                                        parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(this.identify, UndoRedoManager.UndoRedoReason.MoveLabelX, bLabel.CenterLocation));
                                    } else if(bLabel == labelY){
                                        parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(this.identify, UndoRedoManager.UndoRedoReason.MoveLabelY, bLabel.CenterLocation));
                                    } else if(bLabel == labelTitle){
                                        parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(this.identify, UndoRedoManager.UndoRedoReason.MoveLabelTitle, bLabel.CenterLocation));
                                    }
                                    #endregion

                                    this.captureControl = bLabel;
                                    if (i != listLabel.Count - 1) {
                                        //移动BasedLabel至列表的末尾
                                        Rectangle rect = Rectangle.Empty;
                                        for (int j = listLabel.Count - 1; j >= 0; j--) {
                                            if (j != i && bLabel.Bounds.IntersectsWith(listLabel[j].Bounds)) {
                                                Rectangle overlap = Rectangle.Intersect(bLabel.Bounds, listLabel[j].Bounds);
                                                rect = rect.IsEmpty ? overlap : Rectangle.Union(rect, overlap);
                                            }
                                        }
                                        listLabel.RemoveAt(i);
                                        listLabel.Add(bLabel);
                                        parent.Invalidate(rect);
                                    }
                                    return;
                                }
                            }                            
                            // Nothing was hit, so the press belongs to the panel itself.
                            bCaptureChart = true;
                        }
                    }
                }
                else {
                    this.captureControl.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X - this.captureControl.Location.X, e.Y - this.captureControl.Location.Y, e.Delta));
                    return;
                }
                // A move, resize or zoom already in progress ignores further presses.
                if (this.mouseMotion != MouseMotion.None)
                    return;
                // Changes the pointer from parent coordinates to panel coordinates for series hit
                // tests.
                Point virtualMousePos = new Point(e.X - location.X, e.Y - location.Y);
                switch (parent.tool) {
                    case ToolType.Select: {
                        using (Graphics g = parent.CreateGraphics()) {
                            IntPtr hdc = g.GetHdc();
                            Series hitSeries;
                            bool bHitSeries = HitTestOnSeries(virtualMousePos, out hitSeries);
                            // A hit series becomes the selection; pressing it again while it is
                            // already selected does nothing.
                            if (bHitSeries) {
                                Series selectedSeries = this.selectedObject as Series;
                                if (hitSeries != selectedSeries) {
                                    CancelSelectObject();
                                    PlotSelectedSeriesSquare(hdc, hitSeries);
                                    this.SelectedObject = hitSeries;
                                }
                            }
                            if (!bHitSeries) {
                                // A press on empty space selects the chart and then checks whether
                                // it landed on the border or a sizing grip.
                                if (!(this.selectedObject is Chart)) {
                                    CancelSelectObject();
                                    PlotSelectedChartSqure(hdc);
                                    this.SelectedObject = chart;
                                }
                                bool bHitBoundary;
                                bool bHitSizingGrip;
                                HitTestIsMoveOrChangeSize(virtualMousePos, out bHitBoundary, out bHitSizingGrip);
                                if (bHitBoundary) {                                  
                                    // The screen position and the location before the move are
                                    // saved, so the move can be undone and the drag can be tracked
                                    // in screen coordinates.
                                    if (this.mouseMotion != MouseMotion.MoveChart) {
                                        this.mouseMotion = MouseMotion.MoveChart;
                                        this.ptMouse = parent.PointToScreen(e.Location);

                                        #region undoredo
                                        parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(this.identify, UndoRedoManager.UndoRedoReason.DrawPanelMove, this.location));
                                        #endregion
                                    }
                                }
                                else if (bHitSizingGrip) {
                                    this.mouseMotion = MouseMotion.ChangeChartSize;
                                    this.ptMouse = parent.PointToScreen(e.Location);
                                }
                            }
                            g.ReleaseHdc(hdc);
                        }
                        break;
                    }
                    case ToolType.DataCursor: {
                        Cursor.Current = CursorDataCursor;
                        if (e.Button == MouseButtons.Left) {
                            Series hitSeries;
                            if (HitTestOnSeries(virtualMousePos, out hitSeries)) {
                                // The first click after bCreateNewDataCursor is set adds a new
                                // cursor; later clicks move the most recently added cursor to the
                                // new series and point.
                                if (this.bCreateNewDataCursor) {
                                    this.listDataCursor.Add(new DataCursor(this.parent, this, hitSeries, virtualMousePos, dataCursorStyle));
                                    this.bCreateNewDataCursor = false;
                                }
                                else {
                                    this.listDataCursor[listDataCursor.Count - 1].ChangeData(hitSeries, virtualMousePos);
                                }
                            }
                        }
                        break;
                    }
                    case ToolType.ZoomIn: {
                        Cursor.Current = CursorAmplify;
                        if (e.Button == MouseButtons.Left) {
                            // Starts the zoom rectangle at a single point; OnMouseMove extends its
                            // end.
                            mouseMotion = MouseMotion.ZoomIn;
                            ptLocalSelectedStart = virtualMousePos;
                            ptLocalSelectedEnd = virtualMousePos;
                        }
                        break;
                    }
                    case ToolType.ZoomOut: {
                        Cursor.Current = CursorReduce;
                        if (e.Button == MouseButtons.Left) {
                            // Zooming out from an unzoomed view is a no-op.
                            if (this.localScaleX == 1.0 && this.localScaleY == 1.0)
                                return;

                            #region undoredo
                            // The state is saved before any change, but it is stored only if the
                            // zoom-out really happens.
                            UndoRedoManager.UndoRedoObject obj = GetUndoRedoObject(UndoRedoManager.UndoRedoReason.LocalZoom);
                            #endregion
                            // This flag ends up true if X zoomed out or if Y changed. For example,
                            // if X succeeds but Y fails, it stays true; if X fails and Y is not
                            // zoomed, it stays false.
                            bool bZoomOut = true;

                            if(this.localScaleX != 1.0){
                                double preLocalScaleX = this.localScaleX;
                                long preOriginOffsetX = this.originOffsetX;
                                // Halves the zoom; at 1 or below, the axis snaps back to unzoomed.
                                // For example, 3 becomes 1.5 and is kept, while 1.5 becomes 0.75
                                // and is reset to 1.
                                this.localScaleX /= 2;
                                if (localScaleX <= 1.0) {
                                    this.originOffsetX = 0;
                                    this.localScaleX = 1;
                                }
                                else {
                                    this.originOffsetX /= 2;
                                    // If no tick step fits the halved zoom, the previous zoom and
                                    // offset are restored.
                                    if (!MatlabLocalAlgorithmX()) {
                                        this.localScaleX = preLocalScaleX;
                                        this.originOffsetX = preOriginOffsetX;
                                        bZoomOut = false;
                                    }
                                }
                            }
                            else
                                bZoomOut = false;
                            if (this.localScaleY != 1.0) {
                                //提前计算出上一次的maxLenScaleY
                                int preMaxLenScaleY = this.maxLenScaleY;
                                double preLocalScaleY = this.localScaleY;
                                long preOriginOffsetY = this.originOffsetY;

                                this.localScaleY /= 2;
                                // Back at the base axis, the tick-label width comes from the base
                                // grid again.
                                if (localScaleY <= 1.0) {
                                    this.originOffsetY = 0;
                                    this.localScaleY = 1;
                                    //最大提示长度需要被重新计算过
                                    double startPoint;
                                    int startGrid = SearchStartPointY(size.Height,nPixelGridY,unitGridY,out startPoint);
                                    this.maxLenScaleY = CalculateMaxLenScaleY(this.size.Height, nPixelGridY, this.unitGridY, startGrid, startPoint, out this.strMaxLenScaleY);
                                    bZoomOut = true;
                                }
                                else {
                                    this.originOffsetY /= 2;
                                    // The label width is measured again from the new local grid;
                                    // on failure, the previous zoom and offset come back.
                                    if (MatlabLocalAlgorithmY()) {
                                        double startPoint;
                                        int startGrid = SearchStartPointY(size.Height,nLocalPixelGridY,localUnitGridY,out startPoint);
                                        this.maxLenScaleY = CalculateMaxLenScaleY(this.size.Height,nLocalPixelGridY,this.localUnitGridY,startGrid,startPoint,out this.strMaxLenScaleY);
                                        bZoomOut = true;
                                    }
                                    else{
                                        this.localScaleY = preLocalScaleY;
                                        this.originOffsetY = preOriginOffsetY;
                                    }
                                }
                                // Keeps labelY beside the tick labels when their width changes.
                                this.labelY.Location = new Point(this.labelY.Location.X + (preMaxLenScaleY - this.maxLenScaleY), this.labelY.Location.Y);
                            }
                            if (bZoomOut) {
                                // Cursors follow the new scale before the whole parent is
                                // repainted.
                                foreach (DataCursor dCursor in listDataCursor) {
                                    dCursor.UpdateLocation();
                                }
                                parent.Invalidate();

                                #region undoredo
                                parent.undoRedoManager.Save(obj);
                                #endregion
                            }
                        }
                        break;
                    }
                }
            }

            /// <summary>
            /// 处理MouseMove事件流
            /// </summary>
            public void OnMouseMove(MouseEventArgs e) {

                // Without a capture, hovering goes to the topmost part under the pointer: the
                // legend first, then cursors, then labels. Only the first hit gets the event.
                if (!bCapture) {
                    if (legend.HitTest( e.Location )) {
                        legend.OnMouseMove( new MouseEventArgs( e.Button, e.Clicks, e.X - legend.Location.X, e.Y - legend.Location.Y, e.Delta ) );
                        return;
                    }
                    for (int i = listDataCursor.Count - 1 ; i >= 0 ; i --) {
                        DataCursor dCursor = listDataCursor[i];
                        if (dCursor.HitTest( e.Location )) {
                            dCursor.OnMouseMove( new MouseEventArgs( e.Button, e.Clicks, e.X - dCursor.Location.X, e.Y - dCursor.Location.Y, e.Delta ) );
                            return;
                        }
                    }
                    for (int i = listLabel.Count - 1 ; i >= 0 ; i --) {
                        BasedLabel bLabel = listLabel[i];
                        if (bLabel.HitTest( e.Location )) {
                            bLabel.OnMouseMove( new MouseEventArgs( e.Button, e.Clicks, e.X - bLabel.Location.X, e.Y - bLabel.Location.Y, e.Delta ) );
                            return;
                        }
                    }
                }
                else{
                    // With a captured part, every move goes to it, wherever the pointer is.
                    if (this.captureControl != null) {
                        this.captureControl.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X - this.captureControl.Location.X, e.Y - this.captureControl.Location.Y, e.Delta));
                        return;
                    }
                }

                Point virtualMousePos = new Point(e.X - location.X, e.Y - location.Y);
                switch (this.mouseMotion) {
                    // With no drag in progress, only the pointer shape is set for the current
                    // tool.
                    case MouseMotion.None: {
                        switch (parent.tool) {
                            case ToolType.DataCursor: {
                                Cursor.Current = CursorDataCursor;
                                break;
                            }
                            case ToolType.ZoomIn: {
                                Cursor.Current = CursorAmplify;
                                break;
                            }
                            case ToolType.ZoomOut: {
                                Cursor.Current = CursorReduce;
                                break;
                            }
                            case ToolType.Select: {
                                //为了增强和用户的交流,增加这样一段处理
                                if (this.selectedObject is Chart) {
                                    bool bHitBoundary;
                                    bool bHitSizingGrip;
                                    HitTestIsMoveOrChangeSize(virtualMousePos, out bHitBoundary, out bHitSizingGrip);
                                }
                                break;
                            }
                        }
                        break;
                    }
                    // The step is measured in screen coordinates from the last saved point, and
                    // ptMouse is then moved forward, so the step does not build up twice.
                    case MouseMotion.MoveChart: {
                        Cursor.Current = Cursors.SizeAll;
                        Point pt = parent.PointToScreen(e.Location);
                        Location = new Point(location.X + (pt.X - ptMouse.X), location.Y + (pt.Y - ptMouse.Y));
                        ptMouse = pt;
                        parent.Invalidate();
                        break;
                    }
                    case MouseMotion.ChangeChartSize: {
                        // The pointer's step since the last move; each edge adds it to or
                        // subtracts it from the size, depending on its side.
                        Point pt = parent.PointToScreen(e.Location);
                        int wid = pt.X - ptMouse.X;
                        int hei = pt.Y - ptMouse.Y;
                        ptMouse = pt;

                        switch (resizeDirection) {
                            case ResizeDirection.LeftTop: {
                                Cursor.Current = Cursors.SizeNWSE;
                                // Width and height are clamped so they never fall below 3. For
                                // example, width 10 with a step of 9 gives 1, which is too small,
                                // so the step becomes 7 and the width 3.
                                if (this.size.Width - wid < 3) {
                                    wid = this.size.Width - 3;
                                }
                                if (this.size.Height - hei < 3) {
                                    hei = this.size.Height - 3;
                                }
                                // The left and top edges move Location by the step and shrink Size
                                // by the same amount, so the opposite corner stays put.
                                Location = new Point(location.X + wid, location.Y + hei);
                                Size = new Size(this.size.Width - wid, this.size.Height - hei);
                                // ptMouse is put back on the corner's actual screen position
                                // rather than on the pointer, so the next step is measured from
                                // where the edge really is.
                                ptMouse = parent.PointToScreen(location);
                                break;
                            }
                            case ResizeDirection.Top: {
                                Cursor.Current = Cursors.SizeNS;
                                if (this.size.Height - hei < 3) {
                                    hei = this.size.Height - 3;
                                }
                                Location = new Point(location.X, location.Y + hei);
                                Size = new Size(size.Width, this.size.Height - hei);
                                // Only the moving coordinate is put back, here the top edge's Y.
                                ptMouse.Y = parent.PointToScreen(location).Y;
                                break;
                            }
                            case ResizeDirection.RightTop: {
                                Cursor.Current = Cursors.SizeNESW;
                                if (this.size.Width + wid < 3) {
                                    wid = 3 - this.size.Width;
                                }
                                if (this.size.Height - hei < 3) {
                                    hei = this.size.Height - 3;
                                }
                                Location = new Point(location.X, location.Y + hei);
                                Size = new Size(this.size.Width + wid, this.size.Height - hei);
                                // Put back on the top-right corner after both the location and the
                                // size have changed.
                                ptMouse = parent.PointToScreen(new Point(location.X + size.Width, location.Y));
                                break;
                            }
                            case ResizeDirection.Left: {
                                Cursor.Current = Cursors.SizeWE;
                                if (this.size.Width - wid < 3) {
                                    wid = this.size.Width - 3;
                                }
                                Location = new Point(location.X + wid, location.Y);
                                Size = new Size(this.size.Width - wid, this.size.Height);
                                // Put back on the left edge's screen X.
                                ptMouse.X = parent.PointToScreen(location).X;
                                break;
                            }
                            case ResizeDirection.Right: {
                                Cursor.Current = Cursors.SizeWE;
                                if (this.size.Width + wid < 3) {
                                    wid = 3 - this.size.Width;
                                }
                                Size = new Size(this.size.Width + wid, this.size.Height);
                                //最关键的一步,按住拖拽点右侧的拖拽线继续拖拽,不设置ptMouse.X,不能保持拖拽的稳定性
                                ptMouse.X = parent.PointToScreen(new Point(location.X + this.size.Width, location.Y)).X;
                                break;
                            }
                            case ResizeDirection.LeftBottom: {
                                Cursor.Current = Cursors.SizeNESW;
                                if (this.size.Width - wid < 3) {
                                    wid = this.size.Width - 3;
                                }
                                if (this.size.Height + hei < 3) {
                                    hei = 3 - this.size.Height;
                                }
                                Location = new Point(location.X + wid, location.Y);
                                Size = new Size(this.size.Width - wid, this.size.Height + hei);
                                // Put back on the bottom-left corner.
                                ptMouse = parent.PointToScreen(new Point(location.X, location.Y + size.Height));
                                break;
                            }
                            case ResizeDirection.Bottom: {
                                Cursor.Current = Cursors.SizeNS;
                                if (this.size.Height + hei < 3) {
                                    hei = 3 - this.size.Height;
                                }
                                Size = new Size(this.size.Width, this.size.Height + hei);
                                //最关键的一步,按住拖拽点下侧的拖拽线继续拖拽,不设置ptMouse.Y,不能保持拖拽的稳定性
                                ptMouse.Y = parent.PointToScreen(new Point(location.X, location.Y + size.Height)).Y;
                                break;
                            }
                            case ResizeDirection.RightBottom: {
                                Cursor.Current = Cursors.SizeNWSE;
                                if (this.size.Width + wid < 3) {
                                    wid = 3 - this.size.Width;
                                }
                                if (this.size.Height + hei < 3) {
                                    hei = 3 - this.size.Height;
                                }
                                Size = new Size(this.size.Width + wid, this.size.Height + hei);
                                // Put back on the bottom-right corner; this direction changes only
                                // Size and never Location.
                                ptMouse = parent.PointToScreen(new Point(location.X + size.Width, location.Y + size.Height));
                                break;
                            }
                        }
                        break;
                    }
                    case MouseMotion.ZoomIn: {
                        Cursor.Current = CursorAmplify;
                        // Only the end of the rectangle follows the pointer, and only the panel's
                        // bounds are repainted to show it.
                        ptLocalSelectedEnd = virtualMousePos;
                        parent.Invalidate(Bounds);
                        break;
                    }
                }
            }

            #endregion
            #endregion
        }

        #endregion
    }
}
