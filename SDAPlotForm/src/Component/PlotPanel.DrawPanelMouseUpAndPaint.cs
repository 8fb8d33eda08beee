/*
 * Routes mouse-up, capture-loss, double-click and key input to the overlay items (legend, data
 * cursors, labels) or to the active chart tool, and paints the chart, its grid, series, axis
 * scales and overlay items. All handlers share one zoom and pan state: originOffsetX/Y and
 * localScaleX/Y. Data is drawn at origin + originOffset + localScale × value, so changing these
 * fields moves or scales the whole plot. OnMouseUp reads the drag state held in mouseMotion and
 * ptLocalSelectedStart/End, turns it into new offsets and scales, and records an undo entry. Draw
 * paints labels, then data cursors, then the legend, and the mouse and key handlers check these
 * items in the reverse order. VirtualControl and BasedLabel are the base types for those overlay
 * items.
 */
#region
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using EUClass;
using SDAClass;
using SDAInterface;
using Microsoft.Win32;
#endregion

namespace SDAPlotForm.Component
{
    /// Summary description for PlotPanel.
    public partial class PlotPanel : UserControl, ILanguage
    {
        public partial class DrawPanel : IDisposable
        {
            #region OnMouseEvent
            /// <summary>
            /// Sends the release to whichever item should get it. If an item holds capture, it gets
            /// the release. Otherwise the item under the pointer gets it, checked in the reverse of
            /// paint order. If no item takes the release, it goes to the current tool. The tool
            /// branches work in local chart coordinates through ptLocalSelectedStart/End.
            /// </summary>
            public void OnMouseUp(MouseEventArgs e)
            {
                // When the chart itself holds capture, captureControl is null, so the release
                // falls through to the tool handling below instead of going to an item.
                if (bCapture)
                {
                    if (captureControl != null)
                    {
                        // Item handlers expect coordinates relative to the item, so its Location
                        // is subtracted from the panel point. For example, a release at (120, 60)
                        // on an item at (100, 50) arrives as (20, 10).
                        captureControl.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X - captureControl.Location.X, e.Y - captureControl.Location.Y, e.Delta));
                        return;
                    }
                }
                else
                {
                    // The legend is painted last in Draw, so it sits on top and is tested first.
                    if (legend.HitTest(e.Location))
                    {
                        legend.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X - legend.Location.X, e.Y - legend.Location.Y, e.Delta));
                        return;
                    }
                    // The loop walks backwards because later cursors are painted over earlier
                    // ones, so the topmost cursor under the pointer wins.
                    for (int i = listDataCursor.Count - 1; i >= 0; i--)
                    {
                        DataCursor dataCursor = listDataCursor[i];
                        if (dataCursor.HitTest(e.Location))
                        {
                            dataCursor.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X - dataCursor.Location.X, e.Y - dataCursor.Location.Y, e.Delta));
                            return;
                        }
                    }
                    // Labels are painted before cursors and the legend, so they are tested last,
                    // again topmost first.
                    for (int i = listLabel.Count - 1; i >= 0; i--)
                    {
                        BasedLabel basedLabel = listLabel[i];
                        if (basedLabel.HitTest(e.Location))
                        {
                            basedLabel.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X - basedLabel.Location.X, e.Y - basedLabel.Location.Y, e.Delta));
                            return;
                        }
                    }
                }
                Point location = new Point(e.X - this.location.X, e.Y - this.location.Y);
                // Each tool reacts to the release in its own way. ZoomOut does nothing here.
                switch (parent.tool)
                {
                    // A right-click opens the line context menu only when the current selection is
                    // a Series. The menu is placed at the panel point, not at the chart-local
                    // point.
                    case ToolType.Select:
                        if (e.Button == MouseButtons.Right)
                        {
                            if (selectedObject is Series)
                            {
                                parent.LineContextMenu.Show(parent, e.Location, this);
                            }
                        }
                        break;
                    // In data-cursor mode, a right release anywhere on the chart opens the data
                    // cursor menu.
                    case ToolType.DataCursor:
                        if (e.Button == MouseButtons.Right)
                        {
                            parent.DataCursorContextMenu.Show(parent, e.Location, this);
                        }
                        break;
                    case ToolType.ZoomIn:
                        // Zoom is applied only when a zoom drag is in progress. A release without
                        // one skips straight to the reset of mouseMotion.
                        if (mouseMotion == MouseMotion.ZoomIn)
                        {
                            // The undo entry is taken before any offset or scale changes, so it
                            // holds the view as it was before this zoom.
                            UndoRedoManager.UndoRedoObject undoRedoObject = GetUndoRedoObject(UndoRedoManager.UndoRedoReason.LocalZoom);
                            bool bAlgorithmX = false;
                            bool bAlgorithmY = false;
                            Rectangle rc = Rectangle.Empty;
                            // The two corners are put in order so the rectangle has a non-negative
                            // size whatever way the user dragged. For example, a drag from (50,80)
                            // to (10,20) gives X=10, Width=40, Y=20, Height=60. OnPaint builds its
                            // rubber band the same way.
                            if (ptLocalSelectedStart.X >= ptLocalSelectedEnd.X)
                            {
                                rc.X = ptLocalSelectedEnd.X;
                                rc.Width = ptLocalSelectedStart.X - ptLocalSelectedEnd.X;
                            }
                            else
                            {
                                rc.X = ptLocalSelectedStart.X;
                                rc.Width = ptLocalSelectedEnd.X - ptLocalSelectedStart.X;
                            }
                            if (ptLocalSelectedStart.Y >= ptLocalSelectedEnd.Y)
                            {
                                rc.Y = ptLocalSelectedEnd.Y;
                                rc.Height = ptLocalSelectedStart.Y - ptLocalSelectedEnd.Y;
                            }
                            else
                            {
                                rc.Y = ptLocalSelectedStart.Y;
                                rc.Height = ptLocalSelectedEnd.Y - ptLocalSelectedStart.Y;
                            }
                            // Equal corners mean a plain click. Each axis is then zoomed by a
                            // factor of 2 around the clicked point, but only while the
                            // grid-times-scale product stays within 33554431 and the doubled scale
                            // times 2000 stays within int.MaxValue. If either limit would be
                            // passed, that axis is left as it is.
                            if (ptLocalSelectedStart == ptLocalSelectedEnd)
                            {
                                // X축의 조사
                                if ((nPixelGridX * localScaleX <= 33554431) && (localScaleX * 2 * 2000 <= 2147483647))
                                {
                                    //기존값 저장
                                    long pre_originOffsetX = originOffsetX;
                                    double pre_localScaleX = localScaleX;
                                    //기존값 수정
                                    originOffsetX -= rc.Left - (origin.X + originOffsetX);
                                    // The two subtractions give offset' = 2·offset + origin −
                                    // 2·click + width/2. After the scale doubles, this puts the
                                    // clicked point at the panel's horizontal centre. For example,
                                    // with origin 0, offset 0, width 400 and a click at 300, the
                                    // new offset is −400, and the point drawn at 300 now lands at
                                    // 300·2 − 400 = 200.
                                    originOffsetX -= rc.Left - size.Width / 2;
                                    // The new scale must be set before MatlabLocalAlgorithmX runs,
                                    // because that method works on the new state. When it returns
                                    // false, both the scale and the offset are put back to their
                                    // saved values.
                                    localScaleX *= 2;
                                    //드로잉
                                    if (MatlabLocalAlgorithmX())
                                    {
                                        bAlgorithmX = true;
                                        // If the zoom started from scale 1 with a pan offset, the
                                        // base X scale properties are rebuilt. This is done with
                                        // the offset and scale briefly reset to 0 and 1, and the
                                        // zoomed values are restored afterwards.
                                        if (pre_localScaleX == 1 && pre_originOffsetX != 0)
                                        {
                                            //기존값 저장
                                            long pre_pre_originOffsetX = originOffsetX;
                                            double pre_pre_localScaleX = localScaleX;
                                            Size pre_size = size;
                                            //기존값 수정
                                            originOffsetX = 0;
                                            localScaleX = 1;
                                            InitialScaleProperty_X();
                                            // pre_size equals size here, so SizeChangedProcess is
                                            // called with the same old and new size.
                                            SizeChangedProcess(pre_size, size);
                                            //기존값 복귀
                                            originOffsetX = pre_pre_originOffsetX;
                                            localScaleX = pre_pre_localScaleX;
                                        }
                                    }
                                    else
                                    {
                                        //기존값 복귀
                                        localScaleX = pre_localScaleX;
                                        // A failed X algorithm leaves the X view exactly as it was
                                        // before the click.
                                        originOffsetX = pre_originOffsetX;
                                    }
                                }
                                // Y축의 조사
                                if ((nPixelGridY * localScaleY <= 33554431) && (localScaleY * 2 * 2000 <= 2147483647))
                                {
                                    //기존값 저장
                                    long pre_originOffsetY = originOffsetY;
                                    double pre_localScaleY = localScaleY;
                                    //기존값 수정
                                    originOffsetY -= rc.Top - (origin.Y + originOffsetY);
                                    // This is the vertical version of the click-centring formula.
                                    // It puts the clicked point at size.Height / 2 once
                                    // localScaleY doubles.
                                    originOffsetY -= rc.Top - size.Height / 2;
                                    localScaleY *= 2;
                                    //드로잉
                                    if (MatlabLocalAlgorithmY())
                                    {
                                        // bAlgorithmX is also set on a Y-only success, because it
                                        // is the flag that starts the repaint, cursor update and
                                        // undo save further down. bAlgorithmY additionally asks
                                        // for the Y scale label width to be recomputed.
                                        bAlgorithmX = true;
                                        bAlgorithmY = true;
                                    }
                                    else
                                    {
                                        //기존값 복귀
                                        localScaleY = pre_localScaleY;
                                        originOffsetY = pre_originOffsetY;
                                    }
                                }
                            }
                            else
                            {
                                // A selection at least as wide as the panel cannot zoom in X, so
                                // it only pans the view horizontally by the rectangle's left edge.
                                if (rc.Width >= size.Width)
                                {
                                    // A rectangle starting at x = 0 would shift nothing, so it is
                                    // ignored.
                                    if (rc.Left != 0)
                                    {
                                        // The distance between the offset and the left edge is
                                        // turned into an absolute value in decimal and compared
                                        // with long.MaxValue. The offset is shifted only after
                                        // that check passes.
                                        decimal temp = (decimal)(originOffsetX - rc.Left);
                                        if (temp <= 0)
                                        {
                                            temp *= -1;
                                        }
                                        if (temp <= long.MaxValue)
                                        {
                                            // 기존값 저장
                                            long pre_originOffsetX = originOffsetX;
                                            // 기존값 수정
                                            originOffsetX -= rc.Left;
                                            // At a zoomed scale, the X algorithm must accept the
                                            // pan or the offset is put back. At scale 1, the base
                                            // scale properties are rebuilt for the panned view
                                            // instead, and that path always counts as a change.
                                            if (localScaleX != 1)
                                            {
                                                //드로잉
                                                if (MatlabLocalAlgorithmX())
                                                {
                                                    bAlgorithmX = true;
                                                }
                                                else
                                                {
                                                    //기존값 복귀
                                                    originOffsetX = pre_originOffsetX;
                                                }
                                            }
                                            else
                                            {
                                                // In this scale-1 branch nothing is restored, so the
                                                // offset keeps the pan.
                                                bAlgorithmX = true;
                                                //기존값 저장
                                                Size pre_size = size;
                                                InitialScaleProperty_X();
                                                SizeChangedProcess(pre_size, size);
                                            }
                                        }
                                    }
                                }
                                else if (rc.Width > 0)
                                {
                                    // The zoom factor is the panel width divided by the selection
                                    // width. For example, a 100-pixel selection in a 400-pixel
                                    // panel gives a factor of 4. The same overflow limits as the
                                    // click zoom are then checked against the scaled grid.
                                    double perRectXSize = (double)size.Width / (double)rc.Width;
                                    if ((nPixelGridX * localScaleX * perRectXSize <= 33554431) && (localScaleX * perRectXSize * 2000 <= 2147483647))
                                    {
                                        //기존값 저장
                                        double pre_localScaleX = localScaleX;
                                        long pre_originOffsetX = originOffsetX;
                                        // 기존값 수정
                                        long tempXLocation = (long)Math.Round((rc.Left - (origin.X + originOffsetX)) * perRectXSize);
                                        // The formula gives offset' = −round((left − origin −
                                        // offset)·factor) − origin, which moves the selection's
                                        // left edge to x = 0 after scaling. For example, with
                                        // origin 40, offset 0, left 140 and factor 4: the rounded
                                        // value is 400, so the offset becomes −440, and that edge
                                        // is then drawn at 40 − 440 + 400 = 0.
                                        originOffsetX -= tempXLocation + (origin.X + originOffsetX);
                                        // The scale is multiplied, not replaced, so zooms add up.
                                        // Two zooms by factor 4 leave localScaleX at 16.
                                        localScaleX *= perRectXSize;
                                        // 드로잉
                                        if (MatlabLocalAlgorithmX())
                                        {
                                            bAlgorithmX = true;
                                            // 기존값 저장
                                            if (pre_localScaleX == 1 && pre_originOffsetX != 0)
                                            {
                                                //기존값 저장
                                                pre_localScaleX = localScaleX;
                                                // The pre_ variables are reused here to hold the
                                                // zoomed state while the base X scale properties are
                                                // rebuilt at offset 0 and scale 1.
                                                pre_originOffsetX = originOffsetX;
                                                Size pre_size = size;
                                                // 기존값 수정
                                                originOffsetX = 0;
                                                localScaleX = 1;
                                                InitialScaleProperty_X();
                                                SizeChangedProcess(pre_size, size);
                                                // 기존값 복귀
                                                originOffsetX = pre_originOffsetX;
                                                localScaleX = pre_localScaleX;
                                            }
                                        }
                                        else
                                        {
                                            // 기존값 복귀
                                            localScaleX = pre_localScaleX;
                                            // If the X algorithm rejects the rectangle zoom, both
                                            // X values go back to what they were before the
                                            // release.
                                            originOffsetX = pre_originOffsetX;
                                        }
                                    }
                                }
                                // A selection at least as tall as the panel only pans the view
                                // vertically by its top edge. The same absolute-value check
                                // against long.MaxValue is done first.
                                if (rc.Height >= size.Height)
                                {
                                    if (rc.Top != 0)
                                    {
                                        decimal temp = (decimal)(originOffsetY - rc.Top);
                                        if (temp <= 0)
                                        {
                                            temp *= -1;
                                        }
                                        if (temp <= long.MaxValue)
                                        {
                                            // 기존값 저장
                                            long pre_originOffsetY = originOffsetY;
                                            // 기존값 수정
                                            originOffsetY -= rc.Top;
                                            // At scale 1 a vertical pan is accepted without
                                            // running the Y algorithm, and no base Y scale
                                            // properties are rebuilt.
                                            if (localScaleY != 1)
                                            {
                                                //드로잉
                                                if (MatlabLocalAlgorithmY())
                                                {
                                                    bAlgorithmX = true;
                                                    bAlgorithmY = true;
                                                }
                                                else
                                                {
                                                    //기존값 복귀
                                                    originOffsetY = pre_originOffsetY;
                                                }
                                            }
                                            else
                                            {
                                                // Both flags are set, so the caller recomputes the Y
                                                // label width and saves the undo entry.
                                                bAlgorithmX = true;
                                                bAlgorithmY = true;
                                            }
                                        }
                                    }
                                }
                                else if (rc.Height > 0)
                                {
                                    // 기존값 저장
                                    double perRectYSize = (double)size.Height / (double)rc.Height;
                                    // The vertical zoom factor is the panel height divided by the
                                    // selection height. The same limits as the horizontal case are
                                    // checked against nPixelGridY.
                                    if ((nPixelGridY * localScaleY * perRectYSize <= 33554431) && (localScaleY * perRectYSize * 2000 <= 2147483647))
                                    {
                                        //기존값 저장
                                        double pre_localScaleY = localScaleY;
                                        long pre_originOffsetY = originOffsetY;
                                        // 기존값 수정
                                        long tempYLocation = (long)Math.Round((rc.Top - (origin.Y + this.originOffsetY)) * perRectYSize);
                                        // This mirrors the horizontal formula and moves the
                                        // selection's top edge to y = 0 once localScaleY is
                                        // multiplied by the factor.
                                        originOffsetY -= tempYLocation + (origin.Y + originOffsetY);
                                        localScaleY *= perRectYSize;
                                        // 드로잉
                                        if (MatlabLocalAlgorithmY())
                                        {
                                            bAlgorithmX = true;
                                            bAlgorithmY = true;
                                        }
                                        else
                                        {
                                            // 기존값 복귀
                                            localScaleY = pre_localScaleY;
                                            originOffsetY = pre_originOffsetY;
                                        }
                                    }
                                }
                            }
                            // The selection corners are cleared whether the zoom was accepted or
                            // not, so OnPaint draws no rubber band afterwards.
                            ptLocalSelectedStart = Point.Empty;
                            ptLocalSelectedEnd = Point.Empty;
                            // Only an accepted change repaints the whole parent and records undo.
                            // A rejected or empty selection just repaints Bounds, which erases the
                            // rubber band.
                            if (bAlgorithmX)
                            {
                                // A change in the Y range can change how wide the widest Y scale
                                // string is, so maxLenScaleY is recomputed. The base grid is used
                                // at scale 1 and the local grid otherwise, the same choice
                                // PlotScaleY makes.
                                if (bAlgorithmY)
                                {
                                    // 기존값 저장
                                    int pre_maxLenScaleY = maxLenScaleY;
                                    if (localScaleY == 1)
                                    {
                                        double localZeroValidY;
                                        int localZeroPositionY = SearchStartPointY(size.Height, nPixelGridY, unitGridY, out localZeroValidY);
                                        maxLenScaleY = CalculateMaxLenScaleY(size.Height, nPixelGridY, unitGridY, localZeroPositionY, localZeroValidY, out strMaxLenScaleY);
                                    }
                                    else
                                    {
                                        double localZeroValidY;
                                        int localZeroPositionY = SearchStartPointY(size.Height, nLocalPixelGridY, localUnitGridY, out localZeroValidY);
                                        maxLenScaleY = CalculateMaxLenScaleY(size.Height, nLocalPixelGridY, localUnitGridY, localZeroPositionY, localZeroValidY, out strMaxLenScaleY); ;
                                    }
                                    // The Y axis label is moved by the change in scale-label
                                    // width. For example, if the width grows from 30 to 45, a
                                    // label at x = 10 moves to x = −5.
                                    labelY.Location = new Point(labelY.Location.X + pre_maxLenScaleY - maxLenScaleY, labelY.Location.Y);
                                }
                                // Cursor positions depend on the offset and scale, so each cursor
                                // is moved after the view changes.
                                foreach (DataCursor dataCursor in listDataCursor)
                                {
                                    dataCursor.UpdateLocation();
                                }
                                parent.Invalidate();
                                // The undo entry is saved only after the new view is in place, and
                                // it holds the state from before the zoom.
                                parent.undoRedoManager.Save(undoRedoObject);
                            }
                            else
                            {
                                parent.Invalidate(Bounds);
                            }
                        }
                        break;
                    case ToolType.ZoomOut:
                        break;
                }
                // Every release that reaches here ends any drag motion. The early returns for
                // items leave mouseMotion untouched.
                mouseMotion = MouseMotion.None;
            }
            /// <summary>
            /// Ends a capture. If the chart itself held capture, any drag motion in progress is
            /// cancelled. If an item held it, that item is told and then released.
            /// </summary>
            public void OnMouseCaptureChanged(EventArgs e)
            {
                if (bCapture)
                {
                    bCapture = false;
                    if (bCaptureChart)
                    {
                        bCaptureChart = false;
                        CancelMouseMotion();
                    }
                    else
                    {
                        captureControl.OnMouseCaptureChanged(e);
                        captureControl = null;
                    }
                }
            }
            /// <summary>
            /// An item holding capture takes the double-click. Otherwise, in either zoom tool, a
            /// double-click cancels any selection in progress and resets the view to no pan and
            /// scale 1.
            /// </summary>
            public void OnDoubleClick(EventArgs e)
            {
                if (captureControl != null)
                {
                    captureControl.OnDoubleClick(e);
                    return;
                }
                switch (parent.tool)
                {
                    case ToolType.ZoomIn:
                    case ToolType.ZoomOut:
                        if (mouseMotion == MouseMotion.ZoomIn)
                        {
                            mouseMotion = MouseMotion.None;
                            ptLocalSelectedStart = Point.Empty;
                            ptLocalSelectedEnd = Point.Empty;
                        }
                        // Nothing is done and no undo entry is saved when the view is already at
                        // scale 1 with no offset on both axes.
                        if (originOffsetX != 0 || localScaleX != 1 || originOffsetY != 0 || localScaleY != 1)
                        {
                            UndoRedoManager.UndoRedoObject undoRedoObject = GetUndoRedoObject(UndoRedoManager.UndoRedoReason.LocalZoom);
                            // X축 조정
                            if (localScaleX == 1 && originOffsetX != 0)
                            {
                                // 기존값 저장
                                Size pre_size = size;
                                originOffsetX = 0;
                                InitialScaleProperty_X();
                                SizeChangedProcess(pre_size, size);
                            }
                            originOffsetX = 0;
                            originOffsetY = 0;
                            localScaleX = 1;
                            localScaleY = 1;
                            foreach (DataCursor dataCursor in listDataCursor)
                            {
                                dataCursor.UpdateLocation();
                            }
                            parent.Invalidate();
                            // One undo entry covers the whole reset, and it holds the view from
                            // before the double-click.
                            parent.undoRedoManager.Save(undoRedoObject);
                        }
                        break;
                }
            }
            /// <summary>
            /// Key input goes only to data cursors. With no cursors it is ignored. Delete removes
            /// the current cursor, and any other key goes to the last cursor in the list, which is
            /// the topmost one painted.
            /// </summary>
            public virtual void OnKeyDown(KeyEventArgs e)
            {
                if (listDataCursor.Count <= 0)
                {
                    return;
                }
                if (e.KeyCode == Keys.Delete)
                {
                    DeleteCurrentDataCursor();
                    return;
                }
                listDataCursor[listDataCursor.Count - 1].OnKeyDown(e);
            }
            #endregion
            #region Draw
            /// <summary>
            /// Paints the full panel and then the overlays that belong only to interaction: the
            /// zoom rubber band and the selection square. A hidden panel paints nothing at all.
            /// </summary>
            public void OnPaint(Graphics grfx)
            {
                if (!visible)
                {
                    return;
                }
                Draw(grfx);
                if (mouseMotion == MouseMotion.ZoomIn)
                {
                    Rectangle rc = Rectangle.Empty;
                    if (ptLocalSelectedStart.X >= ptLocalSelectedEnd.X)
                    {
                        rc.X = ptLocalSelectedEnd.X;
                        rc.Width = ptLocalSelectedStart.X - ptLocalSelectedEnd.X;
                    }
                    else
                    {
                        rc.X = ptLocalSelectedStart.X;
                        rc.Width = ptLocalSelectedEnd.X - ptLocalSelectedStart.X;
                    }
                    if (ptLocalSelectedStart.Y >= ptLocalSelectedEnd.Y)
                    {
                        rc.Y = ptLocalSelectedEnd.Y;
                        rc.Height = ptLocalSelectedStart.Y - ptLocalSelectedEnd.Y;
                    }
                    else
                    {
                        rc.Y = ptLocalSelectedStart.Y;
                        rc.Height = ptLocalSelectedEnd.Y - ptLocalSelectedStart.Y;
                    }
                    // A zero-width or zero-height band, as from a click without a drag, is not
                    // drawn. The band is drawn in chart-local coordinates, clipped to the panel.
                    if (rc.Width != 0 && rc.Height != 0)
                    {
                        GraphicsState state = grfx.Save();
                        grfx.SetClip(Bounds);
                        grfx.TranslateTransform(location.X, location.Y);
                        grfx.DrawRectangle(Pens.Gray, rc);
                        grfx.Restore(state);
                    }
                }
                if (selectedObject != null)
                {
                    // The selection square is drawn through a raw GDI device context. No GDI+
                    // drawing may happen on grfx between GetHdc and ReleaseHdc.
                    IntPtr hdc = grfx.GetHdc();
                    PlotSelectedObjectSquare(hdc);
                    grfx.ReleaseHdc(hdc);
                }
            }
            /// <summary>
            /// Draws the background, the chart area, the axis scales, and then each overlay item at
            /// its own Location. The order decides the layering: labels at the bottom, then
            /// cursors, then the legend on top.
            /// </summary>
            public void Draw(Graphics grfx)
            {
                using (Brush brush = new SolidBrush(backColor))
                {
                    grfx.FillRectangle(brush, Bounds);
                }
                // DrawChart runs clipped to Bounds and in local coordinates, with (0,0) at the
                // panel's top-left. Restoring the state removes both the clip and the translation.
                GraphicsState state = grfx.Save();
                grfx.SetClip(Bounds);
                grfx.TranslateTransform(location.X, location.Y);
                // 데이터를 출력합니다.
                DrawChart(grfx);
                // 주눈금, 축 이름을 출력합니다.
                grfx.Restore(state);
                // The scales are drawn outside the chart area, below it and to its left, so they
                // use the same translation but no clip.
                grfx.TranslateTransform(location.X, location.Y);
                // At scale 1 the base grid spacing, unit and exponent are used. When zoomed, the
                // local versions are used.
                if (localScaleX == 1)
                {
                    PlotScaleX(grfx, nPixelGridX, unitGridX, exponentX);
                }
                else
                {
                    PlotScaleX(grfx, nLocalPixelGridX, localUnitGridX, localExponentX);
                }
                if (localScaleY == 1)
                {
                    PlotScaleY(grfx, nPixelGridY, unitGridY, exponentY);
                }
                else
                {
                    PlotScaleY(grfx, nLocalPixelGridY, localUnitGridY, localExponentY);
                }
                // The translation is undone so each item below can be translated by its own
                // Location and then untranslated.
                grfx.TranslateTransform(-location.X, -location.Y);
                foreach (BasedLabel basedLabel in listLabel)
                {
                    grfx.TranslateTransform(basedLabel.Location.X, basedLabel.Location.Y);
                    basedLabel.OnPaint(grfx);
                    grfx.TranslateTransform(-basedLabel.Location.X, -basedLabel.Location.Y);
                }
                foreach (DataCursor dataCursor in listDataCursor)
                {
                    grfx.TranslateTransform(dataCursor.Location.X, dataCursor.Location.Y);
                    dataCursor.OnPaint(grfx);
                    grfx.TranslateTransform(-dataCursor.Location.X, -dataCursor.Location.Y);
                }
                grfx.TranslateTransform(legend.Location.X, legend.Location.Y);
                legend.OnPaint(grfx);
                grfx.TranslateTransform(-legend.Location.X, -legend.Location.Y);
            }
            /// <summary>
            /// Draws the left and bottom axis lines, the X and Y grid or tick marks, an optional
            /// top and right frame, and finally the series on top of them. All drawing is in
            /// chart-local coordinates.
            /// </summary>
            private void DrawChart(Graphics grfx)
            {
                using (Pen penScale = new Pen(scaleColor))
                {
                    grfx.DrawLine(penScale, 0, 0, 0, size.Height - 1);
                    grfx.DrawLine(penScale, 0, size.Height - 1, size.Width - 1, size.Height - 1);

                    // The dash style is also a signal to PlotVerticalDottedLine. Dash asks for
                    // full-height grid lines, and Solid asks for short ticks on the bottom axis.
                    if (bDrawGridLineX)
                    {
                        penScale.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    }
                    else
                    {
                        penScale.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    if (localScaleX == 1)
                    {
                        double localZeroValidX;
                        int localZeroPositionX = SearchStartPointX(size.Width, nPixelGridX, unitGridX, out localZeroValidX);
                        PlotVerticalDottedLine(grfx, penScale, localZeroPositionX, nPixelGridX);
                    }
                    else
                    {
                        double localZeroValidX;
                        int localZeroPositionX = SearchStartPointX(size.Width, nLocalPixelGridX, localUnitGridX, out localZeroValidX);
                        PlotVerticalDottedLine(grfx, penScale, localZeroPositionX, nLocalPixelGridX);
                    }

                    if (bDrawGridLineY)
                    {
                        penScale.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    }
                    else
                    {
                        penScale.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    if (localScaleY == 1)
                    {
                        double localZeroValidY;
                        int localZeroPositionY = SearchStartPointY(size.Height, nPixelGridY, unitGridY, out localZeroValidY);
                        PlotHorizontalDottedLine(grfx, penScale, localZeroPositionY, nPixelGridY);
                    }
                    else
                    {
                        double localZeroValidY;
                        int localZeroPositionY = SearchStartPointY(size.Height, nLocalPixelGridY, localUnitGridY, out localZeroValidY);
                        PlotHorizontalDottedLine(grfx, penScale, localZeroPositionY, nLocalPixelGridY);
                    }

                    // The box frame is always solid, whatever the grid setting was.
                    if (bDrawBoxLine)
                    {
                        penScale.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        grfx.DrawLine(penScale, size.Width - 1, 0, size.Width - 1, size.Height - 1);
                        grfx.DrawLine(penScale, 0, 0, size.Width - 1, 0);
                    }
                }
                PlotSeries(grfx);
            }
            /// <summary>
            /// Draws vertical marks at startPoint, stepping right by nPixelGrid until the panel
            /// width, then left from startPoint − nPixelGrid down to x = 0. nPixelGrid must be
            /// greater than zero, or neither loop ends.
            /// </summary>
            private void PlotVerticalDottedLine(Graphics grfx, Pen pen, int startPoint, int nPixelGrid)
            {
                int x = startPoint;
                if (pen.DashStyle == DashStyle.Dash)
                {
                    while (x < size.Width)
                    {
                        grfx.DrawLine(pen, x, 0, x, size.Height - 1);
                        x += nPixelGrid;
                    }
                    x = startPoint - nPixelGrid;
                    while (x >= 0)
                    {
                        grfx.DrawLine(pen, x, 0, x, size.Height - 1);
                        x -= nPixelGrid;
                    }
                }
                else
                {
                    int lineTop;
                    int lineBottom;
                    // This empty-bodied for loop sets the tick to run from the bottom pixel up 4
                    // pixels. If the panel is too short, the top end is clamped to 0: a height of
                    // 3 gives H−5 = −2, which becomes 0.
                    for (lineTop = size.Height - 1, lineBottom = size.Height - 5; lineBottom < 0; lineBottom = 0) ;
                    while (x < size.Width)
                    {
                        grfx.DrawLine(pen, x, lineTop, x, lineBottom);
                        x += nPixelGrid;
                    }
                    x = startPoint - nPixelGrid;
                    while (x >= 0)
                    {
                        grfx.DrawLine(pen, x, lineTop, x, lineBottom);
                        x -= nPixelGrid;
                    }
                }
            }
            /// <summary>
            /// This is the horizontal version: marks start at startPoint and go upward to y = 0,
            /// then downward from startPoint + nPixelGrid until the panel height. nPixelGrid must
            /// be greater than zero here too.
            /// </summary>
            private void PlotHorizontalDottedLine(Graphics grfx, Pen pen, int startPoint, int nPixelGrid)
            {
                int y = startPoint;
                if (pen.DashStyle == DashStyle.Dash)
                {
                    while (y >= 0)
                    {
                        grfx.DrawLine(pen, 0, y, size.Width - 1, y);
                        y -= nPixelGrid;
                    }
                    y = startPoint + nPixelGrid;
                    while (y < size.Height)
                    {
                        grfx.DrawLine(pen, 0, y, size.Width - 1, y);
                        y += nPixelGrid;
                    }
                }
                else
                {
                    int lineRight;
                    // This empty-bodied for loop gives ticks 4 pixels long, or width − 1 when the
                    // panel is narrower than 5. For example, a width of 3 gives lineRight = 2.
                    for (lineRight = 4; size.Width < lineRight + 1; lineRight = size.Width - 1) ;
                    while (y >= 0)
                    {
                        grfx.DrawLine(pen, 0, y, lineRight, y);
                        y -= nPixelGrid;
                    }
                    y = startPoint + nPixelGrid;
                    while (y < size.Height)
                    {
                        grfx.DrawLine(pen, 0, y, lineRight, y);
                        y += nPixelGrid;
                    }
                }
            }
            /// <summary>
            /// Draws each series path under the same transform the zoom code assumes: translate by
            /// origin, then by the long pan offset, then scale by localScaleX/Y.
            /// </summary>
            private void PlotSeries(Graphics grfx)
            {
                // 축선에 데이터를 출력할 GraphicsState를 저장합니다.
                GraphicsState state = grfx.Save();
                // 축선의 원점을 이동합니다.
                grfx.TranslateTransform(origin.X, origin.Y);
                // X축을 이동합니다.
                long translated = 0;
                long diff;
                // The offset is a long but is applied in int-sized steps. For example, an offset
                // of −3,000,000,000 becomes a step of −2147483647 followed by a step of
                // −852516353.
                long abs_originOffsetX = originOffsetX;
                int sign = 1;
                if (abs_originOffsetX < 0)
                {
                    abs_originOffsetX *= -1;
                    sign = -1;
                }
                while (translated < abs_originOffsetX)
                {
                    diff = abs_originOffsetX - translated;
                    if (diff > 2147483647)
                    {
                        diff = 2147483647;
                    }
                    grfx.TranslateTransform((int)(diff * sign), 0);
                    translated += diff;
                }
                // Y축을 이동합니다.
                translated = 0;
                long abs_originOffsetY = originOffsetY;
                sign = 1;
                if (abs_originOffsetY < 0)
                {
                    abs_originOffsetY *= -1;
                    sign = -1;
                }
                while (translated < abs_originOffsetY)
                {
                    diff = abs_originOffsetY - translated;
                    if (diff > 2147483647)
                    {
                        diff = 2147483647;
                    }
                    grfx.TranslateTransform(0, (int)(diff * sign));
                    translated += diff;
                }
                // The scale transform would also stretch pen widths and dashes. The pen below is
                // given the inverse scale to undo this.
                grfx.ScaleTransform((float)localScaleX, (float)localScaleY);
                using (Pen pen = new Pen(Color.Black))
                {
                    // Because of the inverse scale, a LineWidth of 2 stays about 2 pixels wide at
                    // any zoom level.
                    pen.ScaleTransform((float)(1 / localScaleX), (float)(1 / localScaleY));
                    foreach (KeyValuePair<Series, GraphicsPath> pair in dictSeries)
                    {
                        pen.Color = pair.Key.LineColor;
                        pen.Width = (float)pair.Key.LineWidth;
                        pen.DashStyle = pair.Key.LineStyle;
                        // For non-solid styles, each dash length is divided by the pen width and
                        // the result is set as a custom dash pattern.
                        if (pen.DashStyle != DashStyle.Solid)
                        {
                            float[] dashValues = pen.DashPattern;
                            for (int i = 0; i < dashValues.Length; i++)
                            {
                                dashValues[i] /= pen.Width;
                            }
                            pen.DashStyle = DashStyle.Custom;
                            pen.DashPattern = dashValues;
                        }
                        grfx.DrawPath(pen, pair.Value);
                    }
                }
                grfx.Restore(state);
            }
            /// <summary>
            /// Writes the X scale numbers centred under each grid line. It starts at the position
            /// and value from SearchStartPointX, walks right adding unitGrid, and walks left
            /// subtracting it. If exponent is not zero, it also writes a "10^exponent" multiplier
            /// at the right edge.
            /// </summary>
            private void PlotScaleX(Graphics grfx, int nPixelGrid, double unitGrid, int exponent)
            {
                Point position = Point.Empty;
                using (Font basicFont = scaleFontProperty.GetFont())
                {
                    using (Brush brush = new SolidBrush(scaleColor))
                    {
                        using (StringFormat stringFormat = new StringFormat())
                        {
                            stringFormat.LineAlignment = StringAlignment.Near;
                            stringFormat.Alignment = StringAlignment.Center;    // 눈금 숫자를 각 눈금의 중앙에 위치시킵니다.

                            // 눈금 문자열 세로위치
                            int offsetYScale = ChartToScaleXSpace;
                            {
                                // The gap below the chart is at least 1 + half the font height,
                                // rounded up. For example, a font height of 13 gives a gap of at
                                // least 8.
                                double temp = Math.Ceiling(1d + basicFont.GetHeight() / 2d);
                                if (offsetYScale < temp)
                                {
                                    offsetYScale = (int)temp;
                                }
                            }
                            int screenDrawY = size.Height + offsetYScale;
                            double localZeroValidX;
                            int localZeroPositionX = SearchStartPointX(size.Width, nPixelGrid, unitGrid, out localZeroValidX);
                            int screenDrawX = localZeroPositionX;
                            double localScaleValue = localZeroValidX;
                            double unitGrid_ = unitGrid;
                            // On a reversed axis the step is negated, so the values decrease
                            // toward the right while positions still increase.
                            if (bReverseX)
                            {
                                unitGrid_ *= -1;
                            }
                            // Example: with start x = 30, value 1.0, unitGrid 0.5, a 50-pixel grid
                            // and a width of 200, the labels are 1.0, 1.5, 2.0 and 2.5 at 30, 80,
                            // 130 and 180. The left walk starts at −20 and draws nothing.
                            while (screenDrawX < size.Width)
                            {
                                grfx.DrawString(parent.FormatScaleString(localScaleValue), basicFont, brush, screenDrawX, screenDrawY, stringFormat);
                                localScaleValue += unitGrid_;
                                screenDrawX += nPixelGrid;
                            }
                            screenDrawX = localZeroPositionX - nPixelGrid;
                            localScaleValue = localZeroValidX - unitGrid_;
                            while (screenDrawX >= 0)
                            {
                                grfx.DrawString(parent.FormatScaleString(localScaleValue), basicFont, brush, screenDrawX, screenDrawY, stringFormat);
                                localScaleValue -= unitGrid_;
                                screenDrawX -= nPixelGrid;
                            }
                            if (exponent != 0)
                            {
                                // GetSuperScript fills position through ref. Its X is the gap
                                // after "10", and its Y is the vertical shift used for the
                                // exponent.
                                using (Font superScriptFont = SuperSubScript.GetSuperScript(basicFont, ref position))
                                {
                                    int width = (int)Math.Floor(grfx.MeasureString("10", basicFont).Width);
                                    int screenWidth = width;
                                    screenWidth += position.X;
                                    screenWidth += (int)Math.Ceiling(grfx.MeasureString(exponent.ToString(), superScriptFont).Width);
                                    // The whole multiplier is right-aligned to the chart's right
                                    // edge, on a line below the scale numbers.
                                    screenDrawX = size.Width - screenWidth;
                                    screenDrawY = size.Height + offsetYScale + basicFont.Height + ScaleXToLabelXSpace - position.Y;
                                    grfx.DrawString("10", basicFont, brush, screenDrawX, screenDrawY);
                                    screenDrawX += width + position.X;
                                    screenDrawY += position.Y;
                                    grfx.DrawString(exponent.ToString(), superScriptFont, brush, screenDrawX, screenDrawY);
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the Y scale numbers right-aligned 7 pixels left of the axis and vertically
            /// centred on each grid line. It walks upward adding unitGrid and downward subtracting
            /// it. Any exponent multiplier is placed above the chart's top-left corner.
            /// </summary>
            private void PlotScaleY(Graphics grfx, int nPixelGrid, double unitGrid, int exponent)
            {
                Point position = Point.Empty;
                using (Font basicFont = scaleFontProperty.GetFont())
                {
                    using (Brush brush = new SolidBrush(scaleColor))
                    {
                        using (StringFormat stringFormat = new StringFormat())
                        {
                            stringFormat.LineAlignment = StringAlignment.Center;
                            stringFormat.Alignment = StringAlignment.Far;

                            // 눈금 문자열 가로위치
                            int offsetXScale = -7;
                            double localZeroValidY;
                            int localZeroPositionY = SearchStartPointY(size.Height, nPixelGrid, unitGrid, out localZeroValidY);
                            int screenDrawY = localZeroPositionY;
                            double localScaleValue = localZeroValidY;
                            double unitGrid_ = unitGrid;
                            if (bReverseY)
                            {
                                unitGrid_ *= -1;
                            }
                            // Screen Y grows downward, so values increase while screenDrawY
                            // decreases. bReverseY negates the step.
                            while (screenDrawY >= 0)
                            {
                                grfx.DrawString(parent.FormatScaleString(localScaleValue), basicFont, brush, offsetXScale, screenDrawY, stringFormat);
                                localScaleValue += unitGrid_;
                                screenDrawY -= nPixelGrid;
                            }
                            screenDrawY = localZeroPositionY + nPixelGrid;
                            localScaleValue = localZeroValidY - unitGrid_;
                            while (screenDrawY < size.Height)
                            {
                                grfx.DrawString(parent.FormatScaleString(localScaleValue), basicFont, brush, offsetXScale, screenDrawY, stringFormat);
                                localScaleValue -= unitGrid_;
                                screenDrawY += nPixelGrid;
                            }
                            if (exponent != 0)
                            {
                                using (Font superScriptFont = SuperSubScript.GetSuperScript(basicFont, ref position))
                                {
                                    int width = (int)Math.Floor(grfx.MeasureString("10", basicFont).Width);
                                    offsetXScale = 0;
                                    // The multiplier sits above the chart, one font height plus
                                    // TitleToChartSpace above y = 0.
                                    screenDrawY = -(TitleToChartSpace + basicFont.Height);
                                    grfx.DrawString("10", basicFont, brush, offsetXScale, screenDrawY);
                                    offsetXScale += width + position.X;
                                    screenDrawY += position.Y;
                                    grfx.DrawString(exponent.ToString(), superScriptFont, brush, offsetXScale, screenDrawY);
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region EventHandler
            /// <summary>
            /// Raises LocationChanged if anyone is subscribed.
            /// </summary>
            protected virtual void OnLocationChanged(LocationChangedEventArgs e)
            {
                if (LocationChanged != null)
                {
                    LocationChanged(this, e);
                }
            }
            /// <summary>
            /// realSize is stored before the event is raised, so handlers already see the new size.
            /// </summary>
            protected virtual void OnSizeChanged(SizeChangedEventArgs e)
            {
                realSize = e.NewSize;
                if (SizeChanged != null)
                {
                    SizeChanged(this, e);
                }
            }
            #endregion
            #region Legend 이벤트처리
            /// <summary>
            /// Copies the legend's placement mode to the chart only when its LocationType property
            /// changes.
            /// </summary>
            private void legend_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "LocationType")
                {
                    chart.LegendLocationMode = legend.LocationType;
                }
            }
            #endregion
            /// <summary>
            /// Removes the Resize handler from the parent. A new delegate for the same method and
            /// target matches the one added.
            /// </summary>
            public void Dispose()
            {
                parent.Resize -= new EventHandler(parent_Resize);
            }
            #region VirtualControl
            /// <summary>
            /// The base for items drawn inside a DrawPanel. It keeps their position in panel
            /// coordinates, their capture and selection flags, and no-op input and paint hooks for
            /// DrawPanel to call.
            /// </summary>
            [Serializable()]
            private abstract class VirtualControl : PropertyChangeTrackingObject
            {
                private PlotPanel parent;
                private DrawPanel owner;
                private Point location = Point.Empty;
                private Size size = Size.Empty;
                private bool bCapture;
                private bool bSelected;

                public PlotPanel Parent
                {
                    get
                    {
                        return parent;
                    }
                    set
                    {
                        parent = value;
                    }
                }
                public DrawPanel Owner
                {
                    get
                    {
                        return owner;
                    }
                }
                public Point Location
                {
                    get
                    {
                        return location;
                    }
                    protected set
                    {
                        location = value;
                    }
                }
                /// <summary>
                /// Uses integer halves. For example, a 5×5 item at (10,10) has its centre at
                /// (12,12).
                /// </summary>
                public Point CenterLocation
                {
                    get
                    {
                        return new Point(location.X + (size.Width / 2), location.Y + (size.Height / 2));
                    }
                }
                public Size Size
                {
                    get
                    {
                        return size;
                    }
                    protected set
                    {
                        size = value;
                    }
                }
                public Rectangle Bounds
                {
                    get
                    {
                        return new Rectangle(location, size);
                    }
                }
                /// <summary>
                /// When selected, the rectangle grows 4 pixels on every side, so invalidating it
                /// also repaints the area just outside Bounds.
                /// </summary>
                public Rectangle SelectedBounds
                {
                    get
                    {
                        Rectangle rc = Bounds;
                        if (Selected)
                        {
                            rc.Inflate(4, 4);
                        }
                        return rc;
                    }
                }
                /// <summary>
                /// Only an actual change is applied. Clearing capture calls OnMouseCaptureChanged,
                /// while setting it raises nothing.
                /// </summary>
                public bool Capture
                {
                    get
                    {
                        return bCapture;
                    }
                    set
                    {
                        if (bCapture != value)
                        {
                            bCapture = value;
                            if (!bCapture)
                            {
                                OnMouseCaptureChanged(EventArgs.Empty);
                            }
                        }
                    }
                }
                public bool Selected
                {
                    get
                    {
                        return bSelected;
                    }
                    set
                    {
                        bSelected = value;
                    }
                }

                public VirtualControl(PlotPanel _parent, DrawPanel _owner)
                {
                    parent = _parent;
                    owner = _owner;
                }

                public virtual void OnMouseDown(MouseEventArgs e) { }
                public virtual void OnMouseMove(MouseEventArgs e) { }
                public virtual void OnMouseUp(MouseEventArgs e) { }
                /// <summary>
                /// The base handler only clears the flag. Overrides that need this should call it.
                /// </summary>
                public virtual void OnMouseCaptureChanged(EventArgs e)
                {
                    bCapture = false;
                }
                public virtual void OnDoubleClick(EventArgs e) { }
                /// <summary>
                /// By default an item is hit when the point, in panel coordinates, lies inside
                /// Bounds.
                /// </summary>
                public virtual bool HitTest(Point pt)
                {
                    return Bounds.Contains(pt);
                }
                public virtual void OnKeyDown(KeyEventArgs e) { }
                public virtual void OnPaint(Graphics grfx) { }
                public virtual void Print(Graphics grfx) { }
            }
            #endregion
            #region BasedLabel
            [Serializable()]
            private abstract partial class BasedLabel : VirtualControl
            {
                /// <summary>
                /// A null value is stored as an empty string. On a real change the label is
                /// resized, the union of its old and new selected bounds is repainted while the
                /// owner is visible, and PropertyChanged("Text") is raised.
                /// </summary>
                public string Text
                {
                    get
                    {
                        return text;
                    }
                    set
                    {
                        if (value == null)
                        {
                            value = "";
                        }
                        if (text != value)
                        {
                            text = value;
                            Rectangle oldRectangle = SelectedBounds;
                            UpdateSize();
                            Rectangle newRectangle = SelectedBounds;
                            Rectangle invalidateRectangle = Rectangle.Union(oldRectangle, newRectangle);
                            if (Owner.visible)
                            {
                                Parent.Invalidate(invalidateRectangle);
                            }
                            OnPropertyChanged("Text");
                        }
                    }
                }
                /// <summary>
                /// Hides the base Location to give a public setter. Moving the label repaints both
                /// where it was and where it now is, but raises no property change.
                /// </summary>
                public new Point Location
                {
                    get
                    {
                        return base.Location;
                    }
                    set
                    {
                        if (base.Location != value)
                        {
                            Rectangle oldRectangle = SelectedBounds;
                            base.Location = value;
                            Rectangle newRectangle = SelectedBounds;
                            Rectangle invalidateRectangle = Rectangle.Union(oldRectangle, newRectangle);
                            if (Owner.visible)
                            {
                                Parent.Invalidate(invalidateRectangle);
                            }
                        }
                    }
                }
                /// <summary>
                /// The getter returns a clone, so changing the returned object does not affect the
                /// label. The setter compares by Equals, stores a clone, and then resizes and
                /// repaints like Text does.
                /// </summary>
                public FontProperty FontProperty
                {
                    get
                    {
                        return (FontProperty)fontProperty.Clone();
                    }
                    set
                    {
                        if (!fontProperty.Equals(value))
                        {
                            fontProperty = (FontProperty)value.Clone();
                            Rectangle oldRectangle = SelectedBounds;
                            UpdateSize();
                            Rectangle newRectangle = SelectedBounds;
                            Rectangle invalidateRectangle = Rectangle.Union(oldRectangle, newRectangle);
                            if (Owner.visible)
                            {
                                Parent.Invalidate(invalidateRectangle);
                            }
                            OnPropertyChanged("FontProperty");
                        }
                    }
                }
                public Color FrameColor
                {
                    get
                    {
                        return frameColor;
                    }
                    set
                    {
                        // Colours are compared by ARGB value, so a named colour and an unnamed
                        // colour with the same ARGB count as equal. The size does not change, so
                        // only the current selected bounds are repainted.
                        if (frameColor.ToArgb() != value.ToArgb())
                        {
                            frameColor = value;
                            if (Owner.visible)
                            {
                                Parent.Invalidate(SelectedBounds);
                            }
                            OnPropertyChanged("FrameColor");
                        }
                    }
                }
                /// <summary>
                /// Each concrete label supplies its own size calculation.
                /// </summary>
                protected abstract Size CalculateSize();
            }
            #endregion
        }
    }
}
