/*
 * Defines nested drawing elements of PlotPanel.DrawPanel: a framed horizontal text label for the X
 * axis or the title, a data cursor that pins one series point and shows its values, the print and
 * mouse-drag parts of the legend, and the enums and event data for tools, selection and cursor
 * placement. Each element paints both on screen and on a printer through one private Draw. Each
 * Print first measures the text at printer resolution with PageScale set to 1, turns that into a
 * size in page units, and moves the box so that the side facing its anchor stays fixed. The data
 * cursor keeps its value, series index, client point, display strings and two relative rectangles
 * in step: every change runs FormatString, CalculateMaxStringLength and CalculateBounds in that
 * order, then invalidates the old and new areas together. The label, cursor and legend each have
 * handlers for their owning DrawPanel's size, location or bounds changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Printing;
using SDAInterface;
using SDAClass;
using EUClass;
using EUControl;

namespace SDAPlotForm.Component
{
    public partial class PlotPanel :UserControl, ILanguage
    {
        /// <summary>
        /// Choices for the panel's pointer tool: no tool, selection, zooming in or out, or placing
        /// a data cursor.
        /// </summary>
        public enum ToolType
        {
            None,
            Select,
            ZoomIn,
            ZoomOut,
            DataCursor
        }

        #region inner class
        public partial class DrawPanel : IDisposable
        {
            #region inner class

            /// <summary>
            /// A single-line text label drawn as a filled, framed box with 4 pixels of padding. Its
            /// type decides which edge stays put when the label or its owning DrawPanel is resized:
            /// X follows the owner's bottom, and Title stays at the owner's top.
            /// </summary>
            [Serializable]
            class HorizontalLabel : DrawPanel.BasedLabel
            {
                public enum HorizontalLabelType
                {
                    X,
                    Title,
                }

                /// <summary>
                /// Set once in the constructor and read by every resize and print placement switch
                /// below.
                /// </summary>
                private HorizontalLabelType type;

                public HorizontalLabel(PlotPanel _parent, DrawPanel _locationTarget, HorizontalLabelType _type)
                : base(_parent, _locationTarget)
                {
                    type = _type;
                }

                /// <summary>
                /// Measures Text with the label's font on a screen Graphics and adds 4 pixels per
                /// side, which Draw removes again with Inflate(-4, -4). For example, a 50.3 x 13.8
                /// measurement becomes 59 x 22. Empty Text yields Size.Empty.
                /// </summary>
                protected override System.Drawing.Size CalculateSize()
                {
                    using (Graphics grfx = Parent.CreateGraphics())
                    using (System.Drawing.Font font = FontProperty.GetFont())
                    {
                        if (Text == "")
                        {
                            return Size.Empty;
                        }

                        SizeF szS = grfx.MeasureString(Text, font);

                        return new Size((int)Math.Ceiling(szS.Width) + 8, (int)Math.Ceiling(szS.Height) + 8);
                    }
                }

                /// <summary>
                /// Makes up for the label's own size change so its horizontal centre stays put:
                /// widening from 60 to 80 moves Location.X left by 10. Title also moves up by the
                /// full height growth, keeping its bottom edge fixed, while X keeps its top edge.
                /// </summary>
                protected override void OnResize(SDAClass.SizeChangedEventArgs e)
                {
                    base.OnResize(e);

                    switch (type)
                    {
                        case HorizontalLabelType.X:
                            Location = new System.Drawing.Point(Location.X + (e.OldSize.Width - e.NewSize.Width) / 2,
                             Location.Y);
                            break;
                        case HorizontalLabelType.Title:
                            Location = new System.Drawing.Point(Location.X + (e.OldSize.Width - e.NewSize.Width) / 2,
                             Location.Y + (e.OldSize.Height - e.NewSize.Height));
                            break;
                    }
                }

                /// <summary>
                /// Follows the owning panel's resize. Both types shift by half the width change, so
                /// they keep their offset from the owner's horizontal centre. The X label also
                /// shifts by the full height change, tracking the owner's bottom, while Title stays
                /// where it is vertically.
                /// </summary>
                protected override void DrawPanel_SizeChanged(object sender, SDAClass.SizeChangedEventArgs e)
                {
                    base.DrawPanel_SizeChanged(sender, e);
                    switch (type)
                    {
                        case HorizontalLabelType.X:
                            Location = new System.Drawing.Point(Location.X + (e.NewSize.Width - e.OldSize.Width) / 2,
                             Location.Y + (e.NewSize.Height - e.OldSize.Height));
                            break;
                        case HorizontalLabelType.Title:
                            Location = new System.Drawing.Point(Location.X + (e.NewSize.Width - e.OldSize.Width) / 2,
                             Location.Y);
                            break;
                    }
                }

                #region event handler
                /// <summary>
                /// 화면에 이벤트를 Draw한다.
                /// </summary>
                /// <param name="grfx"></param>
                public override void OnPaint(Graphics grfx)
                {
                    base.OnPaint(grfx);

                    // Empty text paints nothing, not even the background or frame, which matches
                    // the Size.Empty returned by CalculateSize.
                    if (Text == "")
                    {
                        return;
                    }

                    Draw(grfx, Bounds);
                }

                /// <summary>
                /// 출력 이벤트를 Draw한다.
                /// </summary>
                /// <param name="grfx"></param>
                public override void Print(Graphics grfx)
                {
                    base.Print(grfx);

                    if (Text == "")
                    {
                        return;
                    }

                    using (System.Drawing.Font font = FontProperty.GetFont())
                    {
                        // Text is measured with PageScale forced to 1 so the result is in device
                        // units; the old scale is restored before those units are converted back.
                        float fOldPageScale = grfx.PageScale;
                        grfx.PageScale = 1.0f;

                        SizeF szS = grfx.MeasureString(Text, font);

                        grfx.PageScale = fOldPageScale;

                        // The 8-unit padding is multiplied by the restored PageScale so it matches
                        // the screen padding in device units.
                        int iWidth = (int)Math.Ceiling(szS.Width + 8.0f * grfx.PageScale);
                        int iHeight = (int)Math.Ceiling(szS.Height + 8.0f * grfx.PageScale);

                        int iWidthDistance;
                        // Both branches make Size.Width + iWidthDistance equal Ceiling(iWidth /
                        // PageScale): the shrink amount is floored, the growth is ceiled. Example:
                        // with Size.Width 100 and PageScale 2, an iWidth of 180 gives -10 and a
                        // box 90 wide, and an iWidth of 210 gives +5 and a box 105 wide.
                        if (iWidth < Size.Width * grfx.PageScale)
                        {
                            iWidthDistance = (int)Math.Floor(-(iWidth / grfx.PageScale - Size.Width));
                            iWidthDistance *= -1;	// 값을 뒤집는다.
                        }
                        else
                        {
                            iWidthDistance = (int)Math.Ceiling(iWidth / grfx.PageScale - Size.Width);
                        }

                        int iHeightDistance;
                        // Height follows the same rule, so the printed box is Ceiling(iHeight /
                        // PageScale) high in page units.
                        if (iHeight < Size.Height * grfx.PageScale)
                        {
                            iHeightDistance = (int)Math.Floor(-(iHeight / grfx.PageScale - Size.Height));
                            iHeightDistance *= -1;	// 값을 뒤집는다.
                        }
                        else
                        {
                            iHeightDistance = (int)Math.Ceiling((float)iHeight / grfx.PageScale - Size.Height);
                        }

                        System.Drawing.Point ptNewLocation = System.Drawing.Point.Empty;

                        switch (type)
                        {
                            // The X label keeps its centre by moving left by half the width change
                            // and keeping its top. It is then shifted vertically by how much the
                            // scale font's printed height differs from its screen height in device
                            // units, converted back to page units.
                            case HorizontalLabelType.X:
                                ptNewLocation = new System.Drawing.Point(Location.X - iWidthDistance / 2, Location.Y);

                                using (Font fontScale = Owner.chart.ScaleFontProperty.GetFont())
                                {
                                    // Example: with PageScale 2, a scale font screen height of 15
                                    // gives iRealSize 30. A printed height of 26 then moves the
                                    // label up by Floor(4 / 2) = 2 page units.
                                    int iRealSize = (int)Math.Round(fontScale.Height * grfx.PageScale);
                                    int iPrintSize = (int)Math.Round(fontScale.GetHeight(grfx));

                                    if (iPrintSize < iRealSize)
                                    {
                                        ptNewLocation.Y -= (int)Math.Floor((float)(iRealSize - iPrintSize) / grfx.PageScale);
                                    }
                                    else
                                    {
                                        ptNewLocation.Y += (int)Math.Ceiling((float)(iPrintSize - iRealSize) / grfx.PageScale);
                                    }
                                }
                                break;
                            // Title keeps its centre and its bottom edge, so all of the height
                            // change goes upward.
                            case HorizontalLabelType.Title:
                                ptNewLocation = new System.Drawing.Point(Location.X - iWidthDistance / 2, Location.Y - iHeightDistance);
                                break;
                        }

                        // The rectangle is in the same coordinates as Location; Draw turns it into
                        // an offset from the label's origin.
                        Draw(grfx, new System.Drawing.Rectangle(ptNewLocation, new System.Drawing.Size(Size.Width + iWidthDistance,
                         Size.Height + iHeightDistance)));
                    }
                }
                #endregion

                /// <summary>
                /// 화면이나 출력에 모두 그릴 수 있는 그리기 함수.
                /// </summary>
                /// <param name="grfx">Graphics</param>
                /// <param name="realBounds">Rectangle</param>
                private void Draw(Graphics grfx, System.Drawing.Rectangle realBounds)
                {
                    // 바탕을 그린다.
                    System.Drawing.Rectangle rectTempBounds = realBounds;
                    // Subtracting Location makes the rectangle relative to the label's own origin.
                    // On screen it therefore starts at 0,0; in print it is offset by the
                    // adjustment Print computed.
                    rectTempBounds.X -= Location.X;
                    rectTempBounds.Y -= Location.Y;

                    using (Brush brush = new SolidBrush(BackColor))
                    {
                        grfx.FillRectangle(brush, rectTempBounds);
                    }

                    // 글자를 그린다.
                    rectTempBounds.Inflate(-4, -4);

                    using (StringFormat stringFormat = new StringFormat())
                    using (Brush brush = new SolidBrush(ForeColor))
                    using (Font font = FontProperty.GetFont())
                    {
                        // Centring in both directions keeps the text in the middle when Print
                        // widens or narrows the box.
                        stringFormat.LineAlignment = stringFormat.Alignment = StringAlignment.Center;
                        grfx.DrawString(Text, font, brush, rectTempBounds, stringFormat);
                    }

                    // 틀을 그린다.
                    using (Pen pen = new Pen(FrameColor))
                    {
                        rectTempBounds = realBounds;
                        rectTempBounds.X -= Location.X;
                        rectTempBounds.Y -= Location.Y;

                        // Shrinking by one keeps the 1-pixel frame inside the box, because
                        // DrawRectangle covers Width + 1 by Height + 1 pixels.
                        rectTempBounds.Width -= 1;
                        rectTempBounds.Height -= 1;

                        grfx.DrawRectangle(pen, rectTempBounds);
                    }
                }
            }

            /// <summary>
            /// A marker that pins one point of a series and shows its X and Y in a two-line box at
            /// a chosen corner of a 13 x 13 square. Location is in the parent's coordinates, and
            /// the two rectangles are relative to it. It can be stepped along the series by
            /// dragging with the left button or with the arrow keys.
            /// </summary>
            [Serializable]
            class DataCursor : VirtualControl
            {
                /// <summary>
                /// The value box, relative to Location; set by CalculateBounds.
                /// </summary>
                Rectangle rectContext;
                /// <summary>
                /// The 13 x 13 marker square centred on ptData, relative to Location.
                /// </summary>
                Rectangle rectLocation;

                /// <summary>
                /// The series the cursor walks along; ChangeData replaces it.
                /// </summary>
                Series series;
                SDAClass.PointD data;
                public SDAClass.PointD Data
                {
                    get
                    {
                        return data;
                    }
                    private set
                    {
                        // IndexOf takes value by ref, so whatever point it leaves there is what
                        // gets stored. Its result becomes the index that arrow keys and dragging
                        // step from.
                        index = series.IndexOf(ref value);
                        data = value;
                    }
                }

                /// <summary>
                /// Data in the owner's client coordinates. Visibility depends on whether this point
                /// lies inside the owner's client rectangle.
                /// </summary>
                Point ptData = Point.Empty;
                /// <summary>
                /// Stays -1 until the Data setter first runs.
                /// </summary>
                int index = -1;

                /// <summary>
                /// The two display lines, built by FormatString.
                /// </summary>
                string strValueX;
                string strValueY;
                /// <summary>
                /// On-screen pixel width of the wider display line; strMaxLen holds that line's
                /// text so Print can measure it again at printer resolution.
                /// </summary>
                int maxStringLen;
                string strMaxLen;
                /// <summary>
                /// Screen height of the 8 pt italic Arial font. It serves as both the line height
                /// and the box's horizontal margin.
                /// </summary>
                int fontHeight;

                /// <summary>
                /// Set only in the constructor, so the box's corner never changes during the
                /// cursor's life.
                /// </summary>
                DataCursorStyle style;
                public DataCursorStyle Style
                {
                    get
                    {
                        return style;
                    }
                }

                /// <summary>
                /// False while the point lies outside the owner's client area; painting, printing
                /// and hit-driven invalidation are skipped then.
                /// </summary>
                bool visible = true;
                public bool Visible
                {
                    get
                    {
                        return visible;
                    }
                }

                /// <summary>
                /// True from a left-button press until capture changes. It switches Draw to the
                /// pushed colours and makes mouse moves step the index. ptMouse is the last screen
                /// position of the drag and gives each move its direction.
                /// </summary>
                bool bPushing = false;
                Point ptMouse = Point.Empty;

                /// <summary>
                /// Converts the hit point into data space, lets Data find the series entry, then
                /// converts back, so the marker sits on the stored value rather than on the raw
                /// click. fontHeight and style are set before CalculateBounds because it reads
                /// both. Subscribing to the owner's location and size events lets the cursor follow
                /// panning and resizing.
                /// </summary>
                public DataCursor(PlotPanel _parent, DrawPanel _owner, Series _series, Point ptHit, DataCursorStyle _style)
                    : base(_parent, _owner)
                {
                    series = _series;

                    SDAClass.PointD ptNewData = Owner.ClientCoordinatesConvertToRealCoordinates(ptHit);

                    Data = ptNewData;
                    ptData = Owner.RealCoordinatesConvertToClientCoordinates(data);

                    visible = Owner.ClientRectangle.Contains(ptData);

                    FormatString();

                    CalculateMaxStringLength();

                    style = _style;

                    using (Font font = new Font("Arial", 8, FontStyle.Italic))
                    {
                        fontHeight = font.Height;
                    }

                    CalculateBounds();

                    if (visible && Owner.visible)
                    {
                        // Only the cursor's own area is repainted, and only when both the cursor
                        // and its owner are shown.
                        Parent.Invalidate(Bounds);
                    }

                    Owner.LocationChanged += new EventHandler<SDAClass.LocationChangedEventArgs>(DrawPanel_LocationChanged);
                    Owner.SizeChanged += new EventHandler<SDAClass.SizeChangedEventArgs>(DrawPanel_SizeChanged);
                }

                /// <summary>
                /// Moves the cursor to another series and hit point. The old area is remembered
                /// first if it was visible, so one Invalidate of the union erases the old box and
                /// paints the new one. Nothing is invalidated while the owner is hidden.
                /// </summary>
                public void ChangeData(Series _series, Point ptHit)
                {
                    Rectangle rectTemp;
                    if (visible)
                    {
                        rectTemp = Bounds;
                    }
                    else
                    {
                        rectTemp = Rectangle.Empty;
                    }

                    series = _series;
                    SDAClass.PointD ptNewData = Owner.ClientCoordinatesConvertToRealCoordinates(ptHit);

                    Data = ptNewData;
                    ptData = Owner.RealCoordinatesConvertToClientCoordinates(data);

                    FormatString();

                    CalculateMaxStringLength();

                    CalculateBounds();

                    visible = Owner.ClientRectangle.Contains(ptData);

                    if (visible)
                    {
                        rectTemp = Rectangle.Union(rectTemp, Bounds);
                    }

                    if (Owner.visible)
                    {
                        Parent.Invalidate(rectTemp);
                    }
                }

                /// <summary>
                /// Recomputes the screen placement for the same data value after the owner's
                /// mapping changes. The strings stay the same, so only the client point, the bounds
                /// and the visibility are refreshed.
                /// </summary>
                public void UpdateLocation()
                {
                    Rectangle rectTemp;
                    if (visible)
                    {
                        rectTemp = Bounds;
                    }
                    else
                    {
                        rectTemp = Rectangle.Empty;
                    }

                    ptData = Owner.RealCoordinatesConvertToClientCoordinates(data);

                    CalculateBounds();

                    visible = Owner.ClientRectangle.Contains(ptData);

                    if (visible)
                    {
                        rectTemp = Rectangle.Union(rectTemp, Bounds);
                    }

                    if (Owner.visible)
                    {
                        Parent.Invalidate(rectTemp);
                    }
                }

                /// <summary>
                /// The box is the text width plus one fontHeight of margin wide, and two lines
                /// high. It touches the marker diagonally: Left styles end at the marker's left
                /// edge, Right styles start at ptData.X + 7, Bottom styles start at ptData.Y + 7,
                /// and Top styles end at ptData.Y - 6. Example: ptData (100, 50), fontHeight 14 and
                /// text width 60 give a 74 x 28 box; with RightBottom the marker is at (94, 44),
                /// the box at (107, 57), Location (94, 44) and Size 87 x 41.
                /// </summary>
                void CalculateBounds()
                {
                    int iWidth = maxStringLen + fontHeight;
                    int iHeight = fontHeight + fontHeight;

                    rectLocation = new Rectangle(ptData.X - 6, ptData.Y - 6, 13, 13);

                    Size = new Size(iWidth + rectLocation.Width, iHeight + rectLocation.Height);
                    switch (style)
                    {
                        case DataCursorStyle.LeftBottom:
                            rectContext = new Rectangle(ptData.X - 6 - iWidth, ptData.Y + 7, iWidth, iHeight);

                            Location = new Point(rectContext.X, rectLocation.Y);
                            break;
                        case DataCursorStyle.LeftTop:
                            rectContext = new Rectangle(ptData.X - 6 - iWidth, ptData.Y - 6 - iHeight, iWidth, iHeight);

                            Location = rectContext.Location;
                            break;
                        case DataCursorStyle.RightBottom:
                            rectContext = new Rectangle(ptData.X + 7, ptData.Y + 7, iWidth, iHeight);

                            Location = rectLocation.Location;
                            break;
                        case DataCursorStyle.RightTop:
                            rectContext = new Rectangle(ptData.X + 7, ptData.Y - 6 - iHeight, iWidth, iHeight);

                            Location = new Point(rectLocation.X, rectContext.Y);
                            break;
                    }

                    // Both rectangles are made relative to Location before it moves by the owner's
                    // location into parent coordinates. In the example above, the marker ends up
                    // at (0, 0) and the box at (13, 13).
                    rectLocation.Location = new Point(rectLocation.X - Location.X, rectLocation.Y - Location.Y);
                    rectContext.Location = new Point(rectContext.Location.X - Location.X, rectContext.Location.Y - Location.Y);
                    Location = new Point(Location.X + Owner.location.X, Location.Y + Owner.location.Y);
                }

                /// <summary>
                /// Chooses the notation from the decimal exponent. A magnitude of 10000 or more, or
                /// about 0.0001 or less, uses the .NET exponential format, as in 1.234500e+004 for
                /// 12345; anything else is rounded to six decimals. Zero skips Log10 and prints in
                /// plain form.
                /// </summary>
                void FormatString()
                {
                    double d = 0.0;

                    if (data.X != 0.0)
                    {
                        d = Math.Log10(Math.Abs(data.X));
                    }

                    if (d >= 4.0 || d <= -4.0)
                    {
                        strValueX = "X: " + data.X.ToString("e");
                    }
                    else
                    {
                        double temp = Math.Round(data.X, 6);
                        strValueX = "X: " + temp.ToString();
                    }

                    d = 0.0f;

                    if (data.Y != 0.0)
                    {
                        d = Math.Log10(Math.Abs(data.Y));
                    }

                    if (d >= 4.0 || d <= -4.0)
                    {
                        strValueY = "Y: " + data.Y.ToString("e");
                    }
                    else
                    {
                        double temp = Math.Round(data.Y, 6);
                        strValueY = "Y: " + temp.ToString();
                    }
                }

                /// <summary>
                /// Measures both lines on a screen Graphics with the same font Draw uses, and keeps
                /// the wider width and its text. On a tie the X line is kept.
                /// </summary>
                void CalculateMaxStringLength()
                {
                    using (Graphics grfx = Parent.CreateGraphics())
                    using (Font font = new Font("Arial", 8, FontStyle.Italic))
                    {
                        int iLen = (int)Math.Ceiling(grfx.MeasureString(strValueX, font).Width);

                        maxStringLen = iLen;
                        strMaxLen = strValueX;

                        iLen = (int)Math.Ceiling(grfx.MeasureString(strValueY, font).Width);
                        if (iLen > maxStringLen)
                        {
                            maxStringLen = iLen;
                            strMaxLen = strValueY;
                        }
                    }
                }

                /// <summary>
                /// Clamps the requested index to 0 through Count - 1, so stepping past either end
                /// stays on the end point. It does nothing when the index is unchanged. The point
                /// comes from GetSortedValue, so index counts positions in the series' sorted
                /// order.
                /// </summary>
                void MoveDataIndex(int newIndex)
                {
                    if (newIndex >= series.Count)
                    {
                        newIndex = series.Count - 1;
                    }
                    else if (newIndex < 0)
                    {
                        newIndex = 0;
                    }

                    if (index != newIndex)
                    {
                        Rectangle rectTemp;
                        if (visible)
                        {
                            rectTemp = Bounds;
                        }
                        else
                        {
                            rectTemp = Rectangle.Empty;
                        }

                        index = newIndex;

                        // data is assigned directly, not through the Data setter, because the
                        // index is already known.
                        data = series.GetSortedValue(index);

                        ptData = Owner.RealCoordinatesConvertToClientCoordinates(data);

                        FormatString();

                        CalculateMaxStringLength();

                        CalculateBounds();
                        
                        visible = Owner.ClientRectangle.Contains(ptData);

                        if (visible)
                        {
                            rectTemp = Rectangle.Union(rectTemp, Bounds);
                        }

                        Parent.Invalidate(rectTemp);
                    }
                }

                /// <summary>
                /// Draws the value box at realRectContext and the marker at rectLocation. While a
                /// drag is in progress on screen, the box is dark red with a 3-pixel orange frame
                /// and light text. Printing always uses the normal look: a pale red box, a thin
                /// dark red frame and black text.
                /// </summary>
                void Draw(Graphics grfx, System.Drawing.Rectangle realRectContext, bool bPrint)
                {
                    if (bPushing && !bPrint)
                    {
                        using (Brush brush = new SolidBrush(Color.FromArgb(141, 46, 63)))
                        {
                            grfx.FillRectangle(brush, realRectContext);
                        }

                        using (Pen pen = new Pen(Color.FromArgb(255, 175, 96), 3.0f))
                        {
                            System.Drawing.Rectangle rectTemp = realRectContext;
                            rectTemp.Width -= 1;
                            rectTemp.Height -= 1;
                            // The extra one-pixel inset keeps the 3-pixel pen, which is centred on
                            // the path, inside the box.
                            rectTemp.Inflate(-1, -1);
                            grfx.DrawRectangle(pen, rectTemp);
                        }

                        using (Brush brush = new SolidBrush(Color.FromArgb(245, 245, 245)))
                        using (Font font = new Font("Arial", 8, FontStyle.Italic))
                        {
                            // Text starts half a fontHeight in from the left, using the margin
                            // CalculateBounds added; the second line sits one font line lower.
                            grfx.DrawString(strValueX, font, brush, realRectContext.Left + fontHeight / 2,
                             realRectContext.Top);
                            grfx.DrawString(strValueY, font, brush, realRectContext.Left + fontHeight / 2,
                             realRectContext.Top + (int)Math.Ceiling(font.GetHeight(grfx)));
                        }
                    }
                    else
                    {
                        using (Brush brush = new SolidBrush(Color.FromArgb(255, 191, 191)))
                        {
                            grfx.FillRectangle(brush, realRectContext);
                        }

                        using (Pen pen = new Pen(Color.FromArgb(146, 4, 1), 1))
                        {
                            System.Drawing.Rectangle rectTemp = realRectContext;
                            rectTemp.Width -= 1;
                            rectTemp.Height -= 1;
                            grfx.DrawRectangle(pen, rectTemp);
                        }

                        using (Font font = new Font("Arial", 8, FontStyle.Italic))
                        {
                            grfx.DrawString(strValueX, font, Brushes.Black, realRectContext.Left + fontHeight / 2,
                             realRectContext.Top);
                            grfx.DrawString(strValueY, font, Brushes.Black, realRectContext.Left + fontHeight / 2,
                             realRectContext.Top + (int)Math.Ceiling(font.GetHeight(grfx)));
                        }
                    }

                    // The marker is a white 13 x 13 square with a black 9 x 9 centre. It is drawn
                    // last, so it stays on top of the box.
                    grfx.FillRectangle(Brushes.White, rectLocation);

                    Rectangle rectTemp1 = rectLocation;
                    rectTemp1.Inflate(-2, -2);

                    grfx.FillRectangle(Brushes.Black, rectTemp1);
                }

                #region event handler
                /// <summary>
                /// 화면에 이벤트를 Draw한다.
                /// </summary>
                /// <param name="grfx"></param>
                public override void OnPaint(Graphics grfx)
                {
                    base.OnPaint(grfx);
                    if (!visible)
                    {
                        return;
                    }

                    // rectContext is relative to Location, the same frame rectLocation uses inside
                    // Draw.
                    Draw(grfx, rectContext, false);
                }

                /// <summary>
                /// 출력 이벤트를 Draw한다.
                /// </summary>
                /// <param name="grfx"></param>
                public override void Print(Graphics grfx)
                {
                    base.Print(grfx);

                    if (!visible)
                    {
                        return;
                    }

                    // Text width and height are measured again in device units with PageScale 1,
                    // so the margin added below is one fontHeight at that scale.
                    float fOldPageScale = grfx.PageScale;

                    grfx.PageScale = 1.0f;

                    int iWidth;
                    int iHeight;
                    using (Font font = new Font("Arial", 8, FontStyle.Italic))
                    {
                        iWidth = (int)Math.Ceiling(grfx.MeasureString(strMaxLen, font).Width);
                        iWidth += (int)Math.Ceiling(fontHeight * grfx.PageScale);
                        iHeight = (int)Math.Ceiling(font.GetHeight(grfx)) * 2;
                    }

                    grfx.PageScale = fOldPageScale;

                    // Same rounding as the label's Print: the printed box ends up Ceiling(size /
                    // PageScale) wide and high in page units.
                    int iWidthDistance;
                    if (iWidth < rectContext.Width * grfx.PageScale)
                    {
                        iWidthDistance = (int)Math.Floor(-(iWidth / grfx.PageScale - rectContext.Width));
                        iWidthDistance *= -1;	// 값을 뒤집는다.
                    }
                    else
                    {
                        iWidthDistance = (int)Math.Ceiling(iWidth / grfx.PageScale - rectContext.Width);
                    }

                    int iHeightDistance;
                    if (iHeight < rectContext.Height * grfx.PageScale)
                    {
                        iHeightDistance = (int)Math.Floor(-(iHeight / grfx.PageScale - rectContext.Height));
                        iHeightDistance *= -1;	// 값을 뒤집는다.
                    }
                    else
                    {
                        iHeightDistance = (int)Math.Ceiling(iHeight / grfx.PageScale - rectContext.Height);
                    }

                    Rectangle rectTemp = new Rectangle(0, 0, rectContext.Width + iWidthDistance, rectContext.Height + iHeightDistance);
                    // The side next to the marker stays fixed: Left styles grow to the left, Top
                    // styles grow upward, and RightBottom keeps its top-left corner. The marker
                    // itself is printed at its unchanged rectLocation.
                    switch (style)
                    {
                        case DataCursorStyle.LeftBottom:
                            rectTemp.Location = new System.Drawing.Point(rectContext.Left - iWidthDistance, rectContext.Top);
                            break;
                        case DataCursorStyle.LeftTop:
                            rectTemp.Location = new System.Drawing.Point(rectContext.Left - iWidthDistance, rectContext.Top - iHeightDistance);
                            break;
                        case DataCursorStyle.RightBottom:
                            rectTemp.Location = new System.Drawing.Point(rectContext.Left, rectContext.Top);
                            break;
                        case DataCursorStyle.RightTop:
                            rectTemp.Location = new System.Drawing.Point(rectContext.Left, rectContext.Top - iHeightDistance);
                            break;
                    }

                    Draw(grfx, rectTemp, true);
                }

                /// <summary>
                /// OnMouseDown
                /// </summary>
                /// <param name="e"></param>
                public override void OnMouseDown(MouseEventArgs e)
                {
                    // Only the left button starts a drag. e.Location is relative to the cursor, so
                    // Location is added before converting to screen coordinates.
                    base.OnMouseDown(e);

                    if (e.Button == MouseButtons.Left)
                    {
                        bPushing = true;

                        ptMouse = Parent.PointToScreen(new Point(e.Location.X + Location.X, e.Location.Y + Location.Y));

                        Parent.Invalidate(Bounds);
                    }
                }

                /// <summary>
                /// OnMouseMove
                /// </summary>
                /// <param name="e"></param>
                public override void OnMouseMove(MouseEventArgs e)
                {
                    // Each move event with any horizontal motion steps exactly one point, whatever
                    // the distance: moving 20 pixels right in one event advances the index by one.
                    // Purely vertical motion returns before ptMouse is updated.
                    base.OnMouseMove(e);

                    if (bPushing)
                    {
                        int iMoveVector = index;

                        Point ptMove = Parent.PointToScreen(new Point(e.Location.X + Location.X, e.Location.Y + Location.Y));

                        if (ptMove.X - ptMouse.X > 0)
                        {
                            iMoveVector++;
                        }
                        else if (ptMove.X - ptMouse.X < 0)
                        {
                            iMoveVector--;
                        }
                        else
                        {
                            return;
                        }

                        MoveDataIndex(iMoveVector);

                        ptMouse = ptMove;
                    }
                }

                /// <summary>
                /// OnMouseCaptureChanged
                /// </summary>
                /// <param name="e"></param>
                public override void OnMouseCaptureChanged(EventArgs e)
                {
                    // Losing capture ends the drag, and the cursor is repainted in normal colours
                    // if it is shown.
                    base.OnMouseCaptureChanged(e);
                    if (bPushing)
                    {
                        bPushing = false;

                        if(visible)
                        {
                            Parent.Invalidate(Bounds);
                        }
                    }
                }

                /// <summary>
                /// OnKeyDown
                /// </summary>
                /// <param name="e"></param>
                public override void OnKeyDown(KeyEventArgs e)
                {
                    // Left and Right step one point. Up jumps to the first point in sorted order
                    // and Down to the last. Other keys return without any change.
                    base.OnKeyDown(e);
                    switch (e.KeyCode)
                    {
                        default:
                            return;
                        case Keys.Left:
                            MoveDataIndex(index - 1);
                            break;
                        case Keys.Up:
                            MoveDataIndex(0);
                            break;
                        case Keys.Right:
                            MoveDataIndex(index + 1);
                            break;
                        case Keys.Down:
                            MoveDataIndex(series.Count - 1);
                            break;
                    }
                }
                #endregion


                /// <summary>
                /// pt is in parent coordinates, so both relative rectangles are shifted by
                /// Location. Only the box and the marker count as hits; the empty corners of the
                /// bounding rectangle do not.
                /// </summary>
                public override bool HitTest(Point pt)
                {
                    System.Drawing.Rectangle rectTemp;

                    rectTemp = rectContext;
                    rectTemp.X += Location.X;
                    rectTemp.Y += Location.Y;

                    if (rectTemp.Contains(pt))
                    {
                        return true;
                    }

                    rectTemp = rectLocation;
                    rectTemp.X += Location.X;
                    rectTemp.Y += Location.Y;

                    return rectTemp.Contains(pt);
                }

                #region Event Handler
                /// <summary>
                /// A resize can change the mapping from data to client coordinates, so the whole
                /// placement is recomputed.
                /// </summary>
                void DrawPanel_SizeChanged(object sender, SDAClass.SizeChangedEventArgs e)
                {
                    UpdateLocation();
                }

                /// <summary>
                /// A move keeps the data-to-client mapping, so the cursor is only translated by the
                /// same delta, and the union of its old and new bounds is repainted.
                /// </summary>
                void DrawPanel_LocationChanged(object sender, SDAClass.LocationChangedEventArgs e)
                {
                    System.Drawing.Rectangle rectTemp = Bounds;

                    int iDistanceX = e.NewLocation.X - e.OldLocation.X;
                    int iDistanceY = e.NewLocation.Y - e.OldLocation.Y;

                    Location = new Point(Location.X + iDistanceX, Location.Y + iDistanceY);

                    rectTemp = Rectangle.Union(rectTemp, Bounds);

                    if(visible && Owner.visible)
                    {
                        Parent.Invalidate(rectTemp);
                    }
                }
                #endregion
            }

            partial class Legend : VirtualControl
            {
                /// <summary>
                /// Name, dash style, line width and colour of one legend entry. Width is forced to
                /// at least 1 by both the setter and the constructor, so 0 or -3 becomes 1.
                /// </summary>
                public struct SeriesInformation
                {
                    string name;
                    public string Name
                    {
                        get
                        {
                            return name;
                        }
                        set
                        {
                            name = value;
                        }
                    }

                    DashStyle style;
                    public DashStyle Style
                    {
                        get
                        {
                            return style;
                        }
                        set
                        {
                            style = value;
                        }
                    }

                    int width;
                    public int Width
                    {
                        get
                        {
                            return width;
                        }
                        set
                        {
                            if (value <= 0)
                            {
                                value = 1;
                            }

                            width = value;
                        }
                    }

                    Color color;
                    public Color Color
                    {
                        get
                        {
                            return color;
                        }
                        set
                        {
                            color = value;
                        }
                    }

                    public SeriesInformation(string _name, DashStyle _style, int _width, Color _color)
                    {
                        name = _name;
                        style = _style;
                        if (_width <= 0)
                        {
                            _width = 1;
                        }
                        width = _width;
                        color = _color;
                    }
                }

                #region override
                /// <summary>
                /// Measures the legend for the print Graphics and, according to locationType, keeps
                /// the edge or centre facing its docking side fixed while the size changes.
                /// Example: a legend of 100 x 40 on screen and 120 x 50 in print under NorthOutside
                /// gives x 20 and y 10, moving it 10 left and 10 up so its horizontal centre and
                /// bottom edge stay put. None and any unlisted type keep Location.
                /// </summary>
                public override void Print(Graphics grfx)
                {
                    base.Print(grfx);

                    if (!visible || Size == Size.Empty)
                    {
                        return;
                    }

                    // 주어진 GraphicsObject에 그린다.
                    Size szSize = CalculateSize(grfx);

                    // x and y are the growth in size; they are negative when the printed legend is
                    // smaller than on screen.
                    int x = szSize.Width - Size.Width;
                    int y = szSize.Height - Size.Height;

                    System.Drawing.Point ptNewLocation = Location;

                    switch (locationType)
                    {
                        // Outside types keep the side facing the plot: West types keep their right
                        // edge, East types their left edge, NorthOutside its bottom and
                        // SouthOutside its top.
                        case Chart.LegendLocationType.NorthOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X - x / 2, Location.Y - y);
                            break;
                        case Chart.LegendLocationType.NorthWestOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y);
                            break;
                        case Chart.LegendLocationType.WestOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y - y / 2);
                            break;
                        case Chart.LegendLocationType.SouthWestOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y - y);
                            break;
                        case Chart.LegendLocationType.NorthEastOutside:
                            ptNewLocation = Location;
                            break;
                        case Chart.LegendLocationType.EastOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X, Location.Y - y / 2);
                            break;
                        case Chart.LegendLocationType.SouthEastOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X, Location.Y - y);
                            break;
                        case Chart.LegendLocationType.SouthOutside:
                            ptNewLocation = new System.Drawing.Point(Location.X - x / 2, Location.Y);
                            break;
                        // Inside types keep the edges they are docked to: NorthWest keeps its
                        // top-left corner, SouthEast its bottom-right, and the middle types their
                        // centre on the free axis.
                        case Chart.LegendLocationType.NorthWest:
                            ptNewLocation = Location;
                            break;
                        case Chart.LegendLocationType.North:
                            ptNewLocation = new System.Drawing.Point(Location.X - x / 2, Location.Y);
                            break;
                        case Chart.LegendLocationType.NorthEast:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y);
                            break;
                        case Chart.LegendLocationType.West:
                            ptNewLocation = new System.Drawing.Point(Location.X, Location.Y - y / 2);
                            break;
                        case Chart.LegendLocationType.East:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y - y / 2);
                            break;
                        case Chart.LegendLocationType.SouthWest:
                            ptNewLocation = new System.Drawing.Point(Location.X, Location.Y - y);
                            break;
                        case Chart.LegendLocationType.South:
                            ptNewLocation = new System.Drawing.Point(Location.X - x / 2, Location.Y - y);
                            break;
                        case Chart.LegendLocationType.SouthEast:
                            ptNewLocation = new System.Drawing.Point(Location.X - x, Location.Y - y);
                            break;
                    }
                    
                    Draw(grfx, new System.Drawing.Rectangle(ptNewLocation, szSize));
                }

                /// <summary>
                /// Sets the move cursor and records the press position in screen coordinates. On
                /// the first press of a drag it saves the current CenterLocation for undo; bMoving
                /// stops later presses from saving again until capture changes.
                /// </summary>
                public override void OnMouseDown(MouseEventArgs e)
                {
                    base.OnMouseDown(e);

                    // 마우스 커스를 변경한다.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;

                    ptMouse = Parent.PointToScreen(new System.Drawing.Point(e.Location.X + Location.X, e.Location.Y + Location.Y));

                    if (!bMoving)
                    {
                        bMoving = true;

                        Parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(Owner.identify, UndoRedoManager.UndoRedoReason.LegendMove, CenterLocation));
                    }
                }
                /// <summary>
                /// Moves only while the legend holds the mouse capture. The first real movement
                /// switches locationType to None and reports that change, which makes the legend
                /// free-floating: DrawPanel_BoundsChanged no longer repositions it.
                /// </summary>
                public override void OnMouseMove(MouseEventArgs e)
                {
                    base.OnMouseMove(e);

                    if (Capture)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
                        
                        System.Drawing.Point ptTemp = Parent.PointToScreen(new System.Drawing.Point(e.Location.X + Location.X, e.Location.Y + Location.Y));
                        int x = ptTemp.X - ptMouse.X;
                        int y = ptTemp.Y - ptMouse.Y;

                        if(x == 0 && y == 0)
                        {
                            return;
                        }

                        if (locationType != Chart.LegendLocationType.None)
                        {
                            locationType = Chart.LegendLocationType.None;
                            OnPropertyChanged("LocationType");
                        }

                        Location = new System.Drawing.Point(Location.X + x, Location.Y + y);

                        ptMouse = ptTemp;
                    }
                }

                public override void OnMouseCaptureChanged(EventArgs e)
                {
                    base.OnMouseCaptureChanged(e);

                    // Clearing bMoving lets the next press record a new undo entry.
                    bMoving = false;
                }

                /// <summary>
                /// Re-docks the legend when the owner panel's bounds change, unless it has been
                /// placed freely. The old and new selected areas are repainted together, and only
                /// if the location really moved.
                /// </summary>
                void DrawPanel_BoundsChanged(object sender, EventArgs e)
                {
                    if(locationType == Chart.LegendLocationType.None)
                    {
                        return;
                    }

                    System.Drawing.Rectangle rectOldSelectedBounds = SelectedBounds;
                    System.Drawing.Point ptOldLocation = Location;
                    CalculateLocation();
                    
                    rectOldSelectedBounds = System.Drawing.Rectangle.Union(rectOldSelectedBounds, SelectedBounds);

                    if (Location != ptOldLocation && visible && Owner.visible)
                    {
                        Parent.Invalidate(rectOldSelectedBounds);
                    }
                }
                #endregion
            }

            /// <summary>
            /// Event data naming which kind of object became selected; the value is fixed at
            /// construction.
            /// </summary>
            public class SelectedObjectChangedEventArgs : EventArgs
            {
                SelectedObjectType type;
                public SelectedObjectType SelectedObjectType
                {
                    get
                    {
                        return type;
                    }
                }

                public SelectedObjectChangedEventArgs(SelectedObjectType _type)
                {
                    type = _type;
                }
            }

            /// <summary>
            /// Names the four edges and four corners a resize can act on.
            /// </summary>
            enum ResizeDirection
            {
                LeftTop,
                Top,
                RightTop,
                Left,
                Right,
                LeftBottom,
                Bottom,
                RightBottom
            }

            /// <summary>
            /// Kinds of mouse drag the panel can be in.
            /// </summary>
            enum MouseMotion
            {
                None,
                MoveChart,
                ChangeChartSize,
                ZoomIn,
            }

            /// <summary>
            /// The corner of the marker at which the data cursor's value box sits; CalculateBounds
            /// and Print both switch on it.
            /// </summary>
            public enum DataCursorStyle
            {
                LeftTop,
                RightTop,
                LeftBottom,
                RightBottom,
            }

            /// <summary>
            /// Kinds of selectable objects, including the three label kinds.
            /// </summary>
            public enum SelectedObjectType
            {
                None,
                Chart,
                Series,
                Legend,
                LabelX,
                LabelY,
                LabelTitle,
            }
            #endregion
        }
        #endregion
    }
}
