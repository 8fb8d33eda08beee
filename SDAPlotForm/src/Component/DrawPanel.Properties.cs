/*
 * Sets up a DrawPanel from a Chart and manages its position, size, parent and selection. The
 * constructor copies the chart's settings once into fields, labels and the legend; after that,
 * each change reaches the panel through a write-only forwarding setter. Location and Size rebuild
 * Bounds on every change, and their visible-only paths recompute scales, reinitialize the chart or
 * repaint the PlotPanel. The panel follows its PlotPanel's Resize event to scale its position and
 * size proportionally. The Parent setter moves that subscription, the labels, the legend and every
 * data cursor to the new owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using EUClass;
using SDAClass;

namespace SDAPlotForm.Component
{
    public partial class PlotPanel : System.Windows.Forms.UserControl, SDAInterface.ILanguage
    {
        public partial class DrawPanel : IDisposable
        {
            /// <summary>
            /// 位置變更時
            /// </summary>
            public event EventHandler<LocationChangedEventArgs> LocationChanged;
            /// <summary>
            /// 大小變更時
            /// </summary>
            public event EventHandler<SizeChangedEventArgs> SizeChanged;
            /// <summary>
            /// 選取的物件變更時
            /// </summary>
            public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;

            private bool bCapture;                  //滑鼠是否由此面板擷取
            private bool bCaptureChart;             //擷取滑鼠的是圖表本身(不是標籤、圖例、資料游標)
            private VirtualControl captureControl;  //擷取滑鼠的虛擬控制項
            private DataCursorStyle dataCursorStyle;    //新資料游標的數值顯示位置
            private Dictionary<Series, GraphicsPath> dictSeries = new Dictionary<Series, GraphicsPath>();   //各曲線的繪圖路徑
            private Point ptMouse;                  //上一次滑鼠的螢幕座標
            private ResizeDirection resizeDirection;
            /// <summary>
            /// Copies of the chart's scale color and its grid and box switches. The constructor
            /// fills them and the forwarding setters further down replace them.
            /// </summary>
            private Color scaleColor;
            private bool bDrawGridLineX;
            private bool bDrawGridLineY;
            private bool bDrawBoxLine;

            /// <summary>
            /// 建構子: 依圖表的屬性建立標籤與圖例
            /// </summary>
            public DrawPanel(uint _identify, PlotPanel _parent, Chart _chart)
            {
                // The identifier, parent and chart are stored first because the label, legend and
                // Resize wiring below all use parent or chart.
                identify = _identify;
                parent = _parent;
                chart = _chart;
                listLabel = new List<BasedLabel>();
                listDataCursor = new List<DataCursor>();
                localScaleX = 1.0;
                localScaleY = 1.0;
                // SizeChanged is handled by the panel itself so that Bounds is refreshed whenever
                // that event is raised.
                SizeChanged += DrawPanel_SizeChanged;

                // The scale font and drawing settings are assigned to fields directly, not through
                // the setters below. Construction therefore neither recomputes scales nor
                // invalidates the parent.
                scaleFontProperty = chart.ScaleFontProperty;
                backColor = chart.BackColor;
                scaleColor = chart.ScaleColor;
                bDrawGridLineX = chart.DrawGridLineX;
                bDrawGridLineY = chart.DrawGridLineY;
                bDrawBoxLine = chart.DrawBoxLine;
                bReverseX = chart.IsReverseX;
                bReverseY = chart.IsReverseY;

                // The labels and the legend must be created before the forwarding setters that
                // follow, because each of those setters dereferences them.
                labelX = new HorizontalLabel(parent, this, HorizontalLabel.HorizontalLabelType.X);
                labelY = new VerticalLabel(parent, this);
                labelTitle = new HorizontalLabel(parent, this, HorizontalLabel.HorizontalLabelType.Title);
                TextLabelX = chart.DescriptionX;
                TextLabelY = chart.DescriptionY;
                TextLabelTitle = chart.Title;
                FontPropertyLabelX = chart.XAxisFontProperty;
                FontPropertyLabelY = chart.YAxisFontProperty;
                FontPropertyLabelTitle = chart.TitleFontProperty;
                BackColorLabelX = chart.XAxisBackColor;
                FrameColorLabelX = chart.XAxisFrameColor;
                ForeColorLabelX = chart.XAxisForeColor;
                BackColorLabelY = chart.YAxisBackColor;
                FrameColorLabelY = chart.YAxisFrameColor;
                ForeColorLabelY = chart.YAxisForeColor;
                BackColorLabelTitle = chart.TitleBackColor;
                FrameColorLabelTitle = chart.TitleFrameColor;
                ForeColorLabelTitle = chart.TitleForeColor;

                legend = new Legend(parent, this);
                ShowLegend = chart.ShowLegend;
                LegendOrientationType = chart.LegendOrientationType;
                LegendFontProperty = chart.LegendFontProperty;
                LegendBackColor = chart.LegendBackColor;
                LegendFontColor = chart.LegendFontColor;
                LegendFrameColor = chart.LegendFrameColor;
                LegendLineLength = chart.LegendLineLength;
                // Subscribed only after the initial legend values are applied, so
                // legend_PropertyChanged does not see those assignments.
                legend.PropertyChanged += legend_PropertyChanged;

                // Resize is followed so the panel scales with its PlotPanel. The Parent setter
                // moves this subscription when the panel changes owner.
                parent.Resize += parent_Resize;
            }

            #region 屬性
            /// <summary>圖表區左上角在PlotPanel的位置</summary>
            public Point Location
            {
                get { return location; }
                set
                {
                    // Assigning the current point does nothing: no event is raised and nothing is
                    // repainted.
                    if (location != value)
                    {
                        Point oldLocation = location;
                        location = value;
                        // Bounds is rebuilt before LocationChanged is raised, so listeners already
                        // see the new rectangle.
                        Bounds = new Rectangle(location, size);
                        OnLocationChanged(new LocationChangedEventArgs(oldLocation, location));
                        if (visible)
                        {
                            parent.Invalidate();
                        }
                    }
                }
            }

            /// <summary>圖表區的大小; 版面配置完成後變更大小會重新計算刻度(保留局部縮放)</summary>
            public Size Size
            {
                get { return size; }
                set
                {
                    if (size != value)
                    {
                        Size oldSize = size;
                        size = value;
                        Bounds = new Rectangle(location, size);
                        // Only a visible panel recomputes scales, and it passes the old size so
                        // the recalculation can compare it with the new one. A hidden panel just
                        // raises SizeChanged, and the handler here then refreshes Bounds.
                        if (visible)
                        {
                            ReCalulateScaleProperty_X(oldSize);
                            ReCalulateScaleProperty_Y(oldSize);
                            SizeChangedProcess(oldSize, size);
                        }
                        else
                        {
                            OnSizeChanged(new SizeChangedEventArgs(oldSize, size));
                        }
                    }
                }
            }

            /// <summary>所屬的PlotPanel (轉移狀態時改變)</summary>
            public PlotPanel Parent
            {
                get { return parent; }
                set
                {
                    // Detaching from the old PlotPanel first stops its resizes from rescaling this
                    // panel. The value must not be null, because the subscription two lines down
                    // dereferences it.
                    parent.Resize -= parent_Resize;
                    parent = value;
                    parent.Resize += parent_Resize;
                    // The labels, the legend and every data cursor follow the panel to the new
                    // parent.
                    labelX.Parent = labelY.Parent = labelTitle.Parent = legend.Parent = value;
                    foreach (DataCursor dc in listDataCursor)
                    {
                        dc.Parent = value;
                    }
                    // Fits the panel to the new parent at once. Example: with sizePlotPanel at
                    // 800x600 and a new parent of 400x300, both ratios are 0.5, so location (100,
                    // 60) becomes (50, 30).
                    parent_Resize(parent, EventArgs.Empty);
                }
            }

            /// <summary>滑鼠是否由此面板擷取</summary>
            public bool Capture
            {
                // A plain flag; setting it does not capture the mouse itself.
                get { return bCapture; }
                set { bCapture = value; }
            }

            /// <summary>以圖表區左上角為原點的矩形</summary>
            public Rectangle ClientRectangle
            {
                get { return new Rectangle(Point.Empty, size); }
            }

            /// <summary>選取的物件(Chart、Series、標籤或圖例), 變更時引發SelectedObjectChanged</summary>
            public object SelectedObject
            {
                get { return selectedObject; }
                set
                {
                    // The event fires on every assignment, even of the same object. It reports
                    // only the kind of selection, not the object.
                    selectedObject = value;
                    if (SelectedObjectChanged != null)
                    {
                        SelectedObjectChanged(this, new SelectedObjectChangedEventArgs(SelectedObjType));
                    }
                }
            }

            /// <summary>選取物件的種類</summary>
            public SelectedObjectType SelectedObjType
            {
                get
                {
                    // Chart, Series and Legend are matched by type and the three labels by
                    // reference. Anything else, null included, is None.
                    if (selectedObject is Chart) return SelectedObjectType.Chart;
                    if (selectedObject is Series) return SelectedObjectType.Series;
                    if (selectedObject is Legend) return SelectedObjectType.Legend;
                    if (selectedObject == labelX) return SelectedObjectType.LabelX;
                    if (selectedObject == labelY) return SelectedObjectType.LabelY;
                    if (selectedObject == labelTitle) return SelectedObjectType.LabelTitle;
                    return SelectedObjectType.None;
                }
            }

            /// <summary>選取曲線的畫筆屬性; 沒有選取曲線時為null</summary>
            public PenProperty SelectedSeriesPenProperty
            {
                get
                {
                    Series series = selectedObject as Series;
                    // A new PenProperty is built on each read from the series' line color, style
                    // and width. Editing the returned object does not change the series.
                    return series == null ? null : new PenProperty(series.LineColor, series.LineStyle, series.LineWidth);
                }
            }

            /// <summary>新資料游標的數值顯示位置</summary>
            public DataCursorStyle NewDataCursorStyle
            {
                get { return dataCursorStyle; }
                set { dataCursorStyle = value; }
            }

            /// <summary>下一次點選曲線時是否建立新的資料游標(否則移動目前的資料游標)</summary>
            public bool IsCreateNewDataCursor
            {
                get { return bCreateNewDataCursor; }
                set { bCreateNewDataCursor = value; }
            }
            #endregion

            #region 圖表屬性的傳遞
            /// <summary>
            /// Write-only pass-throughs: DrawPanel keeps nothing, and the label or legend holds the
            /// value.
            /// </summary>
            public string TextLabelX { set { labelX.Text = value; } }
            public string TextLabelY { set { labelY.Text = value; } }
            public string TextLabelTitle { set { labelTitle.Text = value; } }
            public FontProperty FontPropertyLabelX { set { labelX.FontProperty = value; } }
            public FontProperty FontPropertyLabelY { set { labelY.FontProperty = value; } }
            public FontProperty FontPropertyLabelTitle { set { labelTitle.FontProperty = value; } }
            public Color BackColorLabelX { set { labelX.BackColor = value; } }
            public Color FrameColorLabelX { set { labelX.FrameColor = value; } }
            public Color ForeColorLabelX { set { labelX.ForeColor = value; } }
            public Color BackColorLabelY { set { labelY.BackColor = value; } }
            public Color FrameColorLabelY { set { labelY.FrameColor = value; } }
            public Color ForeColorLabelY { set { labelY.ForeColor = value; } }
            public Color BackColorLabelTitle { set { labelTitle.BackColor = value; } }
            public Color FrameColorLabelTitle { set { labelTitle.FrameColor = value; } }
            public Color ForeColorLabelTitle { set { labelTitle.ForeColor = value; } }
            public bool ShowLegend { set { legend.Visible = value; } }
            public Chart.LegendOrientation LegendOrientationType { set { legend.Orientation = value; } }
            public Chart.LegendLocationType LegendLocationMode { set { legend.LocationType = value; } }
            public FontProperty LegendFontProperty { set { legend.FontProperty = value; } }
            public Color LegendBackColor { set { legend.BackColor = value; } }
            public Color LegendFontColor { set { legend.FontColor = value; } }
            public Color LegendFrameColor { set { legend.FrameColor = value; } }
            public int LegendLineLength { set { legend.LineLength = value; } }

            /// <summary>刻度字型: 刻度文字的寬度改變, 重新計算刻度</summary>
            public FontProperty ScaleFontProperty
            {
                set
                {
                    // Passing the current size as both the old and the new size recomputes scales
                    // for the new text width without an actual resize.
                    scaleFontProperty = value;
                    if (visible)
                    {
                        ReCalulateScaleProperty_X(size);
                        ReCalulateScaleProperty_Y(size);
                        SizeChangedProcess(size, size);
                    }
                }
            }

            /// <summary>
            /// These store the value and, while the panel is visible, invalidate an enlarged area
            /// around the chart.
            /// </summary>
            public Color BackColor { set { backColor = value; InvalidateChart(); } }
            public Color ScaleColor { set { scaleColor = value; InvalidateChart(); } }
            public bool DrawGridLineX { set { bDrawGridLineX = value; InvalidateChart(); } }
            public bool DrawGridLineY { set { bDrawGridLineY = value; InvalidateChart(); } }
            public bool DrawBoxLine { set { bDrawBoxLine = value; InvalidateChart(); } }

            /// <summary>X軸反向: 原點改變, 重新初始化圖表</summary>
            public bool IsReverseX
            {
                set
                {
                    // The flag is stored even while the panel is hidden; only a visible panel
                    // reinitializes and repaints at once.
                    bReverseX = value;
                    if (visible)
                    {
                        InitialChart();
                        parent.Invalidate();
                    }
                }
            }

            /// <summary>Y軸反向: 原點改變, 重新初始化圖表</summary>
            public bool IsReverseY
            {
                set
                {
                    bReverseY = value;
                    if (visible)
                    {
                        InitialChart();
                        parent.Invalidate();
                    }
                }
            }
            #endregion

            private void InvalidateChart()
            {
                if (visible)
                {
                    // Inflate grows each side by 100 pixels. Example: bounds (50, 40, 300, 200)
                    // become (-50, -60, 500, 400).
                    parent.Invalidate(Rectangle.Inflate(Bounds, 100, 100));
                }
            }

            /// <summary>
            /// 大小變更後(含刻度對齊時直接修改size)更新邊界框
            /// </summary>
            private void DrawPanel_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                Bounds = new Rectangle(location, size);
            }

            /// <summary>
            /// PlotPanel大小變更時, 依比例調整圖表區的位置與大小
            /// </summary>
            private void parent_Resize(object sender, EventArgs e)
            {
                Size newPanelSize = parent.ClientSize;
                // Hidden panels and a zero-size client area, such as a minimized form, are
                // skipped. This also keeps sizePlotPanel from being set to zero and later used as
                // a divisor.
                if (!visible || newPanelSize.Width <= 0 || newPanelSize.Height <= 0)
                {
                    return;
                }
                // The ratios compare the new client size with the last recorded one. Example:
                // going from 800x600 to 1000x600 gives rateX 1.25 and rateY 1, so a realSize of
                // 400x300 becomes 500x300 and a location x of 80 becomes 100.
                double rateX = newPanelSize.Width / (double)sizePlotPanel.Width;
                double rateY = newPanelSize.Height / (double)sizePlotPanel.Height;
                sizePlotPanel = newPanelSize;
                // Each side is kept to at least 3 pixels, so repeated shrinking never reaches
                // zero.
                Size newSize = new Size(Math.Max(3, (int)Math.Round(realSize.Width * rateX)), Math.Max(3, (int)Math.Round(realSize.Height * rateY)));
                Location = new Point((int)Math.Round(location.X * rateX), (int)Math.Round(location.Y * rateY));
                Size = newSize;
                // realSize takes the computed target, not size, so the next resize scales from it
                // even if the Size setter's processing leaves size different.
                realSize = newSize;
            }
        }
    }
}
