/*
 * A Windows Forms control that plots the sampled values of the channels in its channel collection
 * as an oscilloscope trace. The Y grid comes from YScale and ZeroOffset, and the X spacing comes
 * from TimeScale and Sampling. Property setters, resizing and mouse handlers update the shared
 * layout fields (zeroPosition, dataSpacing, cursor offsets, screenScrollValue) and then
 * invalidate. Draw then renders from that state, both for painting on screen and for image export.
 * Two draggable a/b cursors write values or times into an embedded ChartCursor. Save and Open move
 * data as .osc binary or .txt text, and act only while Stop is true.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using SDAControl;
using SDAInterface;
using Language = EUClass.Language;

namespace Oscilloscope
{
	public partial class OscilloscopeScreen : ContainerControl, ILanguage
	{
		/// <summary>
		/// Pixel distance between major grid lines. It is also the pixel size of one YScale step
		/// and one TimeScale step, so a value v is drawn v*50/YScale pixels from the zero line.
		/// </summary>
		private const Int32 GridSpacing = 50;
		/// <summary>
		/// Pixel pitch of the short tick marks along the bottom edge and the left plot margin,
		/// giving five ticks per major cell.
		/// </summary>
		private const Int32 SmallGridSpacing = 10;
		/// <summary>
		/// Length in pixels of those tick marks.
		/// </summary>
		private const Int32 SmallGridLineLength = 5;
		#region 語系化
		#region 游標圖示
		/// <summary>
		/// Drag-scroll pointer, built once by the static constructor and shown while the trace is
		/// being dragged or while a drag scroll is starting.
		/// </summary>
		public static Cursor CursorMoveHand;
		#endregion 游標圖示
		/// <summary>
		/// Localized labels and messages, each replaced by LanguageChanged and read by the property
		/// descriptors, message boxes and FormatTime. Because they are static, a language change
		/// affects every screen instance at once.
		/// </summary>
		public static String strBorderStyle = "邊框樣式";
		public static String strBorderStyleDescription = "設定邊框3D樣式。";
		public static String strScreenStyle = "畫面屬性";
		public static String strScreenStyleDescription = "設定畫面屬性。";
		public static String strSampling = "取樣時間";
		public static String strZeroOffset = "原點偏移量";
		public static String strZeroOffsetDescription = "設定原點偏移量(正值往上移動，負值往下移動)。";
		public static String strYScale = "Y軸刻度";
		public static String strYScaleDescription = "設定Y軸每格所代表的數值。";
		public static String strTimeScale = "時間刻度";
		public static String strTimeScaleDescription = "設定X軸每格所代表的時間長度(單位為ms)。";
		public static String strShowCursor = "游標";
		public static String strShowCursorDescription = "是否要顯示游標？";
		public static String strCursorMode = "游標類型";
		public static String strCursorModeDescription = "選擇游標類型。";
		public static String strCursorLink = "游標連結";
		public static String strCursorLinkDescription = "設定游標是否連結，若選擇連結，當移動a游標，b游標也會跟著移動。";
		public static String strDay = "天";
		public static String strHour = "時";
		public static String strMinutes = "分";
		public static String strSec = "秒";
		public static String strMessageTitle = "示波器";
		public static String strSaveFailedForExtensionError = "儲存失敗!因為所輸入的副檔名無效!";
		public static String strSaveFinished = "儲存完成!";
		public static String strQuestionBeforeOpen = "讀取檔案之前會先清除畫面，確定要讀取檔案嗎？";
		public static String strOpenFinished = "讀取完成!";
		public static String strOpenFailedForSamplingError = "讀取失敗!因為無法得到取樣時間或是取樣時間小於或等於0或是設定過大。";
		public static String strOpenFailedForRecordLengthError = "讀取失敗!因為無法得到紀錄長度或是紀錄長度小於或等於0或是設定過大。";
		public static String strOpenFailedForChannelCountError = "讀取失敗!因為無法得到通道數或是通道數小於或等於0或是設定過大。";
		public static String strOpenFailedForChannelDescriptionError = "讀取失敗!因為正確得到所有通道的說明。";
		public static String strOpenFailedForDataError = "讀取失敗!因為檔案資料內容有錯誤。";
		public static String strRecordLength = "紀錄長度";
		public static String strChannelNumber = "通道數";
		#endregion 語系化
		/// <summary>
		/// Runs once per type, before any instance exists, so MouseMove and MouseDown can assign
		/// CursorMoveHand without a null check. The H_MOVE resource is cast straight to byte[] and
		/// wrapped in a stream, and the stream is closed once the Cursor has been constructed.
		/// </summary>
		static OscilloscopeScreen()
		{
			#region 游標圖示
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OscilloscopeScreen));
			System.IO.MemoryStream stream = new System.IO.MemoryStream((byte[])(resources.GetObject("H_MOVE")));
			CursorMoveHand = new System.Windows.Forms.Cursor(stream);
			stream.Close();
			stream.Dispose();
			#endregion 游標圖示
		}
		/// <summary>
		/// Lock taken only by the time branch of SetCursorContext, so that its multi-step readout
		/// computation is not interleaved between threads.
		/// </summary>
		private readonly Object syncRoot = new Object();
		/// <summary>
		/// Backing delegate for the PropertyChanged event. Its add and remove accessors are
		/// synchronized, and OnPropertyChanged copies it before invoking.
		/// </summary>
		private PropertyChangedEventHandler propertyChangedHandler;
		private Border3DStyle border3DStyle = Border3DStyle.Sunken;
		private OscilloscopeScreenStyle screenStyle = new OscilloscopeScreenStyle();
		/// <summary>
		/// Channels to plot. Wherever this class takes both locks, the collection's SyncRoot is
		/// locked before a channel's SyncRoot.
		/// </summary>
		private ChannelCollection channelCollection = new ChannelCollection();
		/// <summary>
		/// Milliseconds between consecutive samples. The Sampling setter and both load paths keep
		/// it positive.
		/// </summary>
		private Int32 sampling = 100;
		/// <summary>
		/// Horizontal pixels between consecutive samples, recomputed as
		/// GridSpacing*sampling/timeScale whenever either value changes. With the defaults,
		/// 50*100/500 gives 10 pixels per sample.
		/// </summary>
		private Double dataSpacing;
		/// <summary>
		/// Phase shift, in pixels, of the vertical grid relative to the right edge. After a file
		/// load it is set to round(length*dataSpacing) mod GridSpacing, and Draw uses it as the
		/// starting offset for vertical lines.
		/// </summary>
		private Int32 scrollOffset = 0;
		/// <summary>
		/// Value represented by one major grid cell vertically. After the setter runs it is never
		/// zero or negative.
		/// </summary>
		private Double yScale = 10;
		/// <summary>
		/// Milliseconds represented by one major grid cell horizontally.
		/// </summary>
		private Int32 timeScale = 500;
		/// <summary>
		/// Y pixel where value 0 is drawn, derived by CalculateYSacleProperty from the client
		/// height, yScale and zeroOffset. It may lie outside the client area, which Draw handles
		/// when placing the grid.
		/// </summary>
		private Int32 zeroPosition;
		/// <summary>
		/// Shift of the zero line in value units; a positive value moves it up.
		/// </summary>
		private Double zeroOffset = 0;
		/// <summary>
		/// Number of samples the view has been scrolled back. ScrollScreen clamps it to the range
		/// 0..longest series length, and Stop changes and ClearScreen reset it to 0.
		/// </summary>
		private Int32 screenScrollValue = 0;
		/// <summary>
		/// True while acquisition is halted. It starts true, so saving, opening, clearing and drag
		/// scrolling work before any capture has begun.
		/// </summary>
		private Boolean bStop = true;
		/// <summary>
		/// Reference point for drag deltas. It is advanced only when a delta is actually applied.
		/// </summary>
		private Point ptMouse = Point.Empty;
		/// <summary>
		/// Set by MouseDown when a left press starts a drag scroll while stopped; cleared when
		/// mouse capture changes or Stop toggles.
		/// </summary>
		private Boolean bScreenScrolling = false;
		/// <summary>
		/// Readout panel for the a and b values and their difference. It is created in the
		/// constructor, and setters that read chartCursor.Visible depend on that having happened.
		/// </summary>
		private ChartCursor chartCursor = null;
		private Boolean bShowCursor = false;
		/// <summary>
		/// Offsets of the a and b cursors from their home positions. The _H pair moves horizontal
		/// lines, with positive meaning upward from one quarter and three quarters of the client
		/// height. The _V pair moves vertical lines, with positive meaning rightward from one
		/// quarter and three quarters of the plot width.
		/// </summary>
		private Int32 aCursorOffset_H = 0;
		private Int32 bCursorOffset_H = 0;
		private Int32 aCursorOffset_V = 0;
		private Int32 bCursorOffset_V = 0;
		private CursorType cursorType = CursorType.Horizontal;
		private Boolean bCursorLink = false;
		/// <summary>
		/// Which cursor is being dragged. MouseDown sets at most one of these two flags, and losing
		/// mouse capture clears both.
		/// </summary>
		private Boolean bCursorMoving_a = false;
		private Boolean bCursorMoving_b = false;
		/// <summary>
		/// Remembered dialog state, so the next Save or Open starts from the last used name, folder
		/// and filter. Filter indexes are 1-based, as the file dialogs expect.
		/// </summary>
		private String saveFileName = "";
		private String saveDirectory = "";
		private Int32 saveTypeIndex = 1;
		private String openDirectory = "";
		private Int32 openTypeIndex = 1;
        private Boolean open = false;
		#region 屬性
        /// <summary>
        /// Frame style passed to ControlPaint.DrawBorder3D as the last step of Draw. Assigning the
        /// current value does not repaint.
        /// </summary>
        [Category("Appearance"), DefaultValue(Border3DStyle.Sunken)]
		public Border3DStyle BorderStyle
		{
			get
			{
				return border3DStyle;
			}
			set
			{
				if (border3DStyle != value)
				{
					border3DStyle = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Exposes the style object itself as read-only. Edits to its members arrive through
		/// screenStyle_PropertyChanged, which repaints and re-raises them.
		/// </summary>
		[Category("Appearance")]
		public OscilloscopeScreenStyle ScreenStyle
		{
			get
			{
				return screenStyle;
			}
		}
		/// <summary>
		/// Hidden from the property grid. Callers add or remove channels through the collection,
		/// and the constructor subscribes to its ListModified event.
		/// </summary>
		[Category("Layout"), Browsable(false)]
		public ChannelCollection ChannelCollection
		{
			get
			{
				return channelCollection;
			}
		}
        /// <summary>
        /// Changing the offset moves zeroPosition. Horizontal cursor readings are measured from
        /// zeroPosition, so they are recomputed before the repaint and the change notification.
        /// Example: height 300, yScale 10, offset 2 gives zeroPosition 150 - (50/10)*2 = 140.
        /// </summary>
        [Category("Design"), DefaultValue(typeof(Double), "0")]
        public Double ZeroOffset
        {
            get
            {
                return zeroOffset;
            }
            set
            {
                if (zeroOffset != value)
                {
                    zeroOffset = value;
                    CalculateYSacleProperty();
                    if (chartCursor.Visible && cursorType == CursorType.Horizontal)
                    {
                        SetCursorContext();
                    }
                    this.Invalidate();
                    OnPropertyChanged("ZeroOffset");
                }
            }
        }
		[Category("Design"), DefaultValue(typeof(Double), "10")]
		public Double YScale
		{
			get
			{
				return yScale;
			}
			set
			{
				// Zero is rejected with an exception because every value-to-pixel conversion
				// divides by yScale. A negative value is made positive, so -20 is stored as 20.
				if(value == 0)
					throw new ApplicationException(strYScale + "不可等於0!");
				if (value < 0)
				{
					value *= -1;
				}
				// The comparison happens after normalization, so setting -10 when 10 is stored
				// changes nothing and raises no event.
				if(yScale != value)
				{
					yScale = value;
					CalculateYSacleProperty();
					if (chartCursor.Visible && cursorType == CursorType.Horizontal)
					{
						SetCursorContext();
					}
					this.Invalidate();
					OnPropertyChanged("YScale");
				}
			}
		}
		/// <summary>
		/// Same normalization as YScale: zero throws and negatives are flipped. A new value
		/// recomputes dataSpacing; for example, 250 with sampling 100 gives 50*100/250 = 20 pixels
		/// per sample. Only vertical cursors depend on the time axis, so only they are refreshed.
		/// </summary>
		[Category("Design"), DefaultValue(typeof(Int32), "500")]
		public Int32 TimeScale
		{
			get
			{
				return timeScale;
			}
			set
			{
				if(value == 0)
					throw new ApplicationException(strTimeScale + "不可等於0!");
				if (value < 0)
				{
					value *= -1;
				}
				if(timeScale != value)
				{
					timeScale = value;
					dataSpacing = (Double)GridSpacing * sampling / timeScale;
					if (chartCursor.Visible && cursorType == CursorType.Vertical)
					{
						SetCursorContext();
					}
					this.Invalidate();
					OnPropertyChanged("TimeScale");
				}
			}
		}
		/// <summary>
		/// Non-positive values throw instead of being negated as in YScale and TimeScale. Open also
		/// assigns the backing field directly and raises PropertyChanged("Sampling") itself.
		/// </summary>
		[Browsable(false)]
		public Int32 Sampling
		{
			get
			{
				return sampling;
			}
			set
			{
				if (value <= 0)
					throw new ApplicationException("Sampling不可小於或等於0!");
				if (sampling != value)
				{
					sampling = value;
					dataSpacing = (Double)GridSpacing * sampling / timeScale;
					if (chartCursor.Visible && cursorType == CursorType.Vertical)
					{
						SetCursorContext();
					}
					this.Invalidate();
					OnPropertyChanged("Sampling");
				}
			}
		}
		/// <summary>
		/// Switching run state cancels any drag scroll and returns the view to scroll value 0. It
		/// then flips every channel so it accepts new data only while running and can be cleared
		/// only while stopped. Each channel flag is set while holding the collection lock and then
		/// the channel's own lock.
		/// </summary>
		[Browsable(false)]
		public Boolean Stop
		{
			get
			{
				return bStop;
			}
			set
			{
				if (bStop != value)
				{
					bStop = value;
					bScreenScrolling = false;
					if (screenScrollValue != 0)
					{
						screenScrollValue = 0;
						if (chartCursor.Visible && cursorType == CursorType.Vertical)
						{
							SetCursorContext();
						}
					}
					lock (channelCollection.SyncRoot)
					{
						foreach (Channel channel in channelCollection)
						{
							lock (channel.SyncRoot)
							{
								channel.CanAddData = !bStop;
								channel.CanClearData = bStop;
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Showing the cursors fills the readout first, then places it 4 pixels from the top and
        /// right edges; if the client is narrower than the readout, x is clamped to 0. Hiding only
        /// hides the panel. Draw and HitTestOnCursor check bShowCursor, so hidden cursors are
        /// neither drawn nor draggable.
        /// </summary>
        [Category("Behavior"), DefaultValue(typeof(Boolean), "false")]
        public Boolean ShowCursor
        {
            get
            {
                return bShowCursor;
            }
            set
            {
                if (bShowCursor != value)
                {
                    bShowCursor = value;
                    chartCursor.Visible = bShowCursor;
                    if (bShowCursor)
                    {
                        SetCursorContext();
                        Int32 x = this.ClientSize.Width - 4 - chartCursor.Width;
                        if (x < 0)
                        {
                            x = 0;
                        }
                        chartCursor.Location = new Point(x, 4);
                    }
                    this.Invalidate();
                    OnPropertyChanged("ShowCursor");
                }
            }
        }
		/// <summary>
		/// Switches between horizontal value cursors and vertical time cursors, rewriting the
		/// readout only when cursors are shown. Each mode keeps its own pair of offsets, so
		/// switching back restores the earlier positions.
		/// </summary>
		[Category("Behavior"), DefaultValue(typeof(CursorType), "Horizontal")]
		public CursorType CursorMode
		{
			get
			{
				return cursorType;
			}
			set
			{
				if (cursorType != value)
				{
					cursorType = value;
					if (bShowCursor)
					{
						SetCursorContext();
					}
					this.Invalidate();
					OnPropertyChanged("CursorMode");
				}
			}
		}
		/// <summary>
		/// When true, dragging cursor a moves b by the same amount (see MoveCursor_a), but dragging
		/// b never moves a. No repaint is needed because nothing drawn changes.
		/// </summary>
		[Category("Behavior"), DefaultValue(typeof(Boolean), "false")]
		public Boolean CursorLink
		{
			get
			{
				return bCursorLink;
			}
			set
			{
				if (bCursorLink != value)
				{
					bCursorLink = value;
					OnPropertyChanged("CursorLink");
				}
			}
		}
		/// <summary>
		/// True when at least one channel has a nonzero RealCount. Open uses it to decide whether
		/// to ask before clearing existing data.
		/// </summary>
		[Browsable(false)]
		public Boolean HasData
		{
			get
			{
				return (CalculateLongestSeriesLength() == 0 ? false : true);
			}
		}
		/// <summary>
		/// Repaints only when the font actually differs. Draw uses this font for scale labels,
		/// average text and peak text.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (!base.Font.Equals(value))
				{
					base.Font = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// The accessors are marked Synchronized, so they lock on the instance while adding or
		/// removing handlers. Raising the event goes through OnPropertyChanged.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				propertyChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				propertyChangedHandler -= value;
			}
		}
		#endregion 屬性
		#region 建構式
        /// <summary>
        /// Double buffering together with ResizeRedraw gives a full repaint without flicker on
        /// every size change. dataSpacing is computed from the default sampling and timeScale
        /// before the first paint. chartCursor is created and added before the final OnResize call,
        /// which reads chartCursor.Visible and clamps the cursor offsets for the initial size.
        /// </summary>
        public OscilloscopeScreen()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            Font = SystemInformation.MenuFont;
            Paint += new PaintEventHandler(OscilloscopeScreen_Paint);
            MouseDown += new MouseEventHandler(OscilloscopeScreen_MouseDown);
            MouseMove += new MouseEventHandler(OscilloscopeScreen_MouseMove);
            MouseCaptureChanged += new EventHandler(OscilloscopeScreen_MouseCaptureChanged);
            screenStyle.PropertyChanged += new PropertyChangedEventHandler(screenStyle_PropertyChanged);
            channelCollection.ListModified += new EventHandler<EUClass.ListWithEvents<Channel>.ListModifiedEventArgs>(channelCollection_ListModified);
            dataSpacing = (Double)GridSpacing * sampling / timeScale;
            chartCursor = new ChartCursor();
            chartCursor.MinWidth = 100;
            chartCursor.Visible = false;
            this.Controls.Add(chartCursor);
            OnResize(EventArgs.Empty);
        }
		#endregion 建構式
		#region 重載原生方法
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// When the owning form is minimized, or when a maximized MDI child sits inside a
			// minimized parent, the method returns before any layout is recomputed against the
			// collapsed client area.
			Form form = this.FindForm();
			if (form != null)
			{
				if (form.WindowState == FormWindowState.Minimized)
				{
					return;
				}
				if ((form.MdiParent != null) && (form.MdiParent.WindowState == FormWindowState.Minimized) && (form.WindowState == FormWindowState.Maximized))
				{
					return;
				}
			}
			// zeroPosition is rederived from the new height first. Both cursor pairs are then
			// clamped back inside the plot, and finally the readout is refreshed from the clamped
			// positions.
			CalculateYSacleProperty();
			ReCalculateCursorOffset_Horizontal();
			ReCalculateCursorOffset_Vertical();
			if (chartCursor.Visible)
			{
				SetCursorContext();
			}
		}
		/// <summary>
		/// The base control is disposed first, then each channel under the collection lock, and
		/// only on explicit disposal. When disposing is false, channels are left alone.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				lock (channelCollection.SyncRoot)
				{
					foreach (Channel channel in channelCollection)
					{
						channel.Dispose();
					}
				}
			}
		}
		#endregion 重載原生方法
		#region 引發事件的方法
		/// <summary>
		/// The handler is copied to a local before the null check, so a removal by another thread
		/// between the check and the call cannot lead to invoking a null delegate.
		/// </summary>
		protected virtual void OnPropertyChanged(String propertyName)
		{
			PropertyChangedEventHandler handler = propertyChangedHandler;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion 引發事件的方法
		#region 事件處理常式
		/// <summary>
		/// All painting goes through Draw, which Save also uses to render image files.
		/// </summary>
		private void OscilloscopeScreen_Paint(Object sender, PaintEventArgs e)
		{
            Draw(e.Graphics);
		}
		/// <summary>
		/// Losing capture ends whichever drag was active, whether it was the screen scroll or one
		/// of the cursors.
		/// </summary>
		private void OscilloscopeScreen_MouseCaptureChanged(Object sender, EventArgs e)
		{
			bScreenScrolling = false;
			bCursorMoving_a = false;
			bCursorMoving_b = false;
		}
		private void OscilloscopeScreen_MouseMove(Object sender, MouseEventArgs e)
		{
			Int32 difference;
			if (bScreenScrolling)
			{
				Cursor.Current = CursorMoveHand;
				// Drag scrolling moves one sample per 3 pixels of horizontal travel, using integer
				// division. A 7-pixel move scrolls 2 samples. Moves under 3 pixels return without
				// updating ptMouse, so small motions add up until they reach a full step. Dragging
				// right raises screenScrollValue, which moves the view toward earlier times.
				difference = (e.X - ptMouse.X) / 3;
				if (difference == 0)
				{
					return;
				}
				ptMouse = e.Location;
				ScrollScreen(difference);
			}
			else if (bCursorMoving_a)
			{
				if (cursorType == CursorType.Horizontal)
				{
					Cursor.Current = Cursors.HSplit;
					// Horizontal cursors use ptMouse.Y - e.Y because their offsets grow upward
					// while screen Y grows downward. Vertical cursors use e.X - ptMouse.X
					// directly.
					MoveCursor_a(ptMouse.Y - e.Y);
				}
				else
				{
					Cursor.Current = Cursors.VSplit;
					MoveCursor_a(e.X - ptMouse.X);
				}
				// ptMouse advances on every move even when clamping stopped the cursor, so
				// dragging past an edge does not build up a hidden backlog.
				ptMouse = e.Location;
			}
			else if (bCursorMoving_b)
			{
				if (cursorType == CursorType.Horizontal)
				{
					Cursor.Current = Cursors.HSplit;
					MoveCursor_b(ptMouse.Y - e.Y);
				}
				else
				{
					Cursor.Current = Cursors.VSplit;
					MoveCursor_b(e.X - ptMouse.X);
				}
				ptMouse = e.Location;
			}
			else
			{
				// With no drag active, hovering over a cursor line only changes the pointer shape
				// to show that the line can be dragged.
				Boolean IsCursor_a;
				if (HitTestOnCursor(e.Location, out IsCursor_a))
				{
					if (cursorType == CursorType.Horizontal)
					{
						Cursor.Current = Cursors.HSplit;
					}
					else
					{
						Cursor.Current = Cursors.VSplit;
					}
				}
			}
		}
		/// <summary>
		/// Focus is taken first. A hit on a cursor starts dragging it even while acquisition runs.
		/// Otherwise a left press starts drag scrolling, but only when stopped, because the Stop
		/// setter resets the scroll whenever run state changes.
		/// </summary>
		private void OscilloscopeScreen_MouseDown(Object sender, MouseEventArgs e)
		{
			this.Focus();
			Boolean IsCursor_a;
			if (HitTestOnCursor(e.Location, out IsCursor_a))
			{
				if (cursorType == CursorType.Horizontal)
				{
					Cursor.Current = Cursors.HSplit;
				}
				else
				{
					Cursor.Current = Cursors.VSplit;
				}
				if (IsCursor_a)
				{
					bCursorMoving_a = true;
				}
				else
				{
					bCursorMoving_b = true;
				}
				ptMouse = e.Location;
			}
			else if (Stop == false)
			{
				return;
			}
			else if (e.Button == MouseButtons.Left)
			{
				ptMouse = e.Location;
				bScreenScrolling = true;
				Cursor.Current = CursorMoveHand;
			}
		}
		#endregion 事件
		#region 公開方法
		/// <summary>
		/// Splits milliseconds into the largest nonzero units with localized labels, and prints
		/// seconds with their fraction. Example: 3723500 ms gives 1 hour, 2 minutes, 3.5 seconds,
		/// and 90061500 ms adds 1 day. Under a minute only seconds appear, so 250 becomes 0.25
		/// seconds. Once a larger unit is shown, every smaller unit is printed even if it is zero.
		/// </summary>
		public static String FormatTime(Double time)
		{
			TimeSpan span = TimeSpan.FromMilliseconds(time);
			if (span.Days != 0)
			{
				return String.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
					span.Days.ToString(), strDay, span.Hours.ToString(), strHour,
					span.Minutes.ToString(), strMinutes, span.Seconds + span.Milliseconds / 1000d, strSec);
			}
			if (span.Hours != 0)
			{
				return String.Format("{0} {1} {2} {3} {4} {5}",
					span.Hours.ToString(), strHour, span.Minutes.ToString(), strMinutes,
					span.Seconds + span.Milliseconds / 1000d, strSec);
			}
			if (span.Minutes != 0)
			{
				return String.Format("{0} {1} {2} {3}",
					span.Minutes.ToString(), strMinutes, span.Seconds + span.Milliseconds / 1000d, strSec);
			}
			return String.Format("{0} {1}", span.Seconds + span.Milliseconds / 1000d, strSec);
		}
		/// <summary>
		/// Does nothing while running. Each channel is emptied and its time bar scrolled back by
		/// its own Shift, undoing earlier ScrollScreen calls. The view scroll is then reset, and
		/// the time readout is set to placeholders directly because no data remains.
		/// </summary>
		public void ClearScreen()
		{
			if (bStop)
			{
				lock (channelCollection.SyncRoot)
				{
					foreach (Channel channel in channelCollection)
					{
						channel.Clear();
						channel.ScrollTimeBar(-channel.Shift);
					}
				}
				screenScrollValue = 0;
				bScreenScrolling = false;
				if (chartCursor.Visible && cursorType == CursorType.Vertical)
				{
					chartCursor.SetContext("--", "--", "");
				}
				this.Invalidate();
			}
		}
		public void ScrollScreen(Int32 delta)
		{
			if (delta == 0)
			{
				return;
			}
			// The requested total scroll is clamped to 0..longest length, and only the clamped
			// difference is passed to each channel, so the channels and screenScrollValue stay in
			// step. Example: at 95 of 100, a delta of 10 gives roll 105, which is clamped to 100,
			// so each channel scrolls by 5. A further positive delta then yields 0 and returns
			// without repainting.
			Int32 roll = screenScrollValue + delta;
			Int32 length;
			// The length used for clamping and the per-channel scroll both happen under one
			// collection lock, so every channel scrolled belongs to the set that was measured.
			lock (channelCollection.SyncRoot)
			{
				length = CalculateLongestSeriesLength();
				// With no data there is nothing to scroll, and screenScrollValue stays unchanged.
				if (length == 0)
				{
					return;
				}
				if (roll < 0)
				{
					roll = 0;
				}
				else if (roll > length)
				{
					roll = length;
				}
				delta = roll - screenScrollValue;
				if (delta == 0)
				{
					return;
				}
				foreach (Channel channel in channelCollection)
				{
					channel.ScrollTimeBar(delta);
				}
			}
			screenScrollValue = roll;
			if (chartCursor.Visible && cursorType == CursorType.Vertical)
			{
				SetCursorContext();
			}
			this.Invalidate();
		}
		/// <summary>
		/// Moves cursor a by a pixel delta in the active mode, and moves b as well when CursorLink
		/// is set; the recalculation then clamps both. Comparing old and new offsets skips the
		/// readout update and repaint when clamping absorbed the whole move, for example when the
		/// cursor already sits at an edge. The size checks skip all work when the plot has no
		/// height, or no width beyond the scale margin.
		/// </summary>
		public void MoveCursor_a(Int32 moveDistance)
		{
			if (moveDistance == 0)
			{
				return;
			}
			Int32 oldOffset, oldOffset2;
			if (cursorType == CursorType.Horizontal)
			{
				if (this.Height > 0)
				{
					oldOffset = aCursorOffset_H;
					oldOffset2 = bCursorOffset_H;
					aCursorOffset_H += moveDistance;
					if (bCursorLink)
					{
						bCursorOffset_H += moveDistance;
					}
					ReCalculateCursorOffset_Horizontal();
					if (oldOffset != aCursorOffset_H || oldOffset2 != bCursorOffset_H)
					{
						SetCursorContext();
						this.Invalidate();
					}
				}
			}
			else if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
			{
				oldOffset = aCursorOffset_V;
				oldOffset2 = bCursorOffset_V;
				aCursorOffset_V += moveDistance;
				if (bCursorLink)
				{
					bCursorOffset_V += moveDistance;
				}
				ReCalculateCursorOffset_Vertical();
				if (oldOffset != aCursorOffset_V || oldOffset2 != bCursorOffset_V)
				{
					SetCursorContext();
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Works like MoveCursor_a for cursor b alone. Linking is one-way, so b never drags a.
		/// </summary>
		public void MoveCursor_b(Int32 moveDistance)
		{
			if (moveDistance == 0)
			{
				return;
			}
			Int32 oldOffset;
			if (cursorType == CursorType.Horizontal)
			{
				if (this.Height > 0)
				{
					oldOffset = bCursorOffset_H;
					bCursorOffset_H += moveDistance;
					ReCalculateCursorOffset_Horizontal();
					if (oldOffset != bCursorOffset_H)
					{
						SetCursorContext();
						this.Invalidate();
					}
				}
			}
			else if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
			{
				oldOffset = bCursorOffset_V;
				bCursorOffset_V += moveDistance;
				ReCalculateCursorOffset_Vertical();
				if (oldOffset != bCursorOffset_V)
				{
					SetCursorContext();
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Time span covered by the longest channel: the first and last of n samples are n-1
		/// intervals apart. So 11 samples at 100 ms give 1000 ms, and no data gives 0.
		/// </summary>
		public Double GetTotalTime()
		{
			Int32 length = CalculateLongestSeriesLength();
			if (length == 0)
			{
				return 0;
			}
			else
			{
				return (Double)(length - 1) * sampling;
			}
		}
		public void Save()
		{
			// Saving is ignored while acquisition runs.
			if (bStop == false)
			{
				return;
			}
			using (SaveFileDialog sfdlg = new SaveFileDialog())
			{
				// A fixed default name is offered until a save succeeds. After that, the base name
				// of the last successful save is reused.
				if (saveFileName == "")
				{
					sfdlg.FileName = "United";
				}
				else
				{
					sfdlg.FileName = saveFileName;
				}
				sfdlg.AddExtension = true;
				sfdlg.RestoreDirectory = true;
				sfdlg.Filter = "Oscilloscope File (*.osc)|*.osc|Text File (*.txt)|*.txt"
					+ "|Image File (*.bmp)|*.bmp|Image File (*.jpg)|*.jpg|Image File (*.png)|*.png";
				if (saveDirectory != "" && Directory.Exists(saveDirectory))
				{
					sfdlg.InitialDirectory = saveDirectory;
				}
				sfdlg.FilterIndex = saveTypeIndex;
				if (sfdlg.ShowDialog() == DialogResult.OK)
				{
					String extension = Path.GetExtension(sfdlg.FileName);
					extension = extension.ToLower();
					// Filter index 1 is the .osc filter, and choosing it with another extension is
					// rejected before anything is written. Other filters are not checked, so the
					// extension typed decides the format. An extension outside the five handled
					// ones writes nothing and shows no message.
					if (sfdlg.FilterIndex == 1 && extension != ".osc")
					{
						MessageBox.Show(this, strSaveFailedForExtensionError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// The folder and filter index are remembered as soon as the dialog returns OK,
					// even if the write later fails.
					saveDirectory = Path.GetDirectoryName(sfdlg.FileName);
					saveTypeIndex = sfdlg.FilterIndex;
					Boolean finished = false;
					switch (extension)
					{
						case ".osc":
							lock (channelCollection.SyncRoot)
							{
								FileStream fs = null;
								BinaryWriter bw = null;
								try
								{
									// The .osc layout is: Int32 sampling, Int32 channel count,
									// then for each channel its description as a BinaryWriter
									// length-prefixed string, Int32 RealCount, and the samples
									// written by Channel.Save. Open reads each sample back with
									// ReadDouble, so both sides must agree on this layout.
									// FileMode.Create overwrites an existing file.
									fs = new FileStream(sfdlg.FileName, FileMode.Create);
									bw = new BinaryWriter(fs);
									bw.Write(sampling);
									bw.Write(channelCollection.Count);
									foreach (Channel channel in channelCollection)
									{
										lock (channel.SyncRoot)
										{
											bw.Write(channel.Description);
											bw.Write(channel.RealCount);
											channel.Save(bw);
										}
									}
									finished = true;
								}
								catch (Exception ex)
								{
									// On a write error the message is shown and finished stays
									// false, so no success message follows.
									MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								finally
								{
									if (bw != null)
									{
										bw.Close();
									}
									if (fs != null)
									{
										fs.Close();
										fs.Dispose();
									}
								}
							}
							break;
						case ".txt":
							lock (channelCollection.SyncRoot)
							{
								FileStream fs = null;
								StreamWriter sw = null;
								try
								{
									fs = new FileStream(sfdlg.FileName, FileMode.Create);
									sw = new StreamWriter(fs);

                                    // Channels are barred from clearing during the text export,
                                    // because the loop below reads sample i from each channel
                                    // across many iterations. The finally block sets the flag back
                                    // to true, which matches the stopped state Save requires.
                                    foreach (Channel channel in channelCollection)
                                    {
                                        channel.CanClearData = false;
                                    }

									sw.WriteLine(strSampling + ": " + sampling.ToString() + " ms");
									//計算最大紀錄值
									Int32 length = CalculateLongestSeriesLength();
									sw.WriteLine(strRecordLength + ": " + length);
									//計算要輸出的通道
									Int32 count = 0;
									// Only channels with data are counted and numbered, so CH
									// numbers are positions among the exported channels, not
									// collection indexes. Example: channels A with 50 samples, B
									// with 0 and C with 20 export as CH1 A and CH2 C, with 50 data
									// rows.
									foreach (Channel channel in channelCollection)
									{
										if (channel.RealCount > 0)
										{
											count++;
										}
									}
									sw.WriteLine(strChannelNumber + ": " + count);
									count = 0;
									foreach (Channel channel in channelCollection)
									{
										if (channel.RealCount > 0)
										{
											count++;
											sw.WriteLine("CH" + count + ": " + channel.Description);
										}
									}
									sw.WriteLine("");
									// Header row: Time, then CH1..CHn, each padded to 30
									// characters, with the last column written without a trailing
									// comma. When reading, Open skips this row because Time does
									// not parse as an integer.
									if (count > 0)
									{
										sw.Write("Time,".PadRight(30));
										for (Int32 i = 1; i < count; i++)
										{
											sw.Write(("CH" + i + ",").PadRight(30));
										}
										sw.Write(("CH" + count).PadRight(30));
									}
									Int32 channelCount = 0;
									// One row per sample index up to the longest length, with time
									// column i*sampling. Each exported channel's Save is given
									// index i even when i is past that channel's own RealCount.
									for (Int32 i = 0; i < length; i++)
									{
										sw.WriteLine("");
										sw.Write((i * sampling + ",").PadRight(30));
										channelCount = 0;
										foreach (Channel channel in channelCollection)
										{
											if (channel.RealCount > 0)
											{
												channelCount++;
												// Every exported channel except the last gets true;
												// the last gets false, in the same way the header's
												// final column has no comma.
												if (channelCount < count)
												{
													channel.Save(sw, i, 30, true);
												}
												else
												{
													channel.Save(sw, i, 30, false);
												}
											}
										}
									}
									finished = true;
								}
								catch (Exception ex)
								{
									MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								finally
								{
                                    foreach (Channel channel in channelCollection)
                                    {
                                        channel.CanClearData = true;
                                    }
									if (sw != null)
									{
										sw.Close();
										sw.Dispose();
									}
									if (fs != null)
									{
										fs.Close();
										fs.Dispose();
									}
								}
							}
							break;
						case ".bmp":
						case ".jpg":
						case ".png":
							// Image export renders the same Draw output used on screen into a
							// bitmap the size of the whole control, including the 3D border. The
							// extension chooses the image format.
							using (Bitmap bmp = new Bitmap(this.Width, this.Height))
							{
								using (Graphics grfx = Graphics.FromImage(bmp))
								{
                                    Draw(grfx);
									try
									{
										switch (extension)
										{
											case ".bmp":
												bmp.Save(sfdlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
												break;
											case ".jpg":
												bmp.Save(sfdlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
												break;
											case ".png":
												bmp.Save(sfdlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
												break;
										}
										finished = true;
									}
									catch (Exception ex)
									{
										MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									}
								}
							}
							break;
					}
					// Only a completed write records the base name for the next dialog and shows
					// the success message.
					if (finished)
					{
						saveFileName = Path.GetFileNameWithoutExtension(sfdlg.FileName);
						MessageBox.Show(this, strSaveFinished, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}
		/// <summary>
		/// Loading replaces current data. It is ignored while running, asks for confirmation when
		/// any channel has data, and clears the screen after the dialog returns OK and before
		/// reading.
		/// </summary>
		public void Open()
		{
			if (bStop == false)
			{
				return;
			}
			if (HasData == true)
			{
				if (MessageBox.Show(this, strQuestionBeforeOpen, strMessageTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
			}
            using (OpenFileDialog ofdlg = new OpenFileDialog())
            {
                ofdlg.Filter = "Oscilloscope File (*.osc)|*.osc|Text File (*.txt)|*.txt";
                ofdlg.RestoreDirectory = true;
                if (openDirectory != "" && Directory.Exists(openDirectory))
                {
                    ofdlg.InitialDirectory = openDirectory;
                }
                ofdlg.FilterIndex = openTypeIndex;
                if (ofdlg.ShowDialog() == DialogResult.OK)
                {
                    ClearScreen();
                    openDirectory = Path.GetDirectoryName(ofdlg.FileName);
                    openTypeIndex = ofdlg.FilterIndex;
                    String extension = Path.GetExtension(ofdlg.FileName);
                    extension = extension.ToLower();
                    Boolean finished = false;
                    switch (extension)
                    {
                        case ".osc":
                            lock (channelCollection.SyncRoot)
                            {
                                FileStream fs = null;
                                BinaryReader br = null;
                                // The previous sampling is kept so a failed read can restore it.
                                // On failure every channel is cleared, so a bad file leaves an
                                // empty screen rather than partial data.
                                Int32 oldSampling = sampling;
                                try
                                {
                                    open = true;
                                    fs = new FileStream(ofdlg.FileName, FileMode.Open);
                                    br = new BinaryReader(fs);
                                    Int32 readValue;
                                    // A non-positive sampling throws, so the catch below restores
                                    // state and shows the localized message. A channel count of
                                    // zero loads no channels and still counts as success.
                                    readValue = br.ReadInt32();
                                    if (readValue <= 0)
                                        throw new ApplicationException(strOpenFailedForSamplingError);
                                    sampling = readValue;
                                    readValue = br.ReadInt32();
                                    Int32 channelReadCount = readValue;
                                    // Channels beyond the collection's count are not read; reading
                                    // stops after the last channel that fits. Example: a file with
                                    // 6 channels loaded into 4 reads the first 4 and ignores the
                                    // rest of the file.
                                    if (channelReadCount > channelCollection.Count)
                                    {
                                        channelReadCount = channelCollection.Count;
                                    }
                                    String[] channelDescription = new String[channelReadCount];
                                    for (Int32 i = 0; i < channelReadCount; i++)
                                    {
                                        Channel channel = channelCollection[i];
                                        lock (channel.SyncRoot)
                                        {
                                            // Each channel's samples are appended with
                                            // AddValue(value, true) while its Open flag is set. A
                                            // count of zero or less reads no samples for that
                                            // channel.
                                            channelDescription[i] = br.ReadString();
                                            readValue = br.ReadInt32();
                                            channel.Open = true;
                                            while (readValue > 0)
                                            {
                                                channel.AddValue(br.ReadDouble(), true);
                                                readValue--;
                                            }
                                            channel.Open = false;
                                        }
                                    }
                                    // Descriptions are applied only after every channel has
                                    // loaded, so an exception partway through the file leaves the
                                    // old descriptions in place.
                                    for (Int32 i = 0; i < channelReadCount; i++)
                                    {
                                        channelCollection[i].Description = channelDescription[i];
                                    }
                                    // dataSpacing depends on sampling, so it is recomputed, and
                                    // the change announced, only when the file's sampling differs
                                    // from the current one.
                                    if (sampling != oldSampling)
                                    {
                                        dataSpacing = (Double)GridSpacing * sampling / timeScale;
                                        OnPropertyChanged("Sampling");
                                    }
                                    finished = true;
                                }
                                catch (Exception ex)
                                {
                                    // Any read error lands here, including BinaryReader reaching
                                    // the end of the file early. Sampling is restored, and every
                                    // channel leaves load mode and is emptied.
                                    sampling = oldSampling;
                                    foreach (Channel channel in channelCollection)
                                    {
                                        channel.Open = false;
                                        channel.Clear();
                                    }
                                    MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                finally
                                {
                                    if (br != null)
                                    {
                                        br.Close();
                                    }
                                    if (fs != null)
                                    {
                                        fs.Close();
                                        fs.Dispose();
                                    }
                                    // The finally block runs on success, failure and early return
                                    // alike. It recomputes the vertical grid phase from the loaded
                                    // length, refreshes the time readout and repaints. Example: 37
                                    // samples at 10 pixels give round(370) mod 50 = 20 pixels of
                                    // shift, and 0 or 1 samples give no shift.
                                    open = false;
                                    Int32 length = CalculateLongestSeriesLength();
                                    if (length <= 1)
                                    {
                                        scrollOffset = 0;
                                    }
                                    else
                                    {
                                        scrollOffset = (Int32)(Math.Round(length * dataSpacing) % GridSpacing);
                                    }
                                    if (chartCursor.Visible && cursorType == CursorType.Vertical)
                                    {
                                        SetCursorContext();
                                    }
                                    this.Invalidate();
                                }
                            }
                            break;
                        case ".txt":
                            lock (channelCollection.SyncRoot)
                            {
                                FileStream fs = null;
                                StreamReader sr = null;
                                Int32 oldSampling = sampling;
                                try
                                {
                                    open = true;
                                    fs = new FileStream(ofdlg.FileName, FileMode.Open);
                                    sr = new StreamReader(fs);
                                    //偵測取樣
                                    Boolean isEndOfFile = false;
                                    // Sampling header: the first non-empty line must contain a
                                    // colon followed later by "ms", and the text between them must
                                    // parse as an Int32, with surrounding spaces allowed. This
                                    // matches the "label: 100 ms" line that Save writes. A missing
                                    // colon or "ms", a non-number, or end of file sets isEndOfFile
                                    // and aborts; zero or negative aborts with the same message.
                                    String s = null;
                                    Int32 subSampling = 0;
                                    do
                                    {
                                        s = sr.ReadLine();
                                        if (s == null)
                                        {
                                            isEndOfFile = true;
                                            break;
                                        }
                                        if (s != "")
                                        {
                                            Int32 colonIndex = s.IndexOf(':');
                                            if (colonIndex == -1)
                                            {
                                                isEndOfFile = true;
                                            }
                                            else
                                            {
                                                Int32 msIndex = s.IndexOf("ms", colonIndex);
                                                if (msIndex == -1)
                                                {
                                                    isEndOfFile = true;
                                                }
                                                else
                                                {
                                                    s = s.Substring(colonIndex + 1, msIndex - 1 - colonIndex);
                                                    if (Int32.TryParse(s, out subSampling))
                                                    {
                                                        if (subSampling <= 0)
                                                        {
                                                            MessageBox.Show(this, strOpenFailedForSamplingError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                            // These early returns leave the lock normally and
                                                            // still run the finally block below, which closes
                                                            // the file and repaints. Sampling and channels have
                                                            // not been touched at this point, so there is
                                                            // nothing to roll back.
                                                            return;
                                                        }
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        isEndOfFile = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    while (isEndOfFile == false);
                                    if (isEndOfFile == true)
                                    {
                                        MessageBox.Show(this, strOpenFailedForSamplingError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    //偵測紀錄長度
                                    isEndOfFile = false;
                                    s = null;
                                    // Record length and channel count follow the same pattern:
                                    // take the next non-empty line and parse the text after its
                                    // first colon as a positive Int32. A line whose colon is its
                                    // last character counts as malformed.
                                    Int32 recordLength = 0;
                                    //若偵測到紀錄長度錯誤，則放棄整個檔案的讀取
                                    do
                                    {
                                        s = sr.ReadLine();
                                        if (s == null)
                                        {
                                            isEndOfFile = true;
                                            break;
                                        }
                                        if (s != "")
                                        {
                                            Int32 colonIndex = s.IndexOf(':');
                                            if (colonIndex == -1 || colonIndex + 1 == s.Length)
                                            {
                                                isEndOfFile = true;
                                            }
                                            else
                                            {
                                                s = s.Substring(colonIndex + 1);
                                                if (Int32.TryParse(s, out recordLength))
                                                {
                                                    if (recordLength <= 0)
                                                    {
                                                        MessageBox.Show(this, strOpenFailedForRecordLengthError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                    break;
                                                }
                                                else
                                                {
                                                    isEndOfFile = true;
                                                }
                                            }
                                        }
                                    }
                                    while (isEndOfFile == false);
                                    if (isEndOfFile == true)
                                    {
                                        MessageBox.Show(this, strOpenFailedForRecordLengthError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    //偵測通道數
                                    isEndOfFile = false;
                                    s = null;
                                    Int32 channelCount = 0;
                                    //若偵測到通道數錯誤，則放棄整個檔案的讀取
                                    do
                                    {
                                        s = sr.ReadLine();
                                        if (s == null)
                                        {
                                            isEndOfFile = true;
                                            break;
                                        }
                                        if (s != "")
                                        {
                                            Int32 colonIndex = s.IndexOf(':');
                                            if (colonIndex == -1 || colonIndex + 1 == s.Length)
                                            {
                                                isEndOfFile = true;
                                            }
                                            else
                                            {
                                                s = s.Substring(colonIndex + 1);
                                                if (Int32.TryParse(s, out channelCount))
                                                {
                                                    if (channelCount <= 0)
                                                    {
                                                        MessageBox.Show(this, strOpenFailedForChannelCountError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                    break;
                                                }
                                                else
                                                {
                                                    isEndOfFile = true;
                                                }
                                            }
                                        }
                                    }
                                    while (isEndOfFile == false);
                                    if (isEndOfFile == true)
                                    {
                                        MessageBox.Show(this, strOpenFailedForChannelCountError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    // As with .osc, only as many channels as the collection holds
                                    // are filled. Extra channels in the file are still checked for
                                    // a valid description line below.
                                    Int32 channelReadCount = channelCount;
                                    if (channelReadCount > channelCollection.Count)
                                    {
                                        channelReadCount = channelCollection.Count;
                                    }
                                    //偵測每個通道的說明
                                    isEndOfFile = false;
                                    String[] channelDescription = new String[channelReadCount];
                                    // Each description line, after trimming, must start with CH
                                    // followed by its 1-based number and must contain a colon. The
                                    // trimmed text after the colon becomes the description, or an
                                    // empty string if nothing follows. Lines for channels beyond
                                    // channelReadCount are checked, but their text is discarded.
                                    for (Int32 i = 0; i < channelCount; i++)
                                    {
                                        s = null;
                                        do
                                        {
                                            s = sr.ReadLine();
                                            if (s == null)
                                            {
                                                isEndOfFile = true;
                                                break;
                                            }
                                            s = s.Trim();
                                            if (s != "")
                                            {
                                                Int32 colonIndex = s.IndexOf("CH" + (i + 1));
                                                if (colonIndex != 0 || colonIndex + 1 == s.Length)
                                                {
                                                    isEndOfFile = true;
                                                }
                                                else
                                                {
                                                    colonIndex = s.IndexOf(':');
                                                    if (colonIndex == -1)
                                                    {
                                                        isEndOfFile = true;
                                                    }
                                                    else
                                                    {
                                                        if (i < channelReadCount)
                                                        {
                                                            if (colonIndex + 1 == s.Length)
                                                            {
                                                                channelDescription[i] = "";
                                                            }
                                                            else
                                                            {
                                                                s = s.Substring(colonIndex + 1);
                                                                s = s.Trim();
                                                                channelDescription[i] = s;
                                                            }
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        while (isEndOfFile == false);
                                        if (isEndOfFile == true)
                                        {
                                            MessageBox.Show(this, strOpenFailedForChannelDescriptionError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                    }
                                    // Channels enter load mode, and sampling switches to the
                                    // file's value, only after all headers pass. As a result,
                                    // header errors need no rollback.
                                    for (Int32 i = 0; i < channelReadCount; i++)
                                    {
                                        channelCollection[i].Open = true;
                                    }
                                    sampling = subSampling;
                                    Int32 lineIndex = 0;
                                    Boolean isFirstValid = false;
                                    // A valid data row has exactly one time column plus one column
                                    // for each channel declared in the file.
                                    Int32 columnCount = channelCount + 1;
                                    Boolean[] hasEmptyString = new Boolean[channelReadCount];
                                    for (Int32 i = 0; i < hasEmptyString.Length; i++)
                                    {
                                        hasEmptyString[i] = false;
                                    }
                                    Double channelValue;
                                    // Rows with the wrong column count or a non-integer time, such
                                    // as the Time,CH1,... header, are skipped until the first
                                    // valid row; after that, any such row ends reading. Each time
                                    // must equal lineIndex*subSampling, so at 100 ms the rows must
                                    // read 0, 100, 200 in order. Reading stops after recordLength
                                    // valid rows.
                                    while ((s = sr.ReadLine()) != null)
                                    {
                                        if (lineIndex >= recordLength)
                                        {
                                            break;
                                        }
                                        s = s.Trim();
                                        String[] target = s.Split(',');
                                        if (target.Length != columnCount)
                                        {
                                            if (isFirstValid)
                                            {
                                                break;
                                            }
                                            continue;
                                        }
                                        Int32 realTime;
                                        if (Int32.TryParse(target[0], out realTime))
                                        {
                                            if (realTime != lineIndex * subSampling)
                                            {
                                                break;
                                            }
                                            isFirstValid = true;
                                            for (Int32 i = 1; i <= channelReadCount; i++)
                                            {
                                                // An empty cell adds no value for that channel, so
                                                // its series can end up shorter than the others. A
                                                // non-numeric cell invalidates the row and stops
                                                // reading.
                                                if (target[i] == "")
                                                {
                                                    hasEmptyString[i - 1] = true;
                                                }
                                                else if (Double.TryParse(target[i], out channelValue))
                                                {
                                                    channelCollection[i - 1].AddValue(channelValue, true);
                                                }
                                                else
                                                {
                                                    isFirstValid = false;
                                                    break;
                                                }
                                            }
                                            if (isFirstValid == false)
                                            {
                                                break;
                                            }
                                            lineIndex++;
                                        }
                                        else if (isFirstValid)
                                        {
                                            break;
                                        }
                                    }
                                    // The file is accepted only if exactly recordLength rows were
                                    // read; descriptions and sampling are then applied. A shorter
                                    // file restores sampling, clears the channels that were being
                                    // filled, and reports a data error.
                                    if (lineIndex == recordLength)
                                    {
                                        for (Int32 i = 0; i < channelReadCount; i++)
                                        {
                                            channelCollection[i].Open = false;
                                            channelCollection[i].Description = channelDescription[i];
                                        }
                                        if (sampling != oldSampling)
                                        {
                                            dataSpacing = (Double)GridSpacing * sampling / timeScale;
                                            OnPropertyChanged("Sampling");
                                        }
                                        finished = true;
                                    }
                                    else
                                    {
                                        sampling = oldSampling;
                                        for (Int32 i = 0; i < channelReadCount; i++)
                                        {
                                            channelCollection[i].Open = false;
                                            channelCollection[i].Clear();
                                        }
                                        MessageBox.Show(this, strOpenFailedForDataError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Unexpected errors, such as I/O failures, roll back every
                                    // channel, not only the ones being filled.
                                    sampling = oldSampling;
                                    foreach (Channel channel in channelCollection)
                                    {
                                        channel.Open = false;
                                        channel.Clear();
                                    }
                                    MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                finally
                                {
                                    if (sr != null)
                                    {
                                        sr.Close();
                                        sr.Dispose();
                                    }
                                    if (fs != null)
                                    {
                                        fs.Close();
                                        fs.Dispose();
                                    }
                                    open = false;
                                    Int32 length = CalculateLongestSeriesLength();
                                    if (length <= 1)
                                    {
                                        scrollOffset = 0;
                                    }
                                    else
                                    {
                                        scrollOffset = (Int32)(Math.Round(length * dataSpacing) % GridSpacing);
                                    }
                                    if (chartCursor.Visible && cursorType == CursorType.Vertical)
                                    {
                                        SetCursorContext();
                                    }
                                    this.Invalidate();
                                }
                            }
                            break;
                    }
                    // After a successful load of either format, the time readout is refreshed
                    // again and completion is reported.
                    if (finished)
                    {
                        if (chartCursor.Visible && cursorType == CursorType.Vertical)
                        {
                            SetCursorContext();
                        }
                        MessageBox.Show(this, strOpenFinished, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
		}
		#endregion 公開方法
		#region 私有方法
		/// <summary>
		/// Returns the largest RealCount over all channels, or 0 for an empty collection. It drives
		/// scroll limits, total time, text export length and plotting. It takes the collection lock
		/// itself; callers that already hold that lock simply re-enter it.
		/// </summary>
		private Int32 CalculateLongestSeriesLength()
		{
			Int32 length = 0;
			lock (channelCollection.SyncRoot)
			{
				foreach (Channel channel in channelCollection)
				{
					if (length < channel.RealCount)
					{
						length = channel.RealCount;
					}
				}
			}
			return length;
		}
		/// <summary>
		/// Centers value 0 vertically, then shifts it up by zeroOffset at 50/yScale pixels per
		/// unit. The shift is truncated toward zero. Example: height 300, yScale 10, zeroOffset -4
		/// gives 150 + 20 = 170.
		/// </summary>
		private void CalculateYSacleProperty()
		{
			zeroPosition = this.ClientSize.Height / 2 - (Int32)(((Single)GridSpacing / yScale) * zeroOffset);
		}
		/// <summary>
		/// Clamps vertical cursor offsets so each line stays between the left scale margin and the
		/// last pixel column. Home positions are one quarter and three quarters across the plot
		/// area. Example: width 600 and ScaleSpacing 50 put a at 50 + 550/4 = 187. An offset of
		/// -200 would place it at -13, so the offset becomes 50 - 187 = -137 and the line sits on
		/// the margin.
		/// </summary>
		private void ReCalculateCursorOffset_Vertical()
		{
			Int32 Position;
			if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
			{
				Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) / 4;
				Int32 Point = Position + aCursorOffset_V;
				if (Point < screenStyle.ScaleSpacing)
				{
					aCursorOffset_V = screenStyle.ScaleSpacing - Position;
				}
				else if (Point >= this.ClientSize.Width)
				{
					aCursorOffset_V = this.ClientSize.Width - 1 - Position;
				}
				Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) * 3 / 4;
				Point = Position + bCursorOffset_V;
				if (Point < screenStyle.ScaleSpacing)
				{
					bCursorOffset_V = screenStyle.ScaleSpacing - Position;
				}
				else if (Point >= this.ClientSize.Width)
				{
					bCursorOffset_V = this.ClientSize.Width - 1 - Position;
				}
			}
		}
		/// <summary>
		/// Clamps horizontal cursor offsets so each line stays within rows 0 to height-1. Home
		/// positions are one quarter and three quarters of the height. Example: height 300 puts a
		/// at row 75. An offset of 100 would place it at -25, so the offset becomes 75 and the line
		/// sits on row 0.
		/// </summary>
		private void ReCalculateCursorOffset_Horizontal()
		{
			if (this.Height > 0)
			{
				Int32 Position = this.ClientSize.Height / 4;
				Int32 Point = Position - aCursorOffset_H;
				if (Point < 0)
				{
					aCursorOffset_H = Position;
				}
				else if (Point >= this.ClientSize.Height)
				{
					aCursorOffset_H = Position - (this.ClientSize.Height - 1);
				}
				Position = this.ClientSize.Height * 3 / 4;
				Point = Position - bCursorOffset_H;
				if (Point < 0)
				{
					bCursorOffset_H = Position;
				}
				else if (Point >= this.ClientSize.Height)
				{
					bCursorOffset_H = Position - (this.ClientSize.Height - 1);
				}
			}
		}
		/// <summary>
		/// Fills the readout panel. In horizontal mode, each line's row is converted to a value as
		/// (zeroPosition - row)*yScale/50, shown with four decimals, along with their absolute
		/// difference. Example: height 300, zeroPosition 150 and yScale 10 put a at row 75, which
		/// reads 15.0000. With zero height, placeholders are shown.
		/// </summary>
		private void SetCursorContext()
		{
			Int32 Position, Point;
			String strA, strB, strC;
			if (cursorType == CursorType.Horizontal)
			{
				if (this.Height > 0)
				{
					Position = this.ClientSize.Height / 4;
					Point = Position - aCursorOffset_H;
					Double aValue = (Double)(zeroPosition - Point) * yScale / GridSpacing;
					Position = this.ClientSize.Height * 3 / 4;
					Point = Position - bCursorOffset_H;
					Double bValue = (Double)(zeroPosition - Point) * yScale / GridSpacing;
					chartCursor.SetContext(aValue.ToString("N4"), bValue.ToString("N4"),
						Math.Abs(aValue - bValue).ToString("N4"));
				}
				else
				{
					chartCursor.SetContext("--", "--", "");
				}
			}
			else
			{
				// In vertical mode, each line's column becomes a time. Pixels left of the right
				// edge times timeScale/50 gives how far back the line is; the scroll adds
				// screenScrollValue*sampling; the result is subtracted from the total time.
				// Example: width 600, ScaleSpacing 50, 11 samples at 100 ms, no scroll: a at 187
				// lies (599-187)*500/50 = 4120 ms back, beyond the 1000 ms total, so it reads --.
				lock (syncRoot)
				{
					if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
					{
						Int32 totalLength = CalculateLongestSeriesLength();
						if (totalLength == 0)
						{
							chartCursor.SetContext("--", "--", "");
						}
						else
						{
							Double totalTime = (Double)(totalLength - 1) * sampling;
							Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) / 4;
							Point = Position + aCursorOffset_V;
							Double value = (Double)(this.Width - 1 - Point) * timeScale / GridSpacing;
							value += screenScrollValue * sampling;
							value = Math.Round(value);
							if (value <= totalTime)
							{
								value = totalTime - value;
								strA = FormatTime(value);
							}
							else
							{
								strA = "--";
							}
							Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) * 3 / 4;
							Point = Position + bCursorOffset_V;
							Double valueB = (Double)(this.Width - 1 - Point) * timeScale / GridSpacing;
							valueB += screenScrollValue * sampling;
							valueB = Math.Round(valueB);
							if (valueB <= totalTime)
							{
								valueB = totalTime - valueB;
								strB = FormatTime(valueB);
							}
							else
							{
								strB = "--";
							}
							// The difference is shown only when both lines fall on recorded time.
							// It equals the gap between the two displayed times.
							if (value <= totalTime && valueB <= totalTime)
							{
								strC = FormatTime(Math.Abs(value - valueB));
							}
							else
							{
								strC = "";
							}
							chartCursor.SetContext(strA, strB, strC);
						}
					}
					else
					{
						chartCursor.SetContext("--", "--", "");
					}
				}
			}
		}
		/// <summary>
		/// Delegate signature used to send RequireInvalidate through Invoke.
		/// </summary>
		delegate void InvokeCall(params Object[] args);
		/// <summary>
		/// Invalidates from any thread. Off the UI thread, the call is re-sent synchronously
		/// through the owning form's Invoke and then takes the direct path. If there is no owning
		/// form, nothing happens.
		/// </summary>
		private void RequireInvalidate(Object[] args)
		{
			if (this.InvokeRequired)
			{
				Form form = this.FindForm();
				if (form != null)
				{
					form.Invoke(new InvokeCall(RequireInvalidate), args);
				}
			}
			else
			{
				this.Invalidate();
			}
		}
		/// <summary>
		/// Reports whether a point lies within 1 pixel of a visible cursor line. Cursor a is tested
		/// before b, so a wins where the lines overlap. bCursor_a is true unless b was hit,
		/// including when nothing is hit.
		/// </summary>
		private Boolean HitTestOnCursor(Point ptTest, out Boolean bCursor_a)
		{
			bCursor_a = true;
			if (bShowCursor)
			{
				Int32 Position, Point;
				if (cursorType == CursorType.Horizontal)
				{
					if (this.Height > 0)
					{
						Position = this.ClientSize.Height / 4;
						Point = Position - aCursorOffset_H;
						if (Math.Abs(ptTest.Y - Point) <= 1)
						{
							return true;
						}
						Position = this.ClientSize.Height * 3 / 4;
						Point = Position - bCursorOffset_H;
						if (Math.Abs(ptTest.Y - Point) <= 1)
						{
							bCursor_a = false;
							return true;
						}
					}
				}
				else
				{
					if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
					{
						Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) / 4;
						Point = Position + aCursorOffset_V;
						if (Math.Abs(ptTest.X - Point) <= 1)
						{
							return true;
						}
						Position = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) * 3 / 4;
						Point = Position + bCursorOffset_V;
						if (Math.Abs(ptTest.X - Point) <= 1)
						{
							bCursor_a = false;
							return true;
						}
					}
				}
			}
			return false;
		}
		#endregion 私有方法
		#region 游標空白區域
		/// <summary>
		/// Only a ScaleSpacing change moves the plot's left edge, so only then are vertical cursors
		/// re-clamped and their times refreshed. Every style change repaints and is re-raised with
		/// a ScreenStyle. prefix on the property name.
		/// </summary>
		private void screenStyle_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ScaleSpacing")
			{
				ReCalculateCursorOffset_Vertical();
				if (chartCursor.Visible && cursorType == CursorType.Vertical)
				{
					SetCursorContext();
				}
			}
			this.Invalidate();
			OnPropertyChanged("ScreenStyle." + e.PropertyName);
		}
		#endregion 游標空白區域
		#region 語系化
		#region ILanguage Members
		/// <summary>
		/// Each of these lookups passes true so TypeDescriptor ignores any custom type descriptor
		/// on this object. This keeps the lookups from calling back into the methods here.
		/// </summary>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}
		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}
		public String GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}
		public Object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}
		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}
		/// <summary>
		/// Builds the property-grid view. Only the eight listed properties are kept, each wrapped
		/// with the current localized name and description; every other property is left out. The
		/// static strings are read on each call, so a LanguageChanged takes effect the next time
		/// the grid asks.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<EUClass.CustomPropertyDescriptor> list = new List<EUClass.CustomPropertyDescriptor>();
			PropertyDescriptorCollection moduleProperties = TypeDescriptor.GetProperties(this, attributes, true);
			foreach (PropertyDescriptor dpc in moduleProperties)
			{
				switch(dpc.Name)
				{
					case "BorderStyle":
						EUClass.CustomPropertyDescriptor cBorderStyle = new EUClass.CustomPropertyDescriptor(dpc);
						cBorderStyle.SetDisplayName(strBorderStyle);
						cBorderStyle.SetDescription(strBorderStyleDescription);
						list.Add(cBorderStyle);
						break;
					case "ScreenStyle":
						EUClass.CustomPropertyDescriptor cScreenStyle = new EUClass.CustomPropertyDescriptor(dpc);
						cScreenStyle.SetDisplayName(strScreenStyle);
						cScreenStyle.SetDescription(strScreenStyleDescription);
						list.Add(cScreenStyle);
						break;
                    case "ZeroOffset":
                        EUClass.CustomPropertyDescriptor cZeroOffset = new EUClass.CustomPropertyDescriptor(dpc);
                        cZeroOffset.SetDisplayName(strZeroOffset);
                        cZeroOffset.SetDescription(strZeroOffsetDescription);
                        list.Add(cZeroOffset);
                        break;
					case "YScale":
						EUClass.CustomPropertyDescriptor cYScale = new EUClass.CustomPropertyDescriptor(dpc);
						cYScale.SetDisplayName(strYScale);
						cYScale.SetDescription(strYScaleDescription);
						list.Add(cYScale);
						break;
					case "TimeScale":
						EUClass.CustomPropertyDescriptor cTimeScale = new EUClass.CustomPropertyDescriptor(dpc);
						cTimeScale.SetDisplayName(strTimeScale);
						cTimeScale.SetDescription(strTimeScaleDescription);
						list.Add(cTimeScale);
						break;
					case "ShowCursor":
						EUClass.CustomPropertyDescriptor cShowCursor = new EUClass.CustomPropertyDescriptor(dpc);
						cShowCursor.SetDisplayName(strShowCursor);
						cShowCursor.SetDescription(strShowCursorDescription);
						list.Add(cShowCursor);
						break;
					case "CursorMode":
						EUClass.CustomPropertyDescriptor cCursorMode = new EUClass.CustomPropertyDescriptor(dpc);
						cCursorMode.SetDisplayName(strCursorMode);
						cCursorMode.SetDescription(strCursorModeDescription);
						list.Add(cCursorMode);
						break;
					case "CursorLink":
						EUClass.CustomPropertyDescriptor cCursorLink = new EUClass.CustomPropertyDescriptor(dpc);
						cCursorLink.SetDisplayName(strCursorLink);
						cCursorLink.SetDescription(strCursorLinkDescription);
						list.Add(cCursorLink);
						break;
				}
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}
		/// <summary>
		/// Without an attribute filter, all properties are returned without localization.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			return TypeDescriptor.GetProperties(this, true);
		}
		/// <summary>
		/// Every descriptor is answered with this control as its owner.
		/// </summary>
		public Object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "OscilloscopeScreen";
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Reloads each label from the section named applicationName in the file at filePath, with
		/// an empty default, through one 256-character buffer that is emptied after each read. The
		/// readout is then rebuilt so time units use the new labels, and channels and screen style
		/// reload their own strings. Because the labels are static, every screen instance sees the
		/// change.
		/// </summary>
		public void LanguageChanged(String filePath, String applicationName)
		{
			StringBuilder sb = new StringBuilder(256);
			Language.GetPrivateProfileString(applicationName, "strBorderStyle", "", sb, sb.Capacity, filePath);
			strBorderStyle = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strBorderStyleDescription", "", sb, sb.Capacity, filePath);
			strBorderStyleDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strScreenStyle", "", sb, sb.Capacity, filePath);
			strScreenStyle = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strScreenStyleDescription", "", sb, sb.Capacity, filePath);
			strScreenStyleDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strSampling", "", sb, sb.Capacity, filePath);
			strSampling = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strZeroOffset", "", sb, sb.Capacity, filePath);
			strZeroOffset = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strZeroOffsetDescription", "", sb, sb.Capacity, filePath);
			strZeroOffsetDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strYScale", "", sb, sb.Capacity, filePath);
			strYScale = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strYScaleDescription", "", sb, sb.Capacity, filePath);
			strYScaleDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strTimeScale", "", sb, sb.Capacity, filePath);
			strTimeScale = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strTimeScaleDescription", "", sb, sb.Capacity, filePath);
			strTimeScaleDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strShowCursor", "", sb, sb.Capacity, filePath);
			strShowCursor = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strShowCursorDescription", "", sb, sb.Capacity, filePath);
			strShowCursorDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strCursorMode", "", sb, sb.Capacity, filePath);
			strCursorMode = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strCursorModeDescription", "", sb, sb.Capacity, filePath);
			strCursorModeDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strCursorLink", "", sb, sb.Capacity, filePath);
			strCursorLink = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strCursorLinkDescription", "", sb, sb.Capacity, filePath);
			strCursorLinkDescription = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strDay", "", sb, sb.Capacity, filePath);
			strDay = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strHour", "", sb, sb.Capacity, filePath);
			strHour = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strMinutes", "", sb, sb.Capacity, filePath);
			strMinutes = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strSec", "", sb, sb.Capacity, filePath);
			strSec = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strMessageTitle", "", sb, sb.Capacity, filePath);
			strMessageTitle = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strSaveFailedForExtensionError", "", sb, sb.Capacity, filePath);
			strSaveFailedForExtensionError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strSaveFinished", "", sb, sb.Capacity, filePath);
			strSaveFinished = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strQuestionBeforeOpen", "", sb, sb.Capacity, filePath);
			strQuestionBeforeOpen = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFinished", "", sb, sb.Capacity, filePath);
			strOpenFinished = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFailedForSamplingError", "", sb, sb.Capacity, filePath);
			strOpenFailedForSamplingError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFailedForRecordLengthError", "", sb, sb.Capacity, filePath);
			strOpenFailedForRecordLengthError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFailedForChannelCountError", "", sb, sb.Capacity, filePath);
			strOpenFailedForChannelCountError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFailedForChannelDescriptionError", "", sb, sb.Capacity, filePath);
			strOpenFailedForChannelDescriptionError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strOpenFailedForDataError", "", sb, sb.Capacity, filePath);
			strOpenFailedForDataError = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strRecordLength", "", sb, sb.Capacity, filePath);
			strRecordLength = sb.ToString();
			sb.Remove(0, sb.Length);
			Language.GetPrivateProfileString(applicationName, "strChannelNumber", "", sb, sb.Capacity, filePath);
			strChannelNumber = sb.ToString();
			sb.Remove(0, sb.Length);
			// This runs whether or not cursors are shown; a hidden panel is simply updated while
			// invisible.
			SetCursorContext();
			Channel.LanguageChangedForChannel(filePath, applicationName);
			screenStyle.LanguageChanged(filePath, applicationName);
		}
		#endregion 語系化
		#region 類型宣告
		/// <summary>
		/// Horizontal cursors are horizontal lines read as Y-axis values; Vertical cursors are
		/// vertical lines read as times.
		/// </summary>
		public enum CursorType : int
		{
			Horizontal = 0, Vertical = 1
		}
        #endregion 類型宣告
        /// <summary>
        /// Paints one frame in layers so later layers cover earlier ones: gradient background,
        /// vertical grid, horizontal grid with Y labels, zero line, then each channel's average
        /// line, trace and peak labels, the cursors, and finally the 3D border. All geometry comes
        /// from fields prepared elsewhere. Draw only reads them, so it renders the same way to the
        /// screen or to a bitmap.
        /// </summary>
        private void Draw(Graphics grfx)
        {
            if (screenStyle.AntiAliasing == true)
            {
                grfx.SmoothingMode = SmoothingMode.AntiAlias;//將抗鋸齒打開，可增加繪圖的平滑度。
            }
            using (Brush lgbBack = new LinearGradientBrush(this.ClientRectangle, screenStyle.BackgroundColorTop, screenStyle.BackgroundColorBottom, LinearGradientMode.Vertical))
            {
                grfx.FillRectangle(lgbBack, this.ClientRectangle);
            }
            Int32 pos, roll, zero, move;
            Double grade, value;
            #region 繪製垂直格線
            if (screenStyle.IsDrawVerticalGridLines)
            {
                using (Pen penOther = screenStyle.VerticalGridLinePenProperty.GetPen())
                {
                    // Major lines run leftward from the right edge minus scrollOffset, every 50
                    // pixels, until the scale margin. Short ticks every 10 pixels rise 5 pixels
                    // from the bottom edge.
                    for (pos = this.ClientSize.Width - scrollOffset; pos >= screenStyle.ScaleSpacing; pos -= GridSpacing)
                    {
                        grfx.DrawLine(penOther, pos, 0, pos, this.Height);
                    }
                    Int32 posy1 = this.ClientSize.Height - SmallGridLineLength;
                    Int32 posy2 = this.ClientSize.Height - 1;
                    for (pos = this.ClientSize.Width - scrollOffset; pos >= screenStyle.ScaleSpacing; pos -= SmallGridSpacing)
                    {
                        grfx.DrawLine(penOther, pos, posy1, pos, posy2);
                    }
                }
            }
            #endregion 繪製垂直格線
            #region 繪製水平格線
            // Finds a reference grid row inside the view and the value at it. If zeroPosition is
            // off screen, it is moved by whole cells into view, and grade records the value there.
            // Example: zeroPosition -120 with yScale 10 needs 3 cells, giving row 30 labeled -30.
            // Example: zeroPosition 380 on a 300-row client needs ceil(81/50) = 2 cells, giving
            // row 280 labeled 20.
            grade = 0;
            pos = zeroPosition;
            if (pos < 0)
            {
                roll = (Int32)(Math.Ceiling((Double)(-pos) / GridSpacing));
                pos += roll * GridSpacing;
                grade = -roll * yScale;
            }
            else if (pos >= this.ClientSize.Height)
            {
                roll = (Int32)(Math.Ceiling((Double)(pos - this.ClientSize.Height + 1) / GridSpacing));
                pos -= roll * GridSpacing;
                grade = roll * yScale;
            }
            #region 繪製小格線
            if (screenStyle.IsDrawHorizontalGridLines)
            {
                using (Pen penOther = screenStyle.HorizontalGridLinePenProperty.GetPen())
                {
                    // Lines and left-margin ticks are drawn from the reference row upward and
                    // downward in separate passes; the reference row itself is drawn by both
                    // passes.
                    for(roll = pos; roll >= 0; roll -= GridSpacing)
                    {
                        grfx.DrawLine(penOther, screenStyle.ScaleSpacing, roll, this.Width, roll);
                    }
                    for(roll = pos; roll >= 0; roll -= SmallGridSpacing)
                    {
                        grfx.DrawLine(penOther, screenStyle.ScaleSpacing, roll, screenStyle.ScaleSpacing+SmallGridLineLength, roll);
                    }
                    for (roll = pos; roll < this.ClientSize.Height; roll += GridSpacing)
                    {
                        grfx.DrawLine(penOther, screenStyle.ScaleSpacing, roll, this.Width, roll);
                    }
                    for (roll = pos; roll < this.ClientSize.Height; roll += SmallGridSpacing)
                    {
                        grfx.DrawLine(penOther, screenStyle.ScaleSpacing, roll, screenStyle.ScaleSpacing + SmallGridLineLength, roll);
                    }
                }
            }
            #endregion 繪製小格線
            #region 繪製Y軸刻度字
            if (screenStyle.IsShowYScale)
            {
                using (Brush brushText = new SolidBrush(screenStyle.YScaleColor))
                {
                    // Labels are right-aligned against the scale margin, or start at x = 2 when
                    // wider than it, and are centered on their row. Rows going up gain yScale per
                    // cell and rows going down lose it. The downward pass starts one cell below
                    // the reference row so that row is not labeled twice.
                    for (roll = pos, value = grade; roll >= 0; roll -= GridSpacing, value += yScale)
                    {
                        String str = value.ToString();
                        SizeF sf = grfx.MeasureString(str, this.Font);
                        grfx.DrawString(str, this.Font, brushText, (sf.Width < screenStyle.ScaleSpacing ? screenStyle.ScaleSpacing - sf.Width : 2), roll - sf.Height / 2);
                    }
                    for (roll = pos + GridSpacing, value = grade - yScale; roll < this.ClientSize.Height; roll += GridSpacing, value -= yScale)
                    {
                        String str = value.ToString();
                        SizeF sf = grfx.MeasureString(str, this.Font);
                        grfx.DrawString(str, this.Font, brushText, (sf.Width < screenStyle.ScaleSpacing ? screenStyle.ScaleSpacing - sf.Width : 2), roll - sf.Height / 2);
                    }
                }
            }
            #endregion 繪製Y軸刻度字
            #endregion 繪製水平格線
            #region 繪製zero點
            if (screenStyle.IsDrawZeroLine)
            {
                // The zero line is drawn in a coordinate frame shifted to zeroPosition and shifted
                // back afterwards, so later drawing is unaffected.
                grfx.TranslateTransform(0, zeroPosition);
                using (Pen penZero = screenStyle.ZeroLinePenProperty.GetPen())
                {
                    grfx.DrawLine(penZero, screenStyle.ScaleSpacing, 0, this.Width, 0);
                }
                using(Brush brushText = new SolidBrush(screenStyle.ZeroLinePenProperty.PenColor))
                {
                    SizeF sf = grfx.MeasureString("0", this.Font);
                    grfx.DrawString("0", this.Font, brushText, (sf.Width < screenStyle.ScaleSpacing ? screenStyle.ScaleSpacing - sf.Width : 2), -sf.Height / 2);
                }
                grfx.TranslateTransform(0, -zeroPosition);
            }
            #endregion 繪製zero點
            #region 繪製資料路徑
            lock (channelCollection.SyncRoot)
            {
                Int32 length = CalculateLongestSeriesLength();
                if (length > 0 && this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
                {
                    for (Int32 channelIndex = 0; channelIndex < channelCollection.Count; channelIndex++)
                    {
                        Channel channel = channelCollection[channelIndex];
                        lock (channel.SyncRoot)
                        {
                            // Number of samples that fit across the plot area, capped at the
                            // longest length, plus one more point so the last interval is drawn.
                            // Example: a plot width of 550 at 10 pixels per sample gives 55 + 1 =
                            // 56 points.
                            zero = (Int32)Math.Min(((this.ClientSize.Width - screenStyle.ScaleSpacing) / dataSpacing), length);
                            zero++;
                            // Channels without data draw nothing, including no average or peak
                            // text.
                            if (channel.RealCount > 0)
                            {
                                #region 繪製Average Line及Average Value
                                if (channel.SeriesStyle.IsDrawAverageLine)
                                {
                                    // The average row is zeroPosition minus the average times
                                    // 50/yScale. The average text sits just above the line at the
                                    // scale margin.
                                    move = (Int32)Math.Round((Double)zeroPosition - channel.AverageValue * GridSpacing / yScale);
                                    grfx.TranslateTransform(0, move);
                                    using (Pen pen = channel.SeriesStyle.AverageLinePenProperty.GetPen())
                                    {
                                        grfx.DrawLine(pen, screenStyle.ScaleSpacing, 0, this.ClientSize.Width - 1, 0);
                                    }
                                    if (channel.SeriesStyle.IsDrawAverageValue)
                                    {
                                        using (Brush brushText = new SolidBrush(channel.SeriesStyle.AverageLinePenProperty.PenColor))
                                        {
                                            grfx.DrawString(channel.AverageValue.ToString("N" + channel.AverageNumberDecimalDigits),
                                                this.Font, brushText, screenStyle.ScaleSpacing, -Font.GetHeight() - 2);
                                        }
                                    }
                                    grfx.TranslateTransform(0, -move);
                                }
                                #endregion 繪製Average Line及Average Value
                                #region 繪製序列路徑
                                using (Pen pen = channel.SeriesStyle.SeriesLinePenProperty.GetPen())
                                {
                                    // The first segment starts off the right edge at the zero row.
                                    // Sample d is placed d*dataSpacing pixels left of the last
                                    // column, so index 0 is at the right edge. Only min(zero,
                                    // Count) samples are drawn for each channel.
                                    Point begin = new Point(this.Width + 100, 0);
                                    Int32 count = Math.Min(zero, channel.Count);
                                    GraphicsState gs;
                                    gs = grfx.Save();
                                    grfx.TranslateTransform(0, zeroPosition);
                                    Single scaleY = 1;
                                    // If the largest absolute value would map to more pixels than
                                    // the limit below, Y coordinates are computed scaled down by
                                    // scaleY. The transform then scales them back by 1/scaleY, so
                                    // the integer points stay in range while the drawn shape
                                    // matches.
                                    value = Math.Abs(channel.MaximumValue);
                                    if (Math.Abs(channel.MinimumValue) > value)
                                    {
                                        value = Math.Abs(channel.MinimumValue);
                                    }
                                    value = Math.Round(0d - value * GridSpacing / yScale);
                                    value *= -1;
                                    if (value > 1.07374176e+09)
                                    {
                                        scaleY = (Single)(1000000000 / value);
                                    }
                                    // scaleY stays 1 in the usual case, which makes this scale a
                                    // no-op. The Save and Restore calls around it undo both this
                                    // scale and the zero-row translation.
                                    grfx.ScaleTransform(1, 1F / scaleY);
                                    for (Int32 d = 0; d < count; d++)
                                    {
                                        Point end = new Point((Int32)(Math.Round((Double)this.ClientSize.Width - 1 - (Double)d * dataSpacing)),
                                            (Int32)(Math.Round((scaleY * channel[d] * GridSpacing / yScale) * -1)));
                                        grfx.DrawLine(pen, begin, end);
                                        begin = end;
                                    }
                                    grfx.Restore(gs);
                                }
                                #endregion 繪製序列路徑
                                #region 繪製峰值文字
                                if (channel.SeriesStyle.IsShowPeakValue)
                                {
                                    using (Brush brushText = new SolidBrush(channel.SeriesStyle.SeriesLinePenProperty.PenColor))
                                    {
                                        // Maximum and minimum rows are computed like the average
                                        // row, then clamped so the text stays on screen. The
                                        // minimum label is pushed down to stay at least one font
                                        // height below the maximum label, so the two do not
                                        // overlap.
                                        Int32 topMarginPosition = (Int32)Math.Round((Double)zeroPosition - channel.MaximumValue * GridSpacing / yScale);
                                        Int32 bottomMarginPosition = (Int32)Math.Round((Double)zeroPosition - channel.MinimumValue * GridSpacing / yScale);
                                        if (topMarginPosition - Font.Height / 2 < 0)
                                        {
                                            topMarginPosition = Font.Height / 2;
                                        }
                                        else if (topMarginPosition + Font.Height / 2 >= this.ClientSize.Height)
                                        {
                                            topMarginPosition = this.ClientSize.Height - Font.Height / 2;
                                        }
                                        if (bottomMarginPosition - Font.Height / 2 < 0)
                                        {
                                            bottomMarginPosition = Font.Height / 2;
                                        }
                                        else if (bottomMarginPosition + Font.Height / 2 >= this.ClientSize.Height)
                                        {
                                            bottomMarginPosition = this.ClientSize.Height - Font.Height / 2;
                                        }
                                        if (bottomMarginPosition - topMarginPosition < Font.Height)
                                        {
                                            bottomMarginPosition = topMarginPosition + Font.Height;
                                        }
                                        grfx.DrawString(channel.MaximumValue.ToString("N" + channel.PeakNumberDecimalDigits),
                                            this.Font, brushText, screenStyle.ScaleSpacing + 5, topMarginPosition - Font.Height / 2);
                                        grfx.DrawString(channel.MinimumValue.ToString("N" + channel.PeakNumberDecimalDigits),
                                            this.Font, brushText, screenStyle.ScaleSpacing + 5, bottomMarginPosition - Font.Height / 2);
                                    }
                                }
                                #endregion 繪製峰值文字
                            }
                        }
                    }
                }
            }
            #endregion 繪製資料路徑
            #region 繪製游標
            // Cursors are 3-pixel yellow lines with an orange disc holding their letter. In
            // horizontal mode a's disc sits below its line and b's above; in vertical mode a's
            // disc sits to the right and b's to the left. At the home positions, the two discs
            // face each other.
            if (bShowCursor)
            {
                using (Font cursorSymbolFont = new Font("Arial", 10, FontStyle.Bold))
                using (Brush orangeBrush = new SolidBrush(Color.FromArgb(255, 128, 0)))
                using (StringFormat cursorSymbolStringFormat = new StringFormat())
                using (Pen penYellow = new Pen(Color.Yellow, 3))
                {
                    cursorSymbolStringFormat.LineAlignment = StringAlignment.Center;
                    cursorSymbolStringFormat.Alignment = StringAlignment.Center;
                    if (cursorType == CursorType.Horizontal)
                    {
                        if (this.Height > 0)
                        {
                            Rectangle rect = new Rectangle();
                            pos = this.ClientSize.Height / 4;
                            zero = pos - aCursorOffset_H;
                            rect.X = screenStyle.ScaleSpacing + 5;
                            rect.Y = zero + 3;
                            rect.Width = 14;
                            rect.Height = 14;
                            grfx.DrawLine(penYellow, screenStyle.ScaleSpacing, zero, this.ClientSize.Width - 1, zero);
                            grfx.FillEllipse(orangeBrush, rect);
                            grfx.DrawString("a", cursorSymbolFont, Brushes.Black, rect, cursorSymbolStringFormat);
                            pos = this.ClientSize.Height * 3 / 4;
                            zero = pos - bCursorOffset_H;
                            rect.Y = zero - 2 - rect.Height;
                            grfx.DrawLine(penYellow, screenStyle.ScaleSpacing, zero, this.ClientSize.Width - 1, zero);
                            grfx.FillEllipse(orangeBrush, rect);
                            grfx.DrawString("b", cursorSymbolFont, Brushes.Black, rect, cursorSymbolStringFormat);
                        }
                    }
                    else
                    {
                        if (this.ClientSize.Width - screenStyle.ScaleSpacing > 0)
                        {
                            Rectangle rect = new Rectangle();
                            pos = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) / 4;
                            zero = pos + aCursorOffset_V;
                            rect.X = zero + 3;
                            rect.Y = 2;
                            rect.Width = 14;
                            rect.Height = 14;
                            grfx.DrawLine(penYellow, zero, 0, zero, this.ClientSize.Height - 1);
                            grfx.FillEllipse(orangeBrush, rect);
                            grfx.DrawString("a", cursorSymbolFont, Brushes.Black, rect, cursorSymbolStringFormat);
                            pos = screenStyle.ScaleSpacing + (this.ClientSize.Width - screenStyle.ScaleSpacing) * 3 / 4;
                            zero = pos + bCursorOffset_V;
                            rect.X = zero - 2 - rect.Width;
                            grfx.DrawLine(penYellow, zero, 0, zero, this.ClientSize.Height - 1);
                            grfx.FillEllipse(orangeBrush, rect);
                            grfx.DrawString("b", cursorSymbolFont, Brushes.Black, rect, cursorSymbolStringFormat);
                        }
                    }
                }
            }
            #endregion 繪製游標
            #region 繪製邊框
            // The border is drawn last over the full control bounds, so no trace or grid line
            // overwrites it.
            ControlPaint.DrawBorder3D(grfx, 0, 0, this.Width, this.Height, border3DStyle);
            #endregion 繪製邊框
        }
	}
}
