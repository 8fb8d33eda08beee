/*
 * Lays out and paints two overlays that sit around a chart drawing panel: a text label drawn
 * turned a quarter turn counterclockwise, and a legend that lists series, each with its name and a
 * sample line drawn in that series' pen. BasedLabel is the abstract base for labels. It holds
 * their colors, follows the owner's moves, supports mouse dragging, and raises the OnResize hook
 * when a recomputed size differs from the old one. VerticalLabel swaps the measured width and
 * height so the text runs upward, and keeps its vertical center fixed when it or the owner is
 * resized. Legend's series come from SetContext. Each layout-affecting change recomputes the size
 * first and then the location from LocationType, and invalidates the union of the old and new
 * selected bounds so that both the vacated and the new area repaint. Both screen painting and
 * printing go through a private Draw that takes the rectangle to paint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.ComponentModel;
using EUClass;
using EUControl;
using SDAInterface;
using SDAClass;

namespace SDAPlotForm.Component
{
    /// <summary>
    /// グラフ描画エリアViewのパネル
    /// </summary>
    public partial class PlotPanel : UserControl, ILanguage
    {
        /// <summary>グラフ描画パネル</summary>
        public partial class DrawPanel : IDisposable
        {
            /// <summary>垂直ラベル</summary>
            [Serializable]
            private class VerticalLabel : BasedLabel
            {
                /// <summary>
                /// VerticalLabelクラスのインスタンスを初期化します。
                /// </summary>
                /// <param name="_parent">親PlotPanel</param>
                /// <param name="_locationTarget">サイズを相対移動するDrawPanel</param>
                public VerticalLabel(PlotPanel _parent, DrawPanel _locationTarget)
                    : base(_parent, _locationTarget)
                {
                }

                /// <summary>
                /// 自身のサイズを算出して取得します。
                /// </summary>
                /// <returns>算出後のサイズを返します。</returns>
                protected override Size CalculateSize()
                {
                    // The Graphics is created from the parent control, so measurement uses the
                    // same surface settings as on-screen painting; the using blocks dispose it and
                    // the font when the method returns.
                    using (Graphics grfx = this.Parent.CreateGraphics())
                    {
                        using (Font font = this.FontProperty.GetFont())
                        {
                            // With no text the label takes no space, and OnPaint and Print also
                            // skip drawing in that case.
                            if (this.Text == string.Empty)
                                return Size.Empty;

                            SizeF fltSize = grfx.MeasureString(this.Text, font);
                            // Width and height are swapped because Draw rotates the text by -90
                            // degrees. The +8 is a 4-unit margin on each side, matching
                            // Inflate(-4, -4) in Draw. Example: measured 60.2 wide by 14.3 high
                            // gives Size(15 + 8, 61 + 8) = (23, 69).
                            return new Size((int)Math.Ceiling(fltSize.Height) + 8, (int)Math.Ceiling(fltSize.Width) + 8);
                        }
                    }
                }

                /// <summary>
                /// OnSizeChangedで呼ばれ、コントロールのがリサイズ後にサイズ変更のイベントを発生させます。
                /// </summary>
                /// <param name="e">variableのOldSize変数とNewSize変数を含むSizeChangedEventArgsオブジェクト。</param>
                protected override void OnResize(SizeChangedEventArgs e)
                {
                    // The X shift by the full width difference keeps the right edge in place, so
                    // the label grows leftward. The Y shift by half the height difference keeps
                    // the vertical center. Example: 23x69 growing to 23x89 leaves X unchanged and
                    // moves Y by (69 - 89) / 2 = -10. Integer division truncates, so odd
                    // differences can drift by one unit.
                    base.OnResize(e);

                    // 中央の位置を固定するため
                    this.Location = new Point(
                                                this.Location.X + (e.OldSize.Width - e.NewSize.Width),
                                                this.Location.Y + ((e.OldSize.Height - e.NewSize.Height) / 2)
                                             );
                }

                /// <summary>
                /// graphを移動させた時に、graph内の位置を移動
                /// </summary>
                protected override void DrawPanel_SizeChanged(object sender, SizeChangedEventArgs e)
                {
                    // This override receives the owner's SizeChanged through the subscription made
                    // in the BasedLabel constructor. Moving Y by half the owner's height change
                    // keeps the label centered along the owner's vertical extent. Example: owner
                    // height 300 to 400 gives Y += 50, and X is untouched.
                    base.DrawPanel_SizeChanged(sender, e);

                    // 中央を固定するため
                    this.Location = new System.Drawing.Point(
                                        this.Location.X,
                                        this.Location.Y + ((e.NewSize.Height - e.OldSize.Height) / 2)
                                     );
                }
                /// <summary>
                /// コントロールを描画します。
                /// </summary>
                public override void OnPaint(Graphics grfx)
                {
                    base.OnPaint(grfx);

                    // An empty label paints nothing, consistent with CalculateSize returning
                    // Size.Empty.
                    if (this.Text == string.Empty)
                        return;

                    // Draw subtracts Location from the rectangle it is given, so passing Bounds
                    // paints starting at the origin of grfx, offset only by any gap between Bounds
                    // and Location.
                    this.Draw(grfx, this.Bounds);
                }

                /// <summary>
                /// コントロールを描画します。　※印刷用
                /// </summary>
                public override void Print(Graphics grfx)
                {
                    base.Print(grfx);

                    // Printing also skips empty text, so a blank label leaves no frame or
                    // background on paper.
                    if (this.Text == string.Empty)
                        return;

                    using (Font font = this.FontProperty.GetFont())
                    {
                        // The text is measured with PageScale temporarily set to 1 so the result
                        // is in unscaled page units, and the caller's scale is restored right
                        // after so the rest of printing is unaffected.
                        float fltPageScale = grfx.PageScale;

                        grfx.PageScale = 1;
                        SizeF size = grfx.MeasureString(this.Text, font);
                        grfx.PageScale = fltPageScale;

                        // The real printed extents add the 8-unit margin scaled by PageScale. The
                        // height here becomes the label's printed width, because the text is
                        // rotated.
                        int nLabelRealHeight = (int)Math.Ceiling(size.Height + (8 * grfx.PageScale));
                        int nLabelRealWidth = (int)Math.Ceiling(size.Width + (8 * grfx.PageScale));

                        // nRealOfsX is how much the on-screen width must change, in screen units,
                        // to fit the printed text. It is negative (floored) when the print is
                        // thinner and positive (ceiled) when thicker. Example: PageScale 2, Width
                        // 23, real height 40 gives 40 < 46, so nRealOfsX = -floor(23 - 20) = -3
                        // and the drawn width is 20.
                        int nRealOfsX;
                        if (nLabelRealHeight < this.Size.Width * grfx.PageScale)
                            nRealOfsX = (int)Math.Floor(this.Size.Width - (nLabelRealHeight / grfx.PageScale)) * (-1);
                        else
                            nRealOfsX = (int)Math.Ceiling((nLabelRealHeight / grfx.PageScale) - this.Size.Width);

                        // The same correction is applied along the text's length, which on screen
                        // is the label's height.
                        int nRealOfsY;
                        if (nLabelRealWidth < this.Size.Height * grfx.PageScale)
                            nRealOfsY = (int)Math.Floor(this.Size.Height - (nLabelRealWidth / grfx.PageScale)) * (-1);
                        else
                            nRealOfsY = (int)Math.Ceiling((nLabelRealWidth / grfx.PageScale) - this.Size.Height);

                        Point realLocation = this.Location;

                        // Subtracting the full X offset keeps the right edge fixed, and
                        // subtracting half the Y offset keeps the vertical center fixed, matching
                        // the screen anchoring done in OnResize. Example: nRealOfsX = -3 moves the
                        // title 3 units right.
                        Point titleLocation = new Point(realLocation.X - nRealOfsX, realLocation.Y - (nRealOfsY / 2));

                        // Compares the widest Y-scale text as laid out on screen (maxLenScaleY
                        // scaled to print) with the same string measured at print scale. The label
                        // then shifts by the difference so it stays the same distance from the
                        // scale text on paper.
                        Font fontScaleX = this.Owner.chart.ScaleFontProperty.GetFont();
                        int nMaxLenScaleYRealWidth = (int)Math.Round(this.Owner.maxLenScaleY * grfx.PageScale);
                        fltPageScale = grfx.PageScale;
                        grfx.PageScale = 1;
                        int nMaxLenScaleYRealWidth2 = (int)Math.Round(grfx.MeasureString(this.Owner.strMaxLenScaleY, fontScaleX).Width);
                        grfx.PageScale = fltPageScale;
                        fontScaleX.Dispose();

                        // If the printed scale text is narrower, the label moves right by the gap
                        // converted back by PageScale; otherwise it moves left. Example:
                        // maxLenScaleY 30 at PageScale 2 gives 60; a measured 50 gives X +=
                        // floor(10 / 2) = 5.
                        if (nMaxLenScaleYRealWidth2 < nMaxLenScaleYRealWidth)
                            titleLocation.X += (int)Math.Floor((nMaxLenScaleYRealWidth - nMaxLenScaleYRealWidth2) / grfx.PageScale);
                        else
                            titleLocation.X -= (int)Math.Ceiling((nMaxLenScaleYRealWidth2 - nMaxLenScaleYRealWidth) / grfx.PageScale);


                        // The rectangle size applies the same offsets as its location, so the
                        // right edge and center computed above stay consistent.
                        this.Draw(grfx, new System.Drawing.Rectangle(titleLocation,
                                                                             new Size(this.Size.Width + nRealOfsX,
                                                                                      this.Size.Height + nRealOfsY)));
                    }
                }
                /// <summary>
                /// 垂直ラベルを描画します。
                /// </summary>
                /// <param name="grfx">描画面</param>
                /// <param name="realBounds">実際に描画する枠</param>
                private void Draw(Graphics grfx, Rectangle realBounds)
                {
                    Rectangle rectTmp;

                    using (Brush brsh = new SolidBrush(this.BackColor))
                    {
                        // The background rectangle is made relative to Location, so drawing
                        // happens in coordinates whose origin is the label's top-left.
                        rectTmp = realBounds;
                        rectTmp.X -= this.Location.X;
                        rectTmp.Y -= this.Location.Y;

                        grfx.FillRectangle(brsh, rectTmp);
                    }

                    {
                        // The text rectangle is built with the swapped size, because after the -90
                        // degree rotation its width runs along the label's height.
                        rectTmp = new Rectangle(0, 0, realBounds.Height, realBounds.Width);

                        // The graphics state is saved so the rotation and translation below apply
                        // only to the text, not to the border or to later painting by the caller.
                        System.Drawing.Drawing2D.GraphicsState grfState = grfx.Save();

                        // With y pointing down, a -90 degree rotation maps (x, y) to (y, -x), so
                        // the text reads from bottom to top.
                        grfx.RotateTransform(-90);

                        // This translation is applied before the rotation. The swapped rectangle
                        // spans x from -(Height + dy) to -dy and y from dx to dx + Width, and
                        // after rotation that covers exactly the area filled by the background.
                        // Here dx and dy are the offsets of realBounds from Location.
                        grfx.TranslateTransform(-rectTmp.Width - (realBounds.Y - this.Location.Y), realBounds.X - this.Location.X);

                        // This is the 4-unit inner margin that the +8 in CalculateSize reserves.
                        rectTmp.Inflate(-4, -4);

                        using (StringFormat sf = new StringFormat())
                        {
                            using (Brush brush = new SolidBrush(this.ForeColor))
                            {
                                using (Font font = this.FontProperty.GetFont())
                                {
                                    // 文字列を、指定された図形、書式設定属性、およびフォントで描画します。
                                    sf.LineAlignment = sf.Alignment = StringAlignment.Center;
                                    grfx.DrawString(this.Text, font, brush, rectTmp, sf);
                                }
                            }
                        }

                        // Restoring the state undoes the rotation before the border is drawn in
                        // the normal orientation.
                        grfx.Restore(grfState);
                    }

                    // Draw Border
                    using (Pen pen = new Pen(this.FrameColor))
                    {
                        rectTmp = realBounds;
                        rectTmp.X -= this.Location.X;
                        rectTmp.Y -= this.Location.Y;

                        // A 1-wide pen outline extends one unit past Width and Height, so both are
                        // reduced to keep the frame inside the fill.
                        rectTmp.Width -= 1;
                        rectTmp.Height -= 1;

                        grfx.DrawRectangle(pen, rectTmp);
                    }
                }
            }

            /// <summary>凡例</summary>
            [Serializable]
            private partial class Legend : VirtualControl
            {
                /// <summary>
                /// 左上座標取得・設定プロパティ
                /// </summary>
                public new Point Location
                {
                    // The setter is private, so only the legend itself moves this, through
                    // CalculateLocation and UndoRedo_Move.
                    get { return base.Location; }
                    private set
                    {
                        // Equal positions return early, which avoids a needless repaint.
                        if (base.Location != value)
                        {
                            // The union of the old and new selected bounds is invalidated, so the
                            // area the legend left is cleared and the new area is painted in one
                            // call.
                            Rectangle unionRect = this.SelectedBounds;
                            base.Location = value;
                            unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                            if(this.Owner.visible)
                                this.Parent.Invalidate(unionRect);
                        }
                    }
                }

                /// <summary>
                /// 配置状態取得・設定プロパティ
                /// </summary>
                public Chart.LegendOrientation Orientation
                {
                    get { return this.orientation; }
                    set
                    {
                        if (this.orientation != value)
                        {
                            this.orientation = value;

                            // With no series the size is empty, so there is nothing to recompute
                            // or repaint; the stored orientation still takes effect on the next
                            // SetContext.
                            if (this.list.Count > 0)
                            {
                                Rectangle unionRect = this.SelectedBounds;
                                this.CalculateBounds();
                                unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                                // Invalidation requires both the legend and the owner to be
                                // visible; the property change is reported either way.
                                if(this.visible && this.Owner.visible)
                                    this.Parent.Invalidate(unionRect);
                            }

                            this.OnPropertyChanged("Orientation");
                        }
                    }
                    
                }

                /// <summary>
                /// 配置する場所の種類取得・設定プロパティ
                /// </summary>
                public Chart.LegendLocationType LocationType
                {
                    get { return this.locationType; }
                    set
                    {
                        if (this.locationType != value)
                        {
                            this.locationType = value;

                            // None marks a position placed directly through UndoRedo_Move, so no
                            // automatic location is computed for it.
                            if (this.list.Count > 0 && this.locationType != Chart.LegendLocationType.None)
                            {
                                // The old position is kept so that an undo entry is saved only if
                                // the new location type actually moved the legend.
                                Point ptLocation = this.Location;

                                Rectangle unionRect = this.SelectedBounds;
                                this.CalculateLocation();
                                unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                                if (this.visible)
                                {
                                    if (this.Owner.visible)
                                    {
                                        this.Parent.Invalidate(unionRect);
                                        // The saved entry carries the owner's identify, the
                                        // LegendMove reason and this.CenterLocation. This is the
                                        // same kind of center point that UndoRedo_Move later turns
                                        // back into a top-left.
                                        if (ptLocation != this.Location)
                                            this.Parent.undoRedoManager.Save(new UndoRedoManager.UndoRedoObject(this.Owner.identify, UndoRedoManager.UndoRedoReason.LegendMove, this.CenterLocation));
                                    }
                                    
                                }
                            }

                            this.OnPropertyChanged("LocationType");
                        }
                    }
                }

                /// <summary>
                /// フォント情報取得・設定プロパティ
                /// </summary>
                public FontProperty FontProperty
                {
                    // The getter returns a clone, and the setter stores a clone of the value, so
                    // outside code cannot change the legend's font without going through this
                    // setter.
                    get { return (FontProperty)this.fontProperty.Clone(); }
                    set
                    {
                        if (!this.fontProperty.Equals(value))
                        {
                            this.fontProperty = (FontProperty)value.Clone();

                            if (this.list.Count > 0)
                            {
                                Rectangle unionRect = this.SelectedBounds;
                                // A font change alters text widths and row height, so the full
                                // size and location are recomputed rather than just repainted.
                                this.CalculateBounds();
                                unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                                if(this.visible && this.Owner.visible)
                                    this.Parent.Invalidate(unionRect);
                            }

                            this.OnPropertyChanged("FontProperty");
                        }
                    }
                }

                /// <summary>
                /// 背景色取得・設定プロパティ
                /// </summary>
                public Color BackColor
                {
                    get { return this.backColor; }
                    set
                    {
                        // Colors are compared by ARGB value, so a named color and an unnamed color
                        // with the same components count as equal and cause no repaint. Colors do
                        // not affect layout, so only the current bounds are invalidated.
                        if (this.backColor.ToArgb() != value.ToArgb())
                        {
                            this.backColor = value;

                            if (this.list.Count > 0 && this.visible)
                            {
                                if (this.Owner.visible)
                                    this.Parent.Invalidate(this.SelectedBounds);
                            }

                            this.OnPropertyChanged("BackColor");
                        }
                    }
                }

                /// <summary>
                /// 文字の色取得・設定プロパティ
                /// </summary>
                public Color FontColor
                {
                    get { return this.fontColor; }
                    set
                    {
                        // As with BackColor, only an ARGB change counts, and only a repaint is
                        // needed.
                        if (this.fontColor.ToArgb() != value.ToArgb())
                        {
                            this.fontColor = value;

                            if (this.list.Count > 0 && this.visible)
                            {
                                if (this.Owner.visible)
                                    this.Parent.Invalidate(this.SelectedBounds);
                            }

                            this.OnPropertyChanged("FontColor");
                        }
                    }
                }

                /// <summary>
                /// 枠の色取得・設定プロパティ
                /// </summary>
                public Color FrameColor
                {
                    get { return this.frameColor; }
                    set
                    {
                        // The frame color changes only the border, so the existing bounds are
                        // repainted without recomputing the layout.
                        if (this.frameColor.ToArgb() != value.ToArgb())
                        {
                            this.frameColor = value;

                            if (this.list.Count > 0 && this.visible)
                            {
                                if (this.Owner.visible)
                                    this.Parent.Invalidate(this.SelectedBounds);
                            }

                            this.OnPropertyChanged("FrameColor");
                        }
                    }
                }

                /// <summary>
                /// 線の長さ取得・設定プロパティ
                /// </summary>
                public int LineLength
                {
                    get { return this.lineLength; }
                    set
                    {
                        // The line length adds to each entry's width, so the bounds are
                        // recomputed. In landscape the total width changes by the count of series
                        // times the difference.
                        if (this.lineLength != value)
                        {
                            this.lineLength = value;

                            if (this.list.Count > 0)
                            {
                                Rectangle unionRect = this.SelectedBounds;
                                this.CalculateBounds();
                                unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                                if(this.visible && this.Owner.visible)
                                    this.Parent.Invalidate(unionRect);
                            }

                            this.OnPropertyChanged("LineLength");
                        }
                    }
                }

                /// <summary>
                /// 凡例表示状態取得・設定プロパティ
                /// </summary>
                public bool Visible
                {
                    get { return this.visible; }
                    set
                    {
                        if (this.visible != value)
                        {
                            this.visible = value;

                            // Showing the legend always resets its placement to NorthEast and
                            // recomputes the location, which discards a position placed by
                            // UndoRedo_Move. The LocationType change is reported before Visible.
                            if (this.visible && this.locationType != Chart.LegendLocationType.NorthEast)
                            {
                                this.locationType = Chart.LegendLocationType.NorthEast;
                                this.CalculateLocation();
                                this.OnPropertyChanged("LocationType");
                            }

                            // Releaseの際も再描画
                            if (this.list.Count > 0)
                            {
                                if (this.Owner.visible)
                                    this.Parent.Invalidate(this.SelectedBounds);
                            }
                            this.OnPropertyChanged("Visible");
                        }
                    }
                }

                // プロパティ
                private Chart.LegendLocationType locationType = Chart.LegendLocationType.NorthEast;
                /// <summary>
                /// New legends default to Arial 12 bold, white background, black text and frame, a
                /// 100-unit sample line, and visible. The orientation starts at the enum's zero
                /// value.
                /// </summary>
                private FontProperty fontProperty = new FontProperty("Arial", 12, FontStyle.Bold);
                private Color backColor = Color.White;
                private Color fontColor = Color.Black;
                private Color frameColor = Color.Black;
                private int lineLength = 100;
                private bool visible = true;

                // その他
                private List<SeriesInformation> list = new List<SeriesInformation>();

                private Point ptMouse = Point.Empty;
                private Chart.LegendOrientation orientation;
                private bool bMoving;

                public Legend(PlotPanel _parent, DrawPanel _owner) : base(_parent, _owner)
                {
                    // One handler receives both the owner's location and size changes, so the
                    // legend can follow the owner's bounds either way.
                    this.Owner.LocationChanged += new EventHandler<SDAClass.LocationChangedEventArgs>(this.DrawPanel_BoundsChanged);
                    this.Owner.SizeChanged += new EventHandler<SizeChangedEventArgs>(this.DrawPanel_BoundsChanged);
                }

                #region パブリックメソッド

                /// <summary>
                /// 描画内容を設定します。
                /// </summary>
                /// <param name="informations">設定に使用するSeriesInformation型配列を指定します。</param>
                public void SetContext(SeriesInformation[] informations)
                {
                    // The list is rebuilt from the array in order. Bounds are always recomputed
                    // afterwards, including for an empty array, which yields Size.Empty at
                    // Point.Empty.
                    this.list.Clear();

                    foreach (SeriesInformation information in informations)
                        this.list.Add(information);

                    Rectangle unionRect = this.SelectedBounds;
                    this.CalculateBounds();
                    unionRect = Rectangle.Union(unionRect, this.SelectedBounds);

                    if(this.visible && this.Owner.visible)
                        this.Parent.Invalidate(unionRect);
                }

                /// <summary>
                /// 指定した位置に凡例を移動させます。
                /// </summary>
                /// <param name="_centerLocation">移動後の中央座標を指定します。</param>
                public void UndoRedo_Move(Point _centerLocation)
                {
                    // The center is converted to a top-left corner with integer halving. Example:
                    // center (200, 100) with size 121x45 gives (200 - 60, 100 - 22) = (140, 78).
                    Point ptLocation = new Point(_centerLocation.X - this.Size.Width / 2,
                                                 _centerLocation.Y - this.Size.Height / 2);

                    this.Location = ptLocation;

                    // Switching to None keeps later bound recalculations from snapping the legend
                    // back to a preset place. No undo entry is saved here, so replaying a move
                    // does not record a new one.
                    if (this.locationType != Chart.LegendLocationType.None)
                    {
                        this.locationType = Chart.LegendLocationType.None;
                        this.OnPropertyChanged("LocationType");
                    }
                }

                #endregion

                #region プライベートメソッド

                /// <summary>
                /// 枠のサイズを計算して求めます。
                /// </summary>
                private void CalculateBounds()
                {
                    // The size must be set before CalculateLocation runs, because most placement
                    // formulas use this.Size.
                    using (Graphics grfx = this.Parent.CreateGraphics())
                    {
                        this.Size = this.CalculateSize(grfx);
                    }

                    this.CalculateLocation();
                }

                /// <summary>
                /// 枠のサイズを算出して取得します。
                /// </summary>
                private Size CalculateSize(Graphics grfx)
                {
                    // An empty list gives an empty size, which OnPaint treats as nothing to draw.
                    if (this.list.Count == 0)
                        return Size.Empty;

                    Size size;

                    using (Font font = this.fontProperty.GetFont())
                    {
                        // The font's line height is divided by PageScale and rounded up, giving
                        // the text row height in the same units as the layout.
                        int nLabelHeight = (int)Math.Ceiling((double)font.GetHeight(grfx) / grfx.PageScale);

                        int nHeight = nLabelHeight;

                        int nMaxWidth = 0;

                        int nMaxLength = 0;
                        int nSumLength = 0;

                        #region 長さを調べる
                        float fltPageScale = grfx.PageScale;
                        // Names are measured at PageScale 1 and divided by the saved scale, the
                        // same conversion Draw uses, so layout and painting agree on each name's
                        // width.
                        grfx.PageScale = 1;

                        foreach (SeriesInformation information in this.list)
                        {
                            if (information.Width > nMaxWidth)
                                nMaxWidth = information.Width;

                            int nLen = (int)Math.Ceiling((double)grfx.MeasureString(information.Name, font).Width / fltPageScale);

                            nSumLength += nLen;
                            if (nLen > nMaxLength)
                                nMaxLength = nLen;
                        }

                        grfx.PageScale = fltPageScale;
                        #endregion

                        // A row is as tall as the larger of the text height and the widest series
                        // pen, so thick sample lines fit in their row.
                        if (nMaxWidth > nLabelHeight)
                            nHeight = nMaxWidth;

                        if (this.orientation == Chart.LegendOrientation.Portrait)        // 縦に並べる
                            size = new Size(
                                4 + nMaxLength + 2 + this.lineLength + 4,
                                4 + (this.list.Count * (nHeight + 2)) - 2 + 4
                            );
                        else                                                 // 横に並べる
                            size = new Size(
                                4 + nSumLength + (this.list.Count * (2 + this.lineLength + 2)) - 2 + 4,
                                4 + nHeight + 4
                            );
                    }

                    return size;
                }

                /// <summary>
                /// 位置情報を設定します。
                /// </summary>
                private void CalculateLocation()
                {
                    // With no series the legend collapses to the origin and no placement rule
                    // applies.
                    if (this.list.Count == 0)
                    {
                        this.Location = Point.Empty;
                        return;
                    }

                    // Outside placements clear the owner's titles, scales and axis labels. Inside
                    // placements keep a 10-unit inset from the owner's edges. None and any value
                    // without a case leave the location unchanged.
                    switch (this.locationType)
                    {
                        case Chart.LegendLocationType.NorthOutside:                                     // 外：上
                            // The legend is centered horizontally over the owner and stacked above
                            // the title label, with a 4-unit gap and the TitleToChartSpace
                            // spacing.
                            this.Location =
                            new Point(this.Owner.location.X + (this.Owner.size.Width - this.Size.Width) / 2,
                                      this.Owner.location.Y - TitleToChartSpace - this.Owner.labelTitle.Size.Height - 4 - this.Size.Height);
                            break;

                        case Chart.LegendLocationType.NorthWestOutside:                                 // 外：左上
                            // Left-side outside placements subtract the Y-scale spacing, the
                            // widest Y-scale text, the Y-label spacing, the Y label's width, a
                            // 4-unit gap and the legend's own width, so the legend sits left of
                            // the Y axis label.
                            this.Location =
                            new Point(this.Owner.location.X - ScaleYToChartSpace - this.Owner.maxLenScaleY - LabelYToSacleYSpace - this.Owner.labelY.Size.Width - 4 - this.Size.Width,
                                      this.Owner.location.Y + 10);
                            break;

                        case Chart.LegendLocationType.WestOutside:                                      // 外：左
                            this.Location =
                            new Point(this.Owner.location.X - ScaleYToChartSpace - this.Owner.maxLenScaleY - LabelYToSacleYSpace - this.Owner.labelY.Size.Width - 4 - this.Size.Width,
                                      this.Owner.location.Y + (this.Owner.size.Height - this.Size.Height) / 2);
                            break;

                        case Chart.LegendLocationType.SouthWestOutside:                                 // 外：左下
                            this.Location =
                            new Point(this.Owner.location.X - ScaleYToChartSpace - this.Owner.maxLenScaleY - LabelYToSacleYSpace - this.Owner.labelY.Size.Width - 4 - this.Size.Width,
                                      this.Owner.Bounds.Bottom - this.Size.Height - 10);
                            break;

                        case Chart.LegendLocationType.NorthEastOutside:                                 // 外：右上
                            // Right-side outside placements start 5 units past the owner's right
                            // edge.
                            this.Location =
                            new Point(this.Owner.Bounds.Right + 6 - 1,
                                      this.Owner.location.Y + 10);
                            break;

                        case Chart.LegendLocationType.EastOutside:                                      // 外：右
                            this.Location =
                            new Point(this.Owner.Bounds.Right + 6 - 1,
                                      this.Owner.location.Y + (this.Owner.size.Height - this.Size.Height) / 2);
                            break;

                        case Chart.LegendLocationType.SouthEastOutside:                                 // 外：右下
                            this.Location =
                            new Point(this.Owner.Bounds.Right + 6 - 1,
                                      this.Owner.Bounds.Bottom - this.Size.Height - 10);
                            break;

                        case Chart.LegendLocationType.SouthOutside:                                     // 外：下
                            // Below the chart, the gap to the X scale is ChartToScaleXSpace or
                            // ceil(1 + half the scale font height), whichever is larger. The scale
                            // text height, the label spacing, the X label's height and 4 are then
                            // added. Example: font height 15 gives ceil(8.5) = 9, which is used if
                            // it exceeds ChartToScaleXSpace.
                            using (Font font = this.Owner.chart.ScaleFontProperty.GetFont())
                            {
                                int nInterval = ChartToScaleXSpace;
                                double dblValue = Math.Ceiling(1d + font.GetHeight() / 2d);
                                if (nInterval < dblValue) nInterval = (int)dblValue;

                                this.Location = new Point(this.Owner.location.X + (this.Owner.size.Width - this.Size.Width) / 2,
                                                this.Owner.Bounds.Bottom + nInterval + font.Height + ScaleXToLabelXSpace +
                                                this.Owner.labelX.Size.Height + 4);
                            }
                            break;

                        case Chart.LegendLocationType.NorthWest:                                        // 内：左上
                            // Inside placements use the same 10-unit inset, and the middle
                            // positions center on the owner's width or height with integer
                            // halving.
                            this.Location =
                            new Point(this.Owner.location.X + 10,
                                      this.Owner.location.Y + 10);
                            break;

                        case Chart.LegendLocationType.North:                                            // 内：上
                            this.Location =
                            new Point(this.Owner.location.X + (this.Owner.size.Width - this.Size.Width) / 2,
                                      this.Owner.location.Y + 10);
                            break;

                        case Chart.LegendLocationType.NorthEast:                                        // 内：右上
                            this.Location =
                            new Point(this.Owner.Bounds.Right - 10 - this.Size.Width,
                                      this.Owner.location.Y + 10);
                            break;

                        case Chart.LegendLocationType.West:                                             // 内：左
                            this.Location =
                            new Point(this.Owner.location.X + 10,
                                      this.Owner.location.Y + (this.Owner.size.Height - this.Size.Height) / 2);
                            break;

                        case Chart.LegendLocationType.East:                                             // 内：右
                            this.Location =
                            new Point(this.Owner.Bounds.Right - 10 - this.Size.Width,
                                      this.Owner.location.Y + (this.Owner.size.Height - this.Size.Height) / 2);
                            break;

                        case Chart.LegendLocationType.SouthWest:                                        // 内：左下
                            this.Location =
                            new Point(this.Owner.location.X + 10,
                                      this.Owner.Bounds.Bottom - 10 - this.Size.Height);
                            break;

                        case Chart.LegendLocationType.South:                                            // 内：下
                            this.Location =
                            new Point(this.Owner.location.X + (this.Owner.size.Width - this.Size.Width) / 2,
                                      this.Owner.Bounds.Bottom - 10 - this.Size.Height);
                            break;

                        case Chart.LegendLocationType.SouthEast:                                        // 内：右下
                            this.Location =
                            new Point(this.Owner.Bounds.Right - 10 - this.Size.Width,
                                      this.Owner.Bounds.Bottom - 10 - this.Size.Height);
                            break;
                    }
                }

                /// <summary>
                /// 凡例を描画します。
                /// </summary>
                /// <param name="grfx">描画面</param>
                /// <param name="realBounds">実際に描画する枠</param>
                private void Draw(Graphics grfx, Rectangle realBounds)
                {
                    // 背景描画
                    Rectangle rctTmp = realBounds;
                    // The rectangle is made relative to Location, as in VerticalLabel.Draw, so
                    // painting starts at the legend's own origin.
                    rctTmp.X -= this.Location.X;
                    rctTmp.Y -= this.Location.Y;

                    using (Brush brsh = new SolidBrush(this.backColor))
                    {
                        grfx.FillRectangle(brsh, rctTmp);
                    }

                    // 凡例フォントを生成する
                    Font fontLegend = this.fontProperty.GetFont();

                    // 凡例を描画する
                    {
                        using (Brush brshFont = new SolidBrush(this.fontColor))                // メモリリーク対策
                        {
                            using (StringFormat sf = new StringFormat())
                            {
                                // Names are left-aligned and vertically centered in their cells.
                                // The legend font created above is disposed after this block,
                                // before the frame is drawn.
                                sf.LineAlignment = StringAlignment.Center;
                                sf.Alignment = StringAlignment.Near;

                                #region 長さを調べる

                                // The measurement repeats the one in CalculateSize so the painted
                                // layout matches the computed size. at_nLength keeps each name's
                                // own width for the landscape layout.
                                int nMaxWidth = 0;
                                int[] at_nLength = new int[this.list.Count];
                                int nMaxLength = 0;

                                float fltPageScale = grfx.PageScale;
                                grfx.PageScale = 1;

                                int nIndex = 0;
                                foreach (SeriesInformation information in this.list)
                                {
                                    if (information.Width > nMaxWidth)
                                        nMaxWidth = information.Width;

                                    int nLen = (int)Math.Ceiling((double)grfx.MeasureString(information.Name, fontLegend).Width / fltPageScale);
                                    at_nLength[nIndex] = nLen;

                                    if (nLen > nMaxLength)
                                        nMaxLength = nLen;

                                    nIndex++;
                                }

                                grfx.PageScale = fltPageScale;

                                #endregion

                                // The same rounded-up, scale-divided height as in CalculateSize
                                // sets each text cell's height.
                                int nLabelHeight = (int)Math.Ceiling((double)fontLegend.GetHeight(grfx) / grfx.PageScale);

                                if (this.orientation == Chart.LegendOrientation.Portrait)        // 縦に並べる
                                {
                                    int nHeight = nLabelHeight;
                                    int nOfsY = 0;

                                    // 一番幅の広い図形に基づいて高さを再設定
                                    if (nMaxWidth > nLabelHeight)
                                    {
                                        nHeight = nMaxWidth;
                                        nOfsY = (nMaxWidth - nLabelHeight) / 2;
                                    }

                                    // The line column starts after the longest name plus a 2-unit
                                    // gap, so all sample lines align in portrait. The -1 makes the
                                    // inclusive endpoints span lineLength units.
                                    int nLineLeft = rctTmp.Left + 4 + nMaxLength + 2;
                                    int nLineRight = nLineLeft + this.lineLength - 1;

                                    // 行毎に文字と線をスケールにセットして描画
                                    for (int i = 0; i < this.list.Count; i++)
                                    {
                                        SeriesInformation information = this.list[i];

                                        using (Pen pen = new Pen(information.Color, information.Width))
                                        {
                                            pen.DashStyle = information.Style;

                                            // Custom dash values are multiplied by the pen width
                                            // when drawn, so dividing the preset pattern by Width
                                            // keeps dash and gap lengths the same as for a 1-wide
                                            // pen.
                                            if (information.Style != System.Drawing.Drawing2D.DashStyle.Solid)
                                            {
                                                float[] DashPattern = pen.DashPattern;
                                                for (int j = 0; j < DashPattern.Length; j++)
                                                    DashPattern[j] /= pen.Width;

                                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                                                pen.DashPattern = DashPattern;
                                            }

                                            #region 描画面に対するこれら2つの操作の順番を変更してはならない。

                                            // Each row starts after the 4-unit margin at a pitch
                                            // of row height + 2, the same pitch CalculateSize
                                            // uses.
                                            int nLineTop = rctTmp.Top + 4 + (i * (nHeight + 2));
                                            Rectangle rctLabel = new Rectangle(rctTmp.Left + 4, nLineTop + nOfsY, nMaxLength, nLabelHeight);

                                            grfx.DrawString(information.Name, fontLegend, brshFont, rctLabel, sf);

                                            // 行の中央
                                            if (nLabelHeight >= information.Width)
                                                nLineTop += ((nLabelHeight - information.Width) / 2) + (information.Width / 2);
                                            else
                                                nLineTop += ((nHeight - information.Width) / 2) + (information.Width / 2);

                                            grfx.DrawLine(pen, nLineLeft, nLineTop, nLineRight, nLineTop);

                                            #endregion
                                        }
                                    }
                                }
                                else                                     // 横に並べる
                                {
                                    // In landscape every name is centered vertically in the full
                                    // legend height. Example: height 27, text 19 gives a top of 4.
                                    int nOfsY = rctTmp.Top + (realBounds.Height - nLabelHeight) / 2;

                                    int nLineLeft = rctTmp.Left + 4;
                                    int nLen;
                                    int nNextOfs;
                                    int nLineOfsY;
                                    int nLineRight;
                                    for (int i = 0; i < this.list.Count; i++)
                                    {
                                        SeriesInformation information = this.list[i];

                                        // Each entry advances by its own name width + 2 + line
                                        // length + 2, matching the per-entry term in
                                        // CalculateSize.
                                        nNextOfs = at_nLength[i] + 2 + this.lineLength + 2;

                                        using (Pen pen = new Pen(information.Color, information.Width))
                                        {
                                            pen.DashStyle = information.Style;

                                            if (information.Style != System.Drawing.Drawing2D.DashStyle.Solid)
                                            {
                                                float[] DashPattern = pen.DashPattern;
                                                for (int j = 0; j < DashPattern.Length; j++)
                                                    DashPattern[j] /= pen.Width;

                                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                                                pen.DashPattern = DashPattern;
                                            }

                                            #region 描画面に対するこれら2つの操作の順番を変更してはならない。

                                            Rectangle rctLabel = new Rectangle(nLineLeft, nOfsY, at_nLength[i], nLabelHeight);

                                            grfx.DrawString(information.Name, fontLegend, brshFont, rctLabel, sf);

                                            // 右隣に線表示
                                            nLineOfsY = rctTmp.Top + ((realBounds.Height - information.Width) / 2) + (information.Width / 2);

                                            // The line begins 2 units after this entry's name, and
                                            // nLineLeft then moves to the next entry.
                                            nLen = nLineLeft + at_nLength[i] + 2;
                                            nLineRight = nLen + this.lineLength - 1;

                                            grfx.DrawLine(pen, nLen, nLineOfsY, nLineRight, nLineOfsY);
                                            nLineLeft += nNextOfs;

                                            #endregion
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // 凡例フォントを破棄する
                    fontLegend.Dispose();

                    // 枠描画
                    using (Pen pen = new Pen(this.frameColor))
                    {
                        // The frame starts at the relative origin and is one unit smaller than the
                        // bounds, because a 1-wide outline extends one unit past its rectangle.
                        grfx.DrawRectangle(pen, new Rectangle(rctTmp.Location, new Size(realBounds.Width - 1, realBounds.Height - 1)));
                    }
                }

                #endregion

                #region オーバーライド用メソッド

                /// <summary>コントロールを描画します。</summary>
                public override void  OnPaint(Graphics grfx)
                {
                    base.OnPaint(grfx);

                    // Nothing is drawn while hidden or while there are no series, since the size
                    // is then empty.
                    if (!this.visible || this.Size == Size.Empty)
                        return;

                    this.Draw(grfx, this.Bounds);
                }

                #endregion
            }

            /// <summary>ベースとなるラベル</summary>
            private abstract partial class BasedLabel : VirtualControl
            {
                /// <summary>
                /// 背景色取得・設定プロパティ
                /// </summary>
                public Color BackColor
                {
                    get { return this.backColor; }
                    set
                    {
                        // Comparing by ARGB avoids a repaint when only the color's name differs.
                        // Unlike Legend, labels repaint whenever the owner is visible.
                        if (this.backColor.ToArgb() != value.ToArgb())
                        {
                            this.backColor = value;

                            if(this.Owner.visible)
                                this.Parent.Invalidate(this.SelectedBounds);

                            this.OnPropertyChanged("BackColor");
                        }
                    }
                }

                /// <summary>
                /// 文字の色取得・設定プロパティ
                /// </summary>
                public Color ForeColor
                {
                    get { return this.foreColor; }
                    set
                    {
                        if (this.foreColor.ToArgb() != value.ToArgb())
                        {
                            // The same ARGB comparison applies; a text color change needs only a
                            // repaint.
                            this.foreColor = value;

                            if (this.Owner.visible)
                                this.Parent.Invalidate(this.SelectedBounds);

                            this.OnPropertyChanged("ForeColor");
                        }
                    }
                }

                // プロパティ
                private string text = string.Empty;
                private FontProperty fontProperty = new FontProperty("Arial", 12, FontStyle.Bold);
                private Color frameColor = Color.Transparent;
                private Color backColor = Color.Transparent;
                private Color foreColor = Color.Black;

                // その他
                private Point ptMouse = Point.Empty;

                /// <summary>
                /// The label follows the owner through both events. The size handler does nothing
                /// here and is overridden by VerticalLabel.
                /// </summary>
                public BasedLabel(PlotPanel _parent, DrawPanel _owner) : base(_parent, _owner)
                {
                    this.Owner.LocationChanged += new EventHandler<SDAClass.LocationChangedEventArgs>(this.DrawPanel_LocationChanged);
                    this.Owner.SizeChanged += new EventHandler<SizeChangedEventArgs>(this.DrawPanel_SizeChanged);
                }

                #region オーバーライド用メソッド

                /// <summary>
                /// OnSizeChangedで呼ばれ、コントロールのがリサイズ後にサイズ変更のイベントを発生させます。
                /// </summary>
                /// <param name="e">variableのOldSize変数とNewSize変数を含むSizeChangedEventArgsオブジェクト。</param>
                protected virtual void OnResize(SizeChangedEventArgs e)
                {
                }

                /// <summary>サイズを再算出します。</summary>
                private void UpdateSize()
                {
                    // Size is assigned before OnResize is raised, so overrides see the new Size.
                    // The hook fires only when the recomputed size differs from the old one.
                    Size oldSize = this.Size;
                    this.Size = this.CalculateSize();

                    if (this.Size != oldSize)
                        this.OnResize(new SizeChangedEventArgs(oldSize, this.Size));
                }

                /// <summary>マウスの左ボタンが押されているときの移動を設定します。</summary>
                public override void OnMouseDown(MouseEventArgs e)
                {
                    // The pointer is stored in screen coordinates. e.Location is relative to the
                    // label, so adding Location gives the parent's client point, and the deltas
                    // stay valid while the label itself moves.
                    base.OnMouseDown(e);

                    Cursor.Current = Cursors.SizeAll;
                    this.ptMouse = this.Parent.PointToScreen(new Point(e.Location.X + this.Location.X, e.Location.Y + this.Location.Y));
                }

                /// <summary>マウスの左ボタンが押されているときの移動中の処理を設定します。</summary>
                public override void OnMouseMove(MouseEventArgs e)
                {
                    base.OnMouseMove(e);

                    // Moves happen only while the control holds capture, that is, while a drag
                    // started in OnMouseDown is still in progress.
                    if (this.Capture)
                    {
                        Cursor.Current = Cursors.SizeAll;

                        Point ptTmp = this.Parent.PointToScreen(new Point(e.Location.X + this.Location.X, e.Location.Y + this.Location.Y));
                        // The label moves by the pointer's screen delta since the last event.
                        // Example: a pointer going from (500, 300) to (507, 296) moves the label
                        // by (+7, -4).
                        this.Location = new Point(
                                        this.Location.X + (ptTmp.X - this.ptMouse.X),
                                        this.Location.Y + (ptTmp.Y - this.ptMouse.Y)
                                    );

                        // The reference point is updated so each move applies only the new motion,
                        // not the total since the press.
                        this.ptMouse = ptTmp;
                    }
                }

                #endregion

                #region イベントハンドラ

                /// <summary>graph移動時に、graph内のLocalも移動させます</summary>
                private void DrawPanel_LocationChanged(object sender, SDAClass.LocationChangedEventArgs e)
                {
                    // The label moves by the owner's own displacement, keeping its offset from the
                    // owner. Example: the owner going from (50, 40) to (70, 40) moves the label 20
                    // units right.
                    this.Location = new System.Drawing.Point(
                                        this.Location.X + (e.NewLocation.X - e.OldLocation.X),
                                        this.Location.Y + (e.NewLocation.Y - e.OldLocation.Y)
                                    );
                }

                /// <summary>サイズ変更時に呼び出されます。</summary>
                protected virtual void DrawPanel_SizeChanged(object sender, SizeChangedEventArgs e)
                {
                }
                #endregion
            }
        }
    }
}
