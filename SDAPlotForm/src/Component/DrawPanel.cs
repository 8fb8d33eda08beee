/*
 * Lays out the plot's axes and draws selection handles. For each axis it picks a grid division
 * count, rounds the step per division to a readable value, places the pixel of value 0 and derives
 * pixels per data unit, keeping scale labels apart. On X, UpdateScaleProperty_X tries a count,
 * lets its five-argument overload set origin, step and scale, then checks label room with
 * SearchStartPointX and IsOverlapScaleX, halving the count until the labels fit.
 * UpdateScaleProperty_Y instead needs nGridY and nPixelGridY set beforehand. Series paths are
 * built relative to the origin, and handle drawing adds origin, offset and local zoom back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SDAClass;
using EUClass;
using EUControl;
using SDAInterface;

namespace SDAPlotForm.Component
{
    public partial class PlotPanel : System.Windows.Forms.UserControl,
        SDAInterface.ILanguage
    {
        public partial class DrawPanel : IDisposable
        {
            /// <summary>
            /// Resets the view to its unzoomed state. Local exponents, local grid steps and origin
            /// offsets go to zero and local scales go to 1, so later coordinate maths works on the
            /// global scale alone. It then drops any selection, data cursors and data-cursor
            /// capture, and rebuilds the label list and the legend from the current chart.
            /// </summary>
            private void Initial()
            {
                this.localExponentX = 0;
                this.localExponentY = 0;
                this.nLocalPixelGridX = 0;
                this.nLocalPixelGridY = 0;

                this.localUnitGridX = 0.0;
                this.localUnitGridY = 0.0;
                this.localScaleX = 1.0;
                this.localScaleY = 1.0;

                this.originOffsetX = 0;
                this.originOffsetY = 0;

                // A selected VirtualControl is told it is no longer selected before the reference
                // is dropped, so its own selected flag does not outlive the reset.
                VirtualControl vc = selectedObject as VirtualControl;
                if (vc != null)
                {
                    vc.Selected = false;
                }
                this.selectedObject = null;
                this.mouseMotion = MouseMotion.None;
                this.ptLocalSelectedStart = Point.Empty;
                this.ptLocalSelectedEnd = Point.Empty;

                // Only a DataCursor capture is released, because the cursor list is cleared just
                // below; bCaptureChart is set in its place. Any other capture control is kept.
                if (this.captureControl != null && this.captureControl is DataCursor)
                {
                    this.bCaptureChart = true;
                    this.captureControl = null;
                }

                this.listDataCursor.Clear();
                // With the list empty, the next data cursor has to be newly created, and it starts
                // in the RightTop style.
                this.bCreateNewDataCursor = true;
                this.dataCursorStyle = DataCursorStyle.RightTop;

                // The list is refilled in a fixed order of title, Y label, X label, so code
                // walking listLabel sees them in that order.
                this.listLabel.Clear();
                this.listLabel.Add(this.labelTitle);
                this.listLabel.Add(this.labelY);
                this.listLabel.Add(this.labelX);

                // The legend gets one entry per series, in chart order, carrying name, line style,
                // width and colour; an empty chart gives an empty array.
                Legend.SeriesInformation[] seriesInfo = new Legend.SeriesInformation[this.chart.Count];
                for (int i = 0; i < this.chart.Count; i++)
                {
                    Series series = this.chart[i];
                    seriesInfo[i] = new Legend.SeriesInformation(series.LineName, series.LineStyle,
                        series.LineWidth, series.LineColor);
                }
                this.legend.SetContext(seriesInfo);
            }
            /// <summary>
            /// Chooses how many X grid divisions fit into nPixel pixels, using the measured widths
            /// of the X scale labels. It starts at 10 and halves (rounding up) until left margin,
            /// divisions and right margin fit. It also reports those margins, the minimum pixels
            /// per division, and how far the Y label has to shift for an overhanging X label. The
            /// Graphics object is used only to measure text.
            /// </summary>
            private int OptimizeGridCountX(int nPixel, double minValue, double maxValue,
                bool bOverlapScaleX, out int minLeftSpacing,
                out int minRightSpacing,
                out int nMinPixelGrid,
                out int offsetLabelY)
            {
                offsetLabelY = 0;
                using (Font f = this.scaleFontProperty.GetFont())
                {
                    using (Graphics grfx = parent.CreateGraphics())
                    {
                        int spaceL, spaceR;
                        // Left margin needed when nothing overhangs: 4 pixels, the Y axis title,
                        // the gap to the Y scale, the widest Y scale label and the gap to the
                        // chart.
                        spaceL = 4 + this.labelY.Size.Width + LabelYToSacleYSpace
                            + maxLenScaleY + ScaleYToChartSpace;
                        // Same stack without the Y title and the 4 pixels, so it is the room taken
                        // by the Y scale text alone; an X label overhang that stays inside it
                        // needs no extra margin.
                        spaceR = LabelYToSacleYSpace + maxLenScaleY + ScaleYToChartSpace;

                        // bZero means the range crosses zero. rate compares the two sides: the
                        // larger magnitude minus the smaller, divided by the smaller.
                        bool bZero = minValue * maxValue < 0;
                        double rate = 1; //position rate
                        if (bZero == true)
                        {
                            double max, min;
                            max = maxValue;
                            min = -minValue;
                            if (min > max)
                            {
                                max = -minValue;
                                min = maxValue;
                            }
                            // For example, min -2 and max 8 give (8 - 2) / 2 = 3, and min -8 and
                            // max 2 give the same 3. A rate near 0 means the two sides are nearly
                            // equal.
                            rate = (max - min) / min;
                        }

                        // Counts tried run 10, 5, 3, 2, 1 through the ceiling halving, unless the
                        // odd-count step below lowers one of them first.
                        int nGrid = 10;
                        double leftData, rightData, includeData;
                        leftData = 0.0; rightData = 0.0; includeData = 0;
                        SizeF sizef = grfx.MeasureString("0", f);
                        // Half the width of the label "0", rounded up: the overhang of the label
                        // at the zero end of the axis.
                        double HarfPixel = Math.Ceiling(sizef.Width) / 2;
                        int i, j;

                        //判断事方向对象从左到又还是从右到左
                        if (minValue >= 0) { i = 0; }
                        else if (maxValue <= 0) { i = 1; }
                        else { i = 2; }
                        while (true)
                        {
                            // When the range crosses zero and the count is odd, a nearly balanced
                            // range drops to an even count, so the split in case 2 can give both
                            // sides the same number of divisions. With 5 divisions, min -4 and max
                            // 4.5, rate is 0.125, which is below 1/4, so 4 are used.
                            if (bZero == true && nGrid % 2 == 1
                                && rate < 1.0 / (nGrid - 1))
                            {
                                nGrid--;
                            }
                            //计算
                            nMinPixelGrid = -1;
                            // i was set above: 0 for a range with no negatives, 1 for one with no
                            // positives, 2 for a range crossing zero. Each case walks the labels
                            // outward from 0. Two neighbouring labels need half of each width
                            // between their centres, and nMinPixelGrid keeps the largest such sum.
                            switch (i)
                            {
                                case 0:
                                    // Labels run 0, u, 2u ... nGrid*u. Both ends start at the half
                                    // width of "0". After the loop, rightData holds the half width
                                    // of the last label, which overhangs the far end.
                                    leftData = HarfPixel;
                                    rightData = leftData;
                                    {
                                        double unitGrid = OptimizeUnitGrid(maxValue, nGrid);
                                        for (j = 1; j <= nGrid; j++)
                                        {
                                            double tmpData = j * unitGrid;
                                            includeData = Math.Ceiling(
                                                grfx.MeasureString(tmpData.ToString(), f).Width) / 2;
                                            if (rightData + includeData > nMinPixelGrid)
                                            {
                                                nMinPixelGrid = (int)(rightData + includeData);
                                            }
                                            rightData = includeData;
                                        }
                                    }
                                    break;
                                // Mirror of case 0 for values at or below zero. Labels run -u, -2u
                                // ..., the unit comes from minValue, and the left end is the one
                                // that ends up holding the last label's half width.
                                case 1:
                                    rightData = HarfPixel;
                                    leftData = rightData;
                                    {
                                        double unitGrid = OptimizeUnitGrid(minValue, nGrid);
                                        for (j = 1; j <= nGrid; j++)
                                        {
                                            double tmpData = -j * unitGrid;
                                            includeData = Math.Ceiling(grfx.MeasureString(
                                                tmpData.ToString(), f).Width) / 2;
                                            if (leftData + includeData > nMinPixelGrid)
                                            {
                                                nMinPixelGrid = (int)(leftData + includeData);
                                            }
                                            leftData = includeData;
                                        }
                                    }
                                    leftData = includeData;
                                    break;
                                case 2:
                                    // Splits the divisions in proportion to the positive part,
                                    // keeping at least one on each side. With 10 divisions, min -2
                                    // and max 8, g = round(10 * 8 / 10) = 8 positive divisions and
                                    // g2 = 2 negative ones.
                                    int g = (int)Math.Min(Math.Round(nGrid * maxValue
                                        / (maxValue + Math.Abs(minValue))), nGrid - 1);
                                    if (g < 1) { g = 1; }
                                    int g2 = nGrid - g;

                                    rightData = HarfPixel;
                                    {
                                        // One step has to serve both sides, so the larger of the
                                        // two rounded steps is used; each side's divisions then
                                        // still cover its end value.
                                        double unitGrid = OptimizeUnitGrid(minValue, g2);
                                        unitGrid = Math.Max(unitGrid,
                                            OptimizeUnitGrid(maxValue, g));
                                        // Positive labels u ... g*u are measured rightward from
                                        // the "0" label; rightData ends as the half width of g*u.
                                        for (j = 1; j <= g; j++)
                                        {
                                            double tmpData = 1 * unitGrid;
                                            includeData = Math.Ceiling(grfx.MeasureString(
                                                (j * tmpData).ToString(), f).Width) / 2;

                                            if (rightData + includeData > nMinPixelGrid)
                                            {
                                                nMinPixelGrid = (int)(rightData + includeData);
                                            }
                                            rightData = includeData;
                                        }
                                        leftData = HarfPixel;
                                        // Negative labels -u ... -g2*u are measured leftward from
                                        // "0"; leftData ends as the half width of -g2*u, and
                                        // nMinPixelGrid covers both walks.
                                        for (j = 1; j <= g2; j++)
                                        {
                                            double tmpData = 1 * unitGrid;
                                            includeData = Math.Ceiling(grfx.MeasureString(
                                                (-j * tmpData).ToString(), f).Width) / 2;

                                            if (leftData + includeData > nMinPixelGrid)
                                            {
                                                nMinPixelGrid = (int)(leftData + includeData);
                                            }
                                            leftData = includeData;
                                        }
                                    }
                                    leftData = includeData;
                                    break;
                            }
                            if (this.bReverseX) //反方向时，末刻度标签和前面刻度标签两者相交计算相同
                            {
                                // On a reversed axis, the label computed for one end is drawn at
                                // the other end, so the two overhangs swap.
                                includeData = leftData;
                                leftData = rightData;
                                rightData = includeData;
                            }
                            // When X labels may spill into the Y scale area, an overhang up to
                            // spaceR fits there at no cost. Beyond that, offsetLabelY reports the
                            // excess and the left margin becomes overhang plus Y title width plus
                            // 4. For example, leftData 50 with spaceR 40 gives offsetLabelY 10.
                            if (bOverlapScaleX == true)
                            {
                                if (leftData > spaceR)
                                {
                                    offsetLabelY = (int)(leftData - spaceR);
                                    minLeftSpacing = (int)(leftData + this.labelY.Size.Width + 4);
                                }
                                else
                                {
                                    offsetLabelY = 0;
                                    minLeftSpacing = spaceL;
                                }
                            }
                            else
                            {
                                // Otherwise the left margin is whichever is larger: the Y-side
                                // margin or the X label overhang.
                                if (spaceL >= leftData)
                                {
                                    minLeftSpacing = spaceL;
                                }
                                else
                                {
                                    minLeftSpacing = (int)leftData;
                                }
                            }
                            minRightSpacing = (int)rightData;
                            // Adds 10 pixels per division on top of the label-to-label minimum
                            // before the fit test.
                            nMinPixelGrid = nMinPixelGrid + 10;
                            // Stops when the layout fits, at 1 division, or at 2 when the range
                            // crosses zero. That last case keeps one division on each side of
                            // zero, so with bZero the count never goes below 2, and the returned
                            // count may not fit nPixel.
                            if (minLeftSpacing + nGrid * nMinPixelGrid + 1 + minRightSpacing
                                <= nPixel || (nGrid == 2 && bZero == true) || nGrid == 1)
                            {
                                break;
                            }

                            nGrid = (int)Math.Ceiling(nGrid / 2.0);
                        }
                        return nGrid;
                    }
                }
            }
            /// <summary>
            /// Picks how many Y divisions fit into nPixel rows, giving each division at least one
            /// line height of the scale font. It starts at 8 and halves, rounding up.
            /// </summary>
            private int CalculateGridCount_Y(int nPixel, double minValue, double maxValue)
            {
                using (Font f = this.scaleFontProperty.GetFont())
                {
                    bool bZero = minValue * maxValue < 0;

                    int nGrid = 8;
                    // The count goes 8, 4, 2, 1. It stops at the first count that fits, at 2 when
                    // the range crosses zero or originOffsetY is non-zero, or at 1. For example,
                    // with 100 rows and a 15-pixel font, 8 needs 121 rows and 4 needs 61, so 4 is
                    // used.
                    while (!(nPixel >= f.Height * nGrid + 1 || (nGrid == 2 && (bZero == true || originOffsetY != 0))
                        || nGrid == 1))
                    {
                        nGrid = (int)Math.Ceiling(nGrid / 2.0);
                    }
                    if (bZero == true && nGrid % 2 == 1)
                    {
                        double max, min;
                        max = maxValue;
                        min = -minValue;
                        if (min > max)
                        {
                            max = -minValue;
                            min = maxValue;
                        }
                        if ((max - min) / min < 1 / (nGrid - 1))
                        {
                            nGrid--;
                        }
                    }
                    return nGrid;
                }
            }
            /// <summary>
            /// Places origin.Y (the pixel row of value 0) and sets unitGridY and scaleY, the pixels
            /// per data unit. It works from nGridY and nPixelGridY, which must already hold the
            /// division count and the division height. Screen rows grow downward, so a non-reversed
            /// axis puts positive values above the origin.
            /// </summary>
            private void UpdateScaleProperty_Y(int nPixel, double minValue, double maxValue)
            {
                // No negatives: zero sits on the bottom row (nPixel - 1), or on the top row when
                // the axis is reversed.
                if (minValue >= 0)
                {
                    if (bReverseY)
                    {
                        this.origin.Y = 0;
                    }
                    else
                    {
                        this.origin.Y = nPixel - 1;
                    }

                    this.unitGridY = OptimizeUnitGrid(maxValue, nGridY);
                    this.scaleY = this.nPixelGridY / this.unitGridY;
                }
                else if (maxValue <= 0)
                {
                    // No positives: the mirror case, with zero on the top row, or on the bottom
                    // row when reversed.
                    if (bReverseY)
                    {
                        this.origin.Y = nPixel - 1;
                    }
                    else
                    {
                        this.origin.Y = 0;
                    }

                    this.unitGridY = OptimizeUnitGrid(minValue, nGridY);
                    this.scaleY = nPixelGridY / this.unitGridY;
                }
                else
                {
                    // Crossing zero: nGrid1 divisions go to the positive side, in proportion to
                    // maxValue and at least 1, and the origin row is nGrid1 divisions from the
                    // top. With nGridY 8, min -2 and max 6, nGrid1 = round(8 * 6 / 8) = 6 and
                    // nGrid2 = 2, so origin.Y = 6 * nPixelGridY.
                    int nGrid1 = (int)Math.Min(Math.Round(nGridY * maxValue
                        / (maxValue + Math.Abs(minValue))), nGridY - 1);
                    if (nGrid1 < 1) { nGrid1 = 1; }
                    int nGrid2 = nGridY - nGrid1;

                    // On a reversed axis the negative divisions lie on top, so the origin is
                    // nGrid2 divisions down instead.
                    if (bReverseY)
                    {
                        this.origin.Y = nGrid2 * this.nPixelGridY;
                    }
                    else
                    {
                        this.origin.Y = nGrid1 * this.nPixelGridY;
                    }

                    // The larger of the two rounded steps is kept, so both sides' end values stay
                    // within their divisions.
                    this.unitGridY = OptimizeUnitGrid(minValue, nGrid2);
                    this.unitGridY = Math.Max(this.unitGridY, OptimizeUnitGrid(maxValue, nGrid1));

                    this.scaleY = this.nPixelGridY / this.unitGridY;
                }

            }
            /// <summary>
            /// Picks the X division count and leaves it in nGridX. Through the five-argument
            /// overload it also sets origin.X, unitGridX and scaleX. Each pass tries a count, lays
            /// out the axis, and asks IsOverlapScaleX whether the scale labels fit; if they do not,
            /// the count is halved.
            /// </summary>
            private void UpdateScaleProperty_X(int nPixel, double minValue, double maxValue)
            {
                bool bZero = minValue * maxValue < 0;
                double rate = 1;
                if (bZero == true)
                {
                    double max, min;
                    max = maxValue;
                    min = -minValue;
                    if (min > max)
                    {
                        max = -minValue;
                        min = maxValue;
                    }
                    rate = (max - min) / min;
                }
                double dataX = 0.0;
                if (this.originOffsetX != 0) //有偏移量时，保存偏移前的X值
                {
                    // Converts the current zero column, origin.X + originOffsetX, into data units
                    // by undoing scaleX and localScaleX, so it can be turned back into a column
                    // once the scale changes.
                    dataX = (this.origin.X + this.originOffsetX) / this.scaleX;
                    dataX /= this.localScaleX;
                }

                // 最少分割数至少10格
                int nGrid = 10;
                // Each division needs at least one pixel. The loop ends only once nPixel - 1 >=
                // nGrid, and ceiling halving never takes nGrid below 1, so nPixel must be at least
                // 2.
                while (nPixel - 1 < nGrid)
                {
                    nGrid = (int)Math.Ceiling(nGrid / 2.0);
                }
                while (true)
                {
                    // Same balancing as in OptimizeGridCountX: a nearly even range crossing zero
                    // drops from an odd count to an even one. The nGrid > 1 test keeps a count of
                    // 1 from being lowered.
                    if (bZero == true && nGrid % 2 == 1 && nGrid > 1
                        && rate < 1.0 / (nGrid - 1))
                    {
                        nGrid--;
                    }

                    // For nPixel 503 and 10 divisions, 502 % 10 = 2, so nPixel2 = 501 and each
                    // division gets (501 - 1) / 10 = 50 pixels.
                    int nPixel2 = nPixel - (nPixel - 1) % (nGrid); //nPixel2保证(nPixel2 - 1)%grid == 0
                    int nPixel3 = (nPixel2 - 1) / (nGrid); //nPixel3为gird坐标格像素值

                    UpdateScaleProperty_X(nPixel2, nGrid, nPixel3, minValue, maxValue);

                    if (this.originOffsetX != 0) //有偏移量时,使新的origin保持指向偏移前的X值
                    {
                        // Recomputes the offset so that origin.X plus the offset equals dataX
                        // times the new scaleX and localScaleX.
                        this.originOffsetX = (long)Math.Round(dataX * this.scaleX * this.localScaleX - this.origin.X);
                    }

                    int startPoint;
                    double startValue;
                    // Finds the first labelled tick and its value under the current origin and
                    // offset. IsOverlapScaleX returns true when every pair of neighbouring labels
                    // has room, so true ends the search.
                    startPoint = SearchStartPointX(nPixel2, nPixel3, this.unitGridX, out startValue);
                    // The search also stops at 1, or at 2 when the range crosses zero or an offset
                    // is set, even if labels still collide at that count.
                    if (IsOverlapScaleX(nPixel2, startPoint, startValue,
                        nPixel3, this.unitGridX) || (nGrid == 2
                        && (bZero == true || this.originOffsetX != 0))
                        || nGrid == 1)
                    {
                        break;
                    }

                    nGrid = (int)Math.Ceiling(nGrid / 2.0);
                }

                // The count is stored only after the loop; the origin, step and scale left by the
                // last pass belong to this count.
                this.nGridX = nGrid;

            }
            /// <summary>
            /// Lays out X for a fixed count. nPixel is the trimmed width and nPixelGrid the pixels
            /// per division. It sets origin.X (the pixel column of value 0), unitGridX, and scaleX
            /// = nPixelGrid / unitGridX.
            /// </summary>
            private void UpdateScaleProperty_X(int nPixel, int nGrid, int nPixelGrid, double minValue, double maxValue)
            {
                // No negatives: zero is at the left column, or at the right column (nPixel - 1)
                // when reversed. The no-positives branch mirrors this.
                if (minValue >= 0)
                {
                    if (bReverseX)
                    {
                        this.origin.X = nPixel - 1;
                    }
                    else
                    {
                        this.origin.X = 0;
                    }
                    this.unitGridX = OptimizeUnitGrid(maxValue, nGrid);
                    this.scaleX = nPixelGrid / this.unitGridX;
                }
                else if (maxValue <= 0)
                {
                    if (bReverseX)
                    {
                        this.origin.X = 0;
                    }
                    else
                    {
                        this.origin.X = nPixel - 1;
                    }
                    this.unitGridX = OptimizeUnitGrid(minValue, nGrid);
                    this.scaleX = nPixelGrid / this.unitGridX;
                }
                else
                {
                    // Crossing zero: nGrid1 positive and nGrid2 negative divisions. On a normal
                    // axis the negatives lie left of zero, so origin.X = nGrid2 * nPixelGrid. With
                    // 10 divisions of 50 pixels, min -2 and max 8, nGrid1 = 8, nGrid2 = 2 and
                    // origin.X = 100.
                    int nGrid1 = (int)Math.Min(Math.Round(nGrid * maxValue
                        / (maxValue + Math.Abs(minValue))), nGrid - 1);
                    if (nGrid1 < 1) { nGrid1 = 1; }
                    int nGrid2 = nGrid - nGrid1;

                    if (bReverseX)
                    {
                        this.origin.X = nGrid1 * nPixelGrid;
                    }
                    else
                    {
                        this.origin.X = nGrid2 * nPixelGrid;
                    }
                    this.unitGridX = OptimizeUnitGrid(minValue, nGrid2);
                    this.unitGridX = Math.Max(this.unitGridX,
                        OptimizeUnitGrid(maxValue, nGrid1));

                    this.scaleX = nPixelGrid / this.unitGridX;
                }
            }
            /// <summary>
            /// Rounds the step |maxValue / nGrid| up to a value whose two leading significant
            /// digits form a multiple of 5 (10, 15 ... 95, 100) times a power of ten. For 12.3 the
            /// exponent is 1; 12.3 / 10^0 truncates to 12, is bumped to 13 because it was not
            /// exact, and rounds up to 15. For 123 the result is 150, and for 47 it is 50.
            /// </summary>
            private double OptimizeUnitGrid(double maxValue, int nGrid)
            {
                //优化刻度,使刻度以1,2,5,10,20,50,100...进行变化,加上min刻度将不再这些数
                double unit, unitGrid;
                unit = Math.Abs(maxValue / nGrid);
                int exponent, digits;
                double lg = Math.Log10(unit);
                // exponent is floor(log10(unit)). The int cast truncates toward zero, which equals
                // floor only for non-negative logs, hence the Math.Floor branch.
                if (lg >= 0)
                {
                    exponent = (int)lg;
                }
                else
                {
                    exponent = (int)Math.Floor(lg);
                }
                // digits is the unit scaled to a two-digit whole number (10 to 99), truncated. The
                // next line rounds any dropped fraction up, so the step is never smaller than
                // unit.
                digits = (int)(unit / Math.Pow(10, exponent - 1));
                if (unit / Math.Pow(10, exponent - 1) != digits) { digits++; }
                int lastDigit = digits % 10;
                // A last digit of 1 to 4 goes up to 5, and 6 to 9 goes up to the next ten; 0 and 5
                // stay as they are.
                if (lastDigit != 0)
                {
                    if (lastDigit < 5)
                    {
                        digits = digits + 5 - lastDigit;
                    }
                    else if (lastDigit > 5)
                    {
                        digits = digits + 10 - lastDigit;
                    }
                }
                unitGrid = digits * Math.Pow(10, exponent - 1);
                return unitGrid;
            }
            /// <summary>
            /// Returns the pixel width of the widest Y scale label drawn between row 0 and row
            /// nPixel - 1, and hands back that label's text. It starts from the label at
            /// startPoint, as SearchStartPointY gives it, and walks one division at a time upward
            /// and then downward, formatting each value with parent.FormatScaleString.
            /// </summary>
            private int CalculateMaxLenScaleY(int nPixel, int nPixelGrid, double unitGrid,
                int startPoint, double startValue, out string strMaxLenScale)
            {
                strMaxLenScale = "";
                using (Font scaleFont = this.scaleFontProperty.GetFont())
                {
                    using (Graphics grfx = parent.CreateGraphics())
                    {
                        // Moving up the screen adds unitGrid to the value. On a reversed axis it
                        // subtracts, so the step is multiplied by -1.
                        int reverse = 1;
                        if (this.bReverseY)
                        {
                            reverse = -1;
                        }
                        string tmpScale = parent.FormatScaleString(startValue);
                        SizeF sizef = grfx.MeasureString(tmpScale, scaleFont);
                        double lenScale = Math.Ceiling(sizef.Width);
                        strMaxLenScale = tmpScale;
                        double tmpDouble;
                        // Upward walk over rows startPoint - nPixelGrid, startPoint - 2*nPixelGrid
                        // ... down to row 0; start2 counts divisions from the start label.
                        int posFlag = startPoint - nPixelGrid, start2 = 1;
                        while (posFlag >= 0)
                        {
                            tmpScale = parent.FormatScaleString(startValue + start2 * unitGrid*reverse);
                            sizef = grfx.MeasureString(tmpScale, scaleFont);
                            tmpDouble = Math.Ceiling(sizef.Width);
                            if (tmpDouble > lenScale)
                            {
                                lenScale = tmpDouble;
                                strMaxLenScale = tmpScale;
                            }
                            posFlag -= nPixelGrid;
                            start2++;
                        }
                        // Downward walk over rows below startPoint up to nPixel - 1, with values
                        // stepping the other way.
                        posFlag = startPoint + nPixelGrid;
                        start2 = 1;
                        while (posFlag < nPixel)
                        {
                            tmpScale = parent.FormatScaleString(startValue - (start2 * unitGrid*reverse));
                            tmpDouble = Math.Ceiling(grfx.MeasureString(tmpScale, scaleFont).Width);
                            if (tmpDouble > lenScale)
                            {
                                lenScale = tmpDouble;
                                strMaxLenScale = tmpScale;
                            }
                            posFlag += nPixelGrid;
                            start2++;
                        }
                        return (int)lenScale;
                    }
                }
            }
            /// <summary>
            /// Returns the pixel column of the first X tick to label and, through startValue, the
            /// value shown there. If the zero column, origin.X + originOffsetX, lies inside [0,
            /// width), it is used with value 0. Otherwise the code moves whole divisions from it to
            /// the leftmost tick inside the area.
            /// </summary>
            private int SearchStartPointX(int width, int nPixelGrid, double unitGrid, out double startValue)
            {
                long pixelPos = this.origin.X + this.originOffsetX;
                int startPoint;
                if (pixelPos < 0 || pixelPos >= width)
                {
                    int nGrid;
                    long tmpL = pixelPos;
                    if (tmpL < 0) { tmpL = -tmpL; }
                    nGrid = (int)(tmpL / nPixelGrid);

                    if (pixelPos < 0)
                    {
                        // Zero lies left of the area, so the count is rounded up to put the tick
                        // at or right of column 0. With pixelPos -130 and 50 pixels per division,
                        // 130 / 50 = 2 remainder 30, so 3 divisions: column 20, value 3 *
                        // unitGrid.
                        if (tmpL % nPixelGrid != 0) { nGrid++; }
                        startPoint = (int)(pixelPos + nGrid * nPixelGrid);
                        startValue = nGrid * unitGrid;
                    }
                    else
                    {
                        // Zero lies right of the area, so the count rounds down and the tick lands
                        // in [0, nPixelGrid). With pixelPos 530 and 50 pixels: 10 divisions,
                        // column 30, value -10 * unitGrid.
                        startPoint = (int)(pixelPos - nGrid * nPixelGrid);
                        startValue = -nGrid * unitGrid;
                    }
                }
                else
                {
                    startPoint = (int)pixelPos;
                    startValue = 0.0;
                }
                if (this.bReverseX) //标签反转
                {
                    // On a reversed axis the values grow leftward, so the same tick shows the
                    // opposite value.
                    startValue = startValue * -1;
                }
                return startPoint;
            }
            /// <summary>
            /// Y counterpart of SearchStartPointX, measured from the bottom row height - 1. If the
            /// zero row lies outside the area, it returns the lowest tick inside it; values grow
            /// upward, so ticks above the zero row are positive.
            /// </summary>
            public int SearchStartPointY(int height, int nPixelGrid, double unitGrid, out double startValue)
            {
                long pixelPos = this.origin.Y + this.originOffsetY;
                int startPoint;
                if (pixelPos < 0 || pixelPos >= height)
                {
                    int nGrid;
                    // Distance between the zero row and the bottom row, as a positive number.
                    long tmpL = pixelPos - (height - 1);
                    if (tmpL < 0) { tmpL = -tmpL; }
                    nGrid = (int)(tmpL / nPixelGrid);
                    if (pixelPos >= height)
                    {
                        // Zero lies below the area, so rounding up puts the tick at or above the
                        // bottom row. With height 500, pixelPos 530 and 50 pixels, the distance 31
                        // gives 1 division: row 480, value unitGrid.
                        if (tmpL % nPixelGrid != 0) { nGrid++; }
                        startPoint = (int)(pixelPos - nGrid * nPixelGrid);
                        startValue = nGrid * unitGrid;
                    }
                    else
                    {
                        // Zero lies above the area, so rounding down keeps the tick at or above
                        // the bottom row. With height 500, pixelPos -20 and 50 pixels, the
                        // distance 519 gives 10 divisions: row 480, value -10 * unitGrid.
                        startPoint = (int)(pixelPos + nGrid * nPixelGrid);
                        startValue = -nGrid * unitGrid;
                    }
                }
                else
                {
                    startPoint = (int)pixelPos;
                    startValue = 0.0;
                }
                if (this.bReverseY) //标签反转
                {
                    startValue = startValue * -1;
                }
                return startPoint;
            }
            /// <summary>
            /// Returns true when every pair of neighbouring X scale labels fits in one division,
            /// and false at the first pair that does not. Labels are centred on their ticks, so two
            /// neighbours need half of each width plus 2 pixels. It walks right from startPoint,
            /// then left.
            /// </summary>
            private bool IsOverlapScaleX(int width, int startPoint, double startValue,
                int nPixelGrid, double unitGrid)
            {
                using (Font font = this.scaleFontProperty.GetFont())
                {
                    using (Graphics gri = this.parent.CreateGraphics())
                    {
                        int reverseFlag = 1;
                        if (this.bReverseX)
                        {
                            reverseFlag = -1;
                        }
                        SizeF size = gri.MeasureString(parent.FormatScaleString(startValue), font);
                        double p2 = Math.Ceiling(size.Width) / 2;
                        double p = p2;
                        int posFlag = startPoint + nPixelGrid;
                        while (posFlag < width)
                        {
                            // (posFlag - startPoint) / nPixelGrid is an exact integer count of
                            // divisions from the start tick, because posFlag moves in whole
                            // divisions.
                            size = gri.MeasureString(parent.FormatScaleString(startValue + (posFlag - startPoint) / nPixelGrid * unitGrid * reverseFlag), font);
                            double p1 = Math.Ceiling(size.Width) / 2;
                            // For 50-pixel divisions, labels 40 and 62 pixels wide need 20 + 31 +
                            // 2 = 53 > 50, so the layout is rejected.
                            if (p1 + p + 2 > nPixelGrid)
                            {
                                return false;
                            }
                            p = p1;
                            posFlag += nPixelGrid;
                        }
                        // The left walk restarts from the start label's half width, since its
                        // first comparison is against the start label again.
                        posFlag = startPoint - nPixelGrid;
                        p = p2;
                        while (posFlag >= 0)
                        {
                            double p1 = Math.Ceiling(
                                gri.MeasureString(
                                parent.FormatScaleString(
                                startValue - (startPoint - posFlag) / nPixelGrid * unitGrid * reverseFlag), font).Width) / 2;
                            if (p1 + p + 2 > nPixelGrid)
                            {
                                return false;
                            }
                            p = p1;
                            posFlag -= nPixelGrid;
                        }
                        return true;
                    }
                }
            }
            /// <summary>
            /// Rebuilds one GraphicsPath per series, keyed by the series, in pixels relative to the
            /// origin. Origin, origin offset and local zoom are left out; PlotSelectedSeriesSquare
            /// adds them back. Old paths are disposed before the dictionary is cleared.
            /// </summary>
            private void UpdateSeriesPath()
            {
                foreach (GraphicsPath item in this.dictSeries.Values)
                {
                    item.Dispose();
                }
                this.dictSeries.Clear();
                // Values are multiplied by 10^-exponentX and 10^-exponentY before scaleX and
                // scaleY turn them into pixels.
                double expantialValueX = Math.Pow(10, -this.exponentX);
                double expantialValueY = Math.Pow(10, -this.exponentY);
                int reverseOriginX = 1, reverseOriginY = 1;
                if (this.bReverseX)
                {
                    reverseOriginX = -1;
                }
                if (this.bReverseY)
                {
                    reverseOriginY = -1;
                }
                PointD point;
                GraphicsPath path;
                foreach (Series item in this.chart)
                {
                    path = new GraphicsPath();
                    if (item.Count == 1)
                    {
                        point = item[0];
                        // Y is negated because screen rows grow downward; a reversed axis flips
                        // the sign again.
                        point.Y *= -1;
                        double x = point.X * expantialValueX * this.scaleX * reverseOriginX;
                        double y = point.Y * expantialValueY * this.scaleY * reverseOriginY;
                        path.AddLine((float)x, (float)y, (float)x, (float)y);
                    }
                    else
                    {
                        for (int j = item.Count - 1, i2 = 0; i2 <= j; i2++)
                        {
                            point = item[i2];
                            point.Y *= -1;
                            double x = point.X * expantialValueX * this.scaleX * reverseOriginX;
                            double y = point.Y * expantialValueY * this.scaleY * reverseOriginY;
                            // Each point is added as a zero-length line. Within one open figure,
                            // GraphicsPath connects each new line to the previous one, so the path
                            // becomes the polyline through all points in order. A single point
                            // gives a zero-length path at that position.
                            path.AddLine((float)x, (float)y, (float)x, (float)y);
                        }
                    }
                    this.dictSeries.Add(item, path);
                }
            }
            /// <summary>
            /// Draws the eight resize handles of the chart rectangle: three along the top, one in
            /// the middle of each side, and three along the bottom. Each handle is placed 4 pixels
            /// left of and above its corner or midpoint and drawn by PlotPanel.BitBlt from
            /// HdcMemBmpSqure. HitTestIsMoveOrChangeSize uses the same layout.
            /// </summary>
            private void PlotSelectedChartSqure(IntPtr hdc)
            {
                int nLeft = this.location.X - 4;
                int nTop = this.location.Y - 4;
                int nXOffset = this.size.Width / 2;
                int nYOffset = this.size.Height / 2;
                for (int i = 0; i < 3; i++)
                {
                    PlotPanel.BitBlt(hdc, nLeft + i * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen,
                        PlotPanel.HdcMemBmpSqure,
                        0, 0, PlotPanel.RopXOR);
                }
                // The middle row gets only the left and right handles.
                nTop += nYOffset;
                PlotPanel.BitBlt(hdc, nLeft, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                    0, 0, PlotPanel.RopXOR);
                PlotPanel.BitBlt(hdc, nLeft + 2 * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                    0, 0, PlotPanel.RopXOR);
                nTop += nYOffset;
                for (int i = 0; i < 3; i++)
                {
                    PlotPanel.BitBlt(hdc, nLeft + i * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                        0, 0, PlotPanel.RopXOR);
                }
            }
            /// <summary>
            /// Marks a selected series with handle squares on a sample of its path points. Each
            /// point is mapped to client pixels by adding the origin, origin offset and local scale
            /// that UpdateSeriesPath leaves out, minus 4 like the other handles.
            /// </summary>
            private void PlotSelectedSeriesSquare(IntPtr hdc, Series series)
            {
                GraphicsPath path = this.dictSeries[series];
                PointF[] ptArray = path.PathPoints;
                // Sets the step between marked points. A path of 1000 points marks every 20th (50
                // squares), one of 100 points marks every 10th (10 squares), and one of 1 to 9
                // points marks every point.
                int nPointInterval = ptArray.Length / 20;
                if (nPointInterval < 10)
                {
                    int tmpN = ptArray.Length / 10;
                    if (tmpN == 0) { tmpN = 1; }
                    nPointInterval = ptArray.Length / tmpN;
                }

                int pointInterval = ptArray.Length / nPointInterval;
                Rectangle rect = this.Bounds;
                // A square is drawn only if its corner falls in this.Bounds extended by 4 pixels
                // left and up; the right and bottom edges stay where they were.
                rect.X -= 4;
                rect.Y -= 4;
                rect.Width += 4;
                rect.Height += 4;
                double px, py;
                for (int i = 0; i < ptArray.Length; i++)
                {
                    if (i % pointInterval == 0)
                    {
                        PointF pt = ptArray[i];
                        px = this.location.X + (this.origin.X + this.originOffsetX + pt.X * this.localScaleX) - 4;
                        py = this.location.Y + (this.origin.Y + this.originOffsetY + pt.Y * this.localScaleY) - 4;
                        if (px >= rect.Left && px < rect.Right && py >= rect.Top && py < rect.Bottom)
                        {
                            PlotPanel.BitBlt(hdc,
                                (int)Math.Round(px), (int)Math.Round(py), PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen,
                                PlotPanel.HdcMemBmpSqure,
                                0, 0, PlotPanel.RopXOR);
                        }
                    }
                }
            }
            /// <summary>
            /// Draws six handles for the legend: left, middle and right on its top edge, then the
            /// same three on its bottom edge, each 4 pixels up and left of its point.
            /// </summary>
            private void PlotSelectedLegendSqure(IntPtr hdc)
            {
                int nLeft, nTop, nXOffset, nSquareLeft, i, j;
                nLeft = this.legend.Location.X - 4;
                nTop = this.legend.Location.Y - 4;
                nXOffset = this.legend.Size.Width / 2;
                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < 3; j++)
                    {
                        nSquareLeft = nLeft + j * nXOffset;
                        PlotPanel.BitBlt(hdc, nSquareLeft, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                            0, 0, PlotPanel.RopXOR);
                    }
                    nTop += this.legend.Size.Height;
                }
            }
            /// <summary>
            /// Same six-handle pattern as the legend, on the top and bottom edges of a horizontal
            /// label.
            /// </summary>
            private void PlotSelectedHorizontalLabelSqure(IntPtr hdc, HorizontalLabel label)
            {
                int nLeft, nTop, nXOffset, nSquareLeft, i, j;
                nLeft = label.Location.X - 4;
                nTop = label.Location.Y - 4;
                nXOffset = label.Size.Width / 2;
                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < 3; j++)
                    {
                        nSquareLeft = nLeft + j * nXOffset;
                        PlotPanel.BitBlt(hdc, nSquareLeft, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                            0, 0, PlotPanel.RopXOR);
                    }
                    nTop += label.Size.Height;
                }
            }
            /// <summary>
            /// Vertical counterpart: top, middle and bottom handles down the left edge, then down
            /// the right edge.
            /// </summary>
            private void PlotSelectedVerticalLabelSqure(IntPtr hdc, VerticalLabel label)
            {
                int nLeft, nTop, nSquareTop, nYOffset, i, j;
                nLeft = label.Location.X - 4;
                nTop = label.Location.Y - 4;
                nYOffset = label.Size.Height / 2;
                for (i = 0; i < 2; i++)
                {
                    for (j = 0; j < 3; j++)
                    {
                        nSquareTop = nTop + j * nYOffset;
                        PlotPanel.BitBlt(hdc, nLeft, nSquareTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen, PlotPanel.HdcMemBmpSqure,
                            0, 0, PlotPanel.RopXOR);
                    }
                    nLeft += label.Size.Width;
                }
            }
            /// <summary>
            /// Draws the handle pattern that matches the selected object's type. The first matching
            /// test wins, and a null or unknown selection draws nothing.
            /// </summary>
            private void PlotSelectedObjectSquare(IntPtr hdc)
            {
                if (this.selectedObject is Chart)
                {
                    PlotSelectedChartSqure(hdc);
                    return;
                }
                if (this.selectedObject is Series)
                {
                    PlotSelectedSeriesSquare(hdc, this.selectedObject as Series);
                    return;
                }
                if (this.selectedObject is HorizontalLabel)
                {
                    PlotSelectedHorizontalLabelSqure(hdc, this.selectedObject as HorizontalLabel);
                    return;
                }
                if (this.selectedObject is VerticalLabel)
                {
                    PlotSelectedVerticalLabelSqure(hdc, this.labelY);
                    return;
                }
                if (this.selectedObject is Legend)
                {
                    PlotSelectedLegendSqure(hdc);
                    return;
                }
            }
            /// <summary>
            /// Hit-tests pt against the eight resize handles, then against the border. A handle hit
            /// sets the resize cursor and resizeDirection and returns with bChangeSize; a border
            /// hit sets bMove and the move cursor. Handle hits take priority, and a point on
            /// neither leaves both false and the cursor unchanged. The rectangles are built without
            /// this.location, so pt must be relative to the chart's top-left corner to match the
            /// drawn handles.
            /// </summary>
            private void HitTestIsMoveOrChangeSize(Point pt, out bool bMove, out bool bChangeSize)
            {
                bMove = false;
                bChangeSize = false;
                // Filled in drawing order: top-left, top-middle, top-right, middle-left,
                // middle-right, bottom-left, bottom-middle, bottom-right. The index is cast
                // straight to ResizeDirection, so that enum's values 0 to 7 must follow this
                // order.
                Rectangle[] rgnArray = new Rectangle[8];
                int nLeft, nTop, nXOffset, nYOffset, i;
                nLeft = -4;
                nTop = -4;
                nXOffset = this.size.Width / 2;
                nYOffset = this.size.Height / 2;
                int rgnIndex = 0;
                for (i = 0; i < 3; i++)
                {
                    rgnArray[rgnIndex] = new Rectangle(nLeft + i * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen);
                    rgnIndex++;
                }
                nTop += nYOffset;
                rgnArray[rgnIndex] = new Rectangle(nLeft, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen);
                rgnIndex++;
                rgnArray[rgnIndex] = new Rectangle(nLeft + 2 * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen);
                rgnIndex++;
                nTop += nYOffset;
                for (i = 0; i < 3; i++)
                {
                    rgnArray[rgnIndex] = new Rectangle(nLeft + i * nXOffset, nTop, PlotPanel.SelectedSqureLen, PlotPanel.SelectedSqureLen);
                    rgnIndex++;
                }
                for (i = 0; i < rgnArray.Length; i++)
                {
                    if (rgnArray[i].Contains(pt.X, pt.Y))
                    {
                        switch ((ResizeDirection)i)
                        {
                            case ResizeDirection.LeftTop:
                            case ResizeDirection.RightBottom:
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNWSE;
                                break;
                            case ResizeDirection.Top:
                            case ResizeDirection.Bottom:
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNS;
                                break;
                            case ResizeDirection.RightTop:
                            case ResizeDirection.LeftBottom:
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNESW;
                                break;
                            case ResizeDirection.Left:
                            case ResizeDirection.Right:
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
                                break;
                        }
                        this.resizeDirection = (ResizeDirection)i;
                        bChangeSize = true;
                        return;
                    }
                }

                // Border strips 3 pixels thick, centred on the top, left, bottom and right edges.
                Rectangle[] hitMoveTestRegion = new Rectangle[4];
                hitMoveTestRegion[0] = new Rectangle(-1, -1, size.Width + 2, 3);
                hitMoveTestRegion[1] = new Rectangle(-1, -1, 3, size.Height + 2);
                hitMoveTestRegion[2] = new Rectangle(-1, size.Height - 2, size.Width + 2, 3);
                hitMoveTestRegion[3] = new Rectangle(size.Width - 2, -1, 3, size.Height + 2);

                for (i = 0; i < hitMoveTestRegion.Length; i++)
                {
                    if (hitMoveTestRegion[i].Contains(pt))
                    {
                        bMove = true;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
                    }
                }
            }
            /// <summary>
            /// Converts ptHit with ClientCoordinatesConvertToLineCoordinates and tests it against
            /// each series' path outline. Series later in the chart are tried first, so where lines
            /// overlap the later one is returned.
            /// </summary>
            private bool HitTestOnSeries(Point ptHit, out Series series)
            {
                series = null;
                PointD point = ClientCoordinatesConvertToLineCoordinates(ptHit);
                // The point is cast to float for the path test, so coordinates outside float range
                // count as a miss.
                if (Math.Abs(point.X) <= float.MaxValue && Math.Abs(point.Y) <= float.MaxValue)
                {
                    using (Pen pen = new Pen(Color.Black))
                    {
                        GraphicsPath path;
                        for (int i = this.chart.Count - 1; i >= 0; i--)
                        {
                            path = this.dictSeries[this.chart[i]];
                            // The outline is tested with the series' own line width, but at least
                            // 2 pixels, so thin lines stay clickable.
                            pen.Width = (this.chart[i].LineWidth > 1) ? this.chart[i].LineWidth : 2;
                            if (path.IsOutlineVisible(new PointF((float)point.X, (float)point.Y), pen))
                            {
                                series = this.chart[i];
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Chooses the X grid step for the zoomed view from the real values at the left and
            /// right pixel columns. The result goes into localExponentX, localUnitGridX and
            /// nLocalPixelGridX. Returns false when the span is zero, when
            /// CalculateUnitGrid_MatlabLocalAlgorithm gives 0, or when no step leaves at least two
            /// intervals with room for the labels.
            /// </summary>
            private bool MatlabLocalAlgorithmX()
            {
                // 判断正负数格式计算与实际小数点位置
                double startReal = ClientCoordinatesConvertToRealCoordinates(new Point(0, 0)).X;
                double endReal = ClientCoordinatesConvertToRealCoordinates(new Point(size.Width - 1, 0)).X;

                localExponentX = 0;
                double pow = 1;
                var invert = Math.Pow(10, -exponentX);
                var abs1 = Math.Abs(startReal);
                var abs2 = Math.Abs(endReal);
                double getMax;
                if (abs1 >= abs2)
                {
                    getMax = abs1;
                }
                else
                {
                    getMax = abs2;
                }
                double reslogReal;
                if (getMax == 0) { reslogReal = 0; }
                else { reslogReal = Math.Log10(getMax); }
                // Values of 10^4 or more, or 10^-4 or less, get a local exponent. The int cast
                // equals floor only for positive logs, hence Math.Floor for the negative case. A
                // largest value of 25000 has log10 of about 4.4, so localExponentX is 4.
                if (reslogReal >= 4)
                {
                    localExponentX = (int)reslogReal;
                }
                else if (reslogReal <= -4)
                {
                    localExponentX = (int)Math.Floor(reslogReal);
                }

                if (localExponentX != 0)
                {
                    // Both ends are scaled by 10^-localExponentX, and pow is kept to undo this
                    // when the step is turned back into pixels.
                    pow = Math.Pow(10, -localExponentX);
                    startReal = startReal * pow;
                    endReal = endReal * pow;
                }
                double dataInterval = (endReal - startReal);
                // A zero span cannot be divided into steps, so no local grid is set.
                if (dataInterval == 0) { return false; }
                
                // 计算dataInterval，如果数据间隔为负数，将负数变为正数
                if (dataInterval < 0) { dataInterval = dataInterval * (-1); }

                double unitInterval = CalculateUnitGrid_MatlabLocalAlgorithm(dataInterval);
                if (unitInterval == 0) { return false; }
                int seq = 0;
                int nInterval;
                double startValue = 0;
                nInterval = (int)(dataInterval / unitInterval);
                while (true)
                {
                    // Only steps giving at most 10 intervals are tried; larger counts skip
                    // straight to a bigger step.
                    if (nInterval <= 10)
                    {
                        // 最小坐标格像素倒推法
                        int nPixelGrid = (int)Math.Round((unitInterval / pow) * invert * (this.scaleX * this.localScaleX));
                        if (nPixelGrid >= 1)
                        {
                            int startPoint = SearchStartPointX(this.size.Width, nPixelGrid, unitInterval, out startValue);
                            // Rounding can leave a step of zero pixels, and such a step is
                            // skipped. Otherwise the step is kept only if IsOverlapScaleX finds
                            // room for every label.
                            if (IsOverlapScaleX(this.size.Width, startPoint, startValue, nPixelGrid, unitInterval))
                            {
                                this.localUnitGridX = unitInterval;
                                this.nLocalPixelGridX = nPixelGrid;
                                break;
                            }
                        }
                    }
                    // Local参数应该也设置为和全局坐标一致的刻度格倍数范围
                    if (seq == 0 || seq == 2)
                    {
                        // The step grows by x2, x2.5 and x2 in turn, so from 1 it goes to 2, 5,
                        // 10, 20, 50.
                        unitInterval = unitInterval * 2;
                    }
                    else
                    {
                        unitInterval = unitInterval * 2.5;
                    }
                    nInterval = (int)(dataInterval / unitInterval);
                    // Fewer than 2 intervals in the visible span ends the search with false,
                    // leaving localUnitGridX and nLocalPixelGridX unchanged.
                    if (nInterval < 2)
                    {
                        return false;
                    }
                    seq++;
                    if (seq == 3)
                    {
                        seq = 0;
                    }
                }
                return true;
            }
        }
    }
}
