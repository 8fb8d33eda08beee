/*
 * Shows a Figure by wrapping each of its Charts in a DrawPanel, and tracks the active tool, the
 * selection and the property-grid object for the selected element. Undo and redo go to an
 * UndoRedoManager. Assigning Figure either disposes the previous figure's DrawPanels or, if
 * SaveState parked them first, leaves them in a PlotPanelState and starts fresh collections;
 * SaveState therefore has to run before the switch if the old figure's panels and history are to
 * survive. DestoryState and DestoryAllState later free parked panels and managers. Save and SaveAs
 * write the figure as a binary-serialized .spf file, a column text file or a bitmap image, and the
 * static constructor builds shared GDI objects and cursors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SDAClass;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Resources;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SDAInterface;
using System.ComponentModel;

namespace SDAPlotForm.Component
{
    /// <summary>
    /// 繪圖面板
    /// </summary>
    public partial class PlotPanel : UserControl, ILanguage
    {
        //常數值
        private const int RopXOR = 0x660046;
        /// <summary>
        /// Side length of the square bitmap made in the static constructor; it is used as both
        /// width and height, so the bitmap is 8 by 8.
        /// </summary>
        private const int SelectedSqureLen = 8;
        private const int TitleToChartSpace = 6;
        private const int ChartToScaleXSpace = 6;
        private const int ScaleXToLabelXSpace = 8;
        private const int ScaleYToChartSpace = 6;
        private const int LabelYToSacleYSpace = 8;

        //要多語系的字串
        public static string strMessageTitle;
        /// <summary>
        /// Every PlotPanel shares these public static strings, so overwriting one changes it for
        /// all panels; the static constructor sets the Traditional Chinese defaults.
        /// </summary>
        public static string strSaveFailedForExtensionError;

        public static string strLineColor;
        public static string strLineStyle;
        public static string strLineWidth;
        
        public static string strDataCursorStyle;
        public static string strCreateNewCursor;
        public static string strDeleteCurrentCursor;
        public static string strDeleteAllCursor;
        public static string strDisplayLeftTop;
        public static string strDisplayLeftBottom;
        public static string strDisplayRightTop;
        public static string strDisplayRightBottom;
        
        /// <summary>
        /// 產生選取範圍的虛線的位圖
        /// </summary>
        public static IntPtr HbmpSqure;
        /// <summary>
        /// Memory DC with HbmpSqure selected into it and filled white by the static constructor;
        /// the shown code never releases it or the bitmap.
        /// </summary>
        public static IntPtr HdcMemBmpSqure;
        /// <summary>
        /// 產生放大鏡的游標
        /// </summary>
        public static Cursor CursorAmplify;
        /// <summary>
        /// 產生縮小鏡的游標
        /// </summary>
        public static Cursor CursorReduce;
        /// <summary>
        /// 產生資料游標的游標
        /// </summary>
        public static Cursor CursorDataCursor;

        /// <summary>
        /// 靜態建構子
        /// </summary>
        static PlotPanel()
        {
            strMessageTitle = "繪圖視窗";
            strSaveFailedForExtensionError = "儲存失敗!因為所輸入的副檔名無效!";

            strLineColor = "線條顏色...";
            strLineStyle = "線條樣式";
            strLineWidth = "線條寬度";

            strDataCursorStyle = "資料游標樣式";
            strCreateNewCursor = "建立新的資料游標";
            strDeleteCurrentCursor = "刪除目前資料游標";
            strDeleteAllCursor = "刪除全部的資料游標";
            strDisplayLeftTop = "數值顯示在左上角";
            strDisplayLeftBottom = "數值顯示在左下角";
            strDisplayRightTop = "數值顯示在右上角";
            strDisplayRightBottom = "數值顯示在右下角";

            // A temporary Control supplies a screen HDC so that the bitmap and memory DC match the
            // display format; this runs before any PlotPanel instance exists.
            Control c = new Control();
            Graphics g = c.CreateGraphics();
            IntPtr hdc = g.GetHdc();

            RECT rect;
            rect.left = 0;
            rect.right = SelectedSqureLen;
            rect.top = 0;
            rect.bottom = SelectedSqureLen;
            // COLORREF values are laid out as 0x00BBGGRR, so 0xFFFFFF sets all three channels to
            // 255, which is white.
            IntPtr hbrush = CreateSolidBrush(0xFFFFFF);
            HbmpSqure = CreateCompatibleBitmap(hdc, SelectedSqureLen, SelectedSqureLen);
            HdcMemBmpSqure = CreateCompatibleDC(hdc);
            // The bitmap has to be selected into the memory DC before FillRect so that the fill
            // lands in its pixels; the previously selected object that is returned is discarded.
            SelectObject(HdcMemBmpSqure, HbmpSqure);
            // FillRect leaves out the right and bottom edges, so the rectangle 0..8 covers pixels
            // 0 to 7 on each axis, which is exactly the 8 by 8 bitmap.
            FillRect(HdcMemBmpSqure, ref rect, hbrush);
            // The brush is only needed for the fill; the bitmap keeps the pixels after it is
            // deleted.
            DeleteObject(hbrush);

            // Only the temporary screen HDC and Graphics are released here; the compatible bitmap
            // and memory DC made from them stay alive in the static fields.
            g.ReleaseHdc(hdc);
            g.Dispose();
            c.Dispose();

            ComponentResourceManager rm = new ComponentResourceManager(typeof(PlotPanel));

            // Each cursor is stored as a byte-array resource and read through a MemoryStream. A
            // resource of another type fails the cast, and a missing one passes null to
            // MemoryStream; either exception surfaces as a TypeInitializationException the first
            // time PlotPanel is used.
            MemoryStream ms = new MemoryStream((byte[])rm.GetObject("amplify"));
            CursorAmplify = new Cursor(ms);
            ms.Close();
            ms.Dispose();

            ms = new MemoryStream((byte[])rm.GetObject("reduce"));
            CursorReduce = new Cursor(ms);
            ms.Close();
            ms.Dispose();

            ms = new MemoryStream((byte[])rm.GetObject("DataCursor"));
            CursorDataCursor = new Cursor(ms);
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// Figure物件中的Text發生變化時
        /// </summary>
        public event EventHandler FigureTextChanged;

        /// <summary>
        /// 當前面板的Undo或Redo狀態變為不啟動時
        /// </summary>
        public event EventHandler<UndoRedoInactiveEventArgs> UndoRedoInactive;

        /// <summary>
        /// 當前面板的選取物件改變時
        /// </summary>
        public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;

        /// <summary>
        /// 當前Figure的屬性改變時
        /// </summary>
        internal event EventHandler FigurePropertyChanged;

        /// <summary>
        /// The three collections hold the same DrawPanels keyed three ways: by Chart, by position
        /// in Figure.Charts, and by id. The Figure setter fills them together, so any change must
        /// keep them in step.
        /// </summary>
        private Dictionary<Chart, DrawPanel> dictChart = new Dictionary<Chart, DrawPanel>();   //Chart為Key,DrawPanel為Value
        private List<DrawPanel> listDrawPanel = new List<DrawPanel>();   //以Chart位置為index的DrawPanel串列
        private Dictionary<uint, DrawPanel> dictIndentify = new Dictionary<uint, DrawPanel>();   //以index為Key,DrawPanel為Value

        private Figure figure;     //  儲存此面板要顯示的Figure物件

        /// <summary>
        /// Cleared by the Figure setter, the Tool setter and CancelTraceMouse; only
        /// CancelTraceMouse also releases mouse capture.
        /// </summary>
        private bool bTraceMouse = false;   //  是否進行觀察滑鼠經過路徑

        private ToolType tool;       //  目前的工具列按鈕是選到哪個按鈕
        /// <summary>
        /// Next id to hand to a new DrawPanel. It is reset to 0 for each figure and goes up by one
        /// per chart, and it is stored in PlotPanelState.
        /// </summary>
        private uint identify;

        /// <summary>
        /// Reset to null whenever the figure changes.
        /// </summary>
        private DrawPanel captureDrawPanel;     //  在左鍵按下被按下時為哪個DrawPanel物件

        /// <summary>
        /// An empty string means nothing has been saved for this figure, and Save() then falls back
        /// to SaveAs. It is set only after a successful .spf or .txt write.
        /// </summary>
        private string saveFilePath = "";       //  儲存目前開啟或儲存的檔案路徑
        private string saveDirectory = "";      //  儲存檔案時的目錄
        /// <summary>
        /// 1-based FilterIndex into the SaveAs filter list, where 1 is .spf; it survives figure
        /// changes.
        /// </summary>
        private int saveTypeIndex = 1;          //  儲存檔案的類型

        private UndoRedoManager undoRedoManager;   //  此面板支援Undo和Redo的動作管理類別

        /// <summary>
        /// True while the current figure's collections and undo manager are held in a
        /// PlotPanelState. The Figure setter then replaces them instead of disposing them, and it
        /// resets the flag after every change.
        /// </summary>
        private bool saveStateFlag;     //是否已暫存目前圖表的狀態
        private List<PlotPanelState> listPlotPanelState = new List<PlotPanelState>();  //儲存圖表紀錄的狀態物件集合

        private PropertyGridFigure pgFigure;   //用來管理Figure的屬性
        private PropertyGridChart pgChart;     //用來管理Chart的屬性
        private PropertyGridSeries pgSeries;   //用來管理Series的屬性
        private PropertyGridLegend pgLegend;   //用來管理Legend的屬性
        private PropertyGridLabel pgLabel;     //用來管理Label的屬性

        /// <summary>
        /// Only stored and returned in the code shown.
        /// </summary>
        private bool bSuppressFigurePropertyChangedEvent;  //是否要抑制FigurePropertyChanged事件

        private IContainer components;
        private PlotPanel.DrawPanelContextMenuTrip LineContextMenu;
        private ToolStripMenuItem lineColorMenuItem;
        private ToolStripMenuItem lineStyleMenuItem;
        private ToolStripMenuItem lineWidthMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ColorDialog colorDialog1;
        private PlotPanel.DrawPanelContextMenuTrip DataCursorContextMenu;
        private ToolStripMenuItem dataCursorStyleMenuItem;
        private ToolStripMenuItem createNewDataCursorMenuItem;
        private ToolStripMenuItem deleteCurrentDataCursorMenuItem;
        private ToolStripMenuItem deleteAllDataCursorMenuItem;
        private ToolStripMenuItem numericLeftBottomMenuItem;
        private ToolStripMenuItem numericLeftTopMenuItem;
        private ToolStripMenuItem numericRightBottomMenuItem;
        private ToolStripMenuItem numericRightTopMenuItem;

        //Win32 RECT結構
        [StructLayout(LayoutKind.Sequential)]
        struct RECT
        {
            /// <summary>
            /// Sequential layout in the order left, top, right, bottom matches the Win32 RECT that
            /// FillRect receives by reference.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        /// <summary>
        /// GDI handles are passed as raw IntPtr values, so any bitmap, DC or brush created through
        /// these calls must be freed with DeleteObject or DeleteDC by the caller.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hgdiobj);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteDC(IntPtr hdc);
        [DllImport("user32.dll")]
        private static extern int FillRect(IntPtr hdc, ref RECT rect, IntPtr hBrush);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateSolidBrush(UInt32 color);

        /// <summary>
        /// 此面板是否已設置輸入的Figure物件
        /// </summary>
        public bool HasFigure
        {
            get { return (figure != null); }
        }

        /// <summary>
        /// 取得是否可以undo的動作
        /// </summary>
        public bool CanUndo
        {
            // Reports on whichever manager the Figure setter installed last, so it reflects only
            // the current figure's history.
            get { return undoRedoManager.CanUndo; }
        }

        /// <summary>
        /// 取得是否可以redo的動作
        /// </summary>
        public bool CanRedo
        {
            get { return undoRedoManager.CanRedo; }
        }

        /// <summary>
        /// 目前面板上的Figure物件
        /// </summary>
        public Figure Figure
        {
            get { return figure; }
            // Assigning the same instance does nothing; any other value tears down or parks the
            // current figure's state, rebuilds the DrawPanels and repaints.
            set
            {
                //檢查value值是否在listPlotStateList已經存在的Figure有重複
                if (figure != value)
                {
                    // A figure already held in a saved state is refused before any teardown, so a
                    // failed assignment leaves the panel unchanged. This also stops one Figure
                    // from getting a second set of DrawPanels while its parked set still exists.
                    if (value != null)
                    {
                        foreach (PlotPanelState state in listPlotPanelState)
                        {
                            if (state.Figure == value)
                            {
                                throw new ApplicationException("所設定的圖表在之前已儲存在狀態裡，請先清除所有狀態紀錄，或是還原此狀態!");
                            }
                        }
                    }

                    //先根據saveStateFlag旗標儲存原有的PlotPanelSaveState
                    if (saveStateFlag)
                    {
                        //因為此時儲存原有的PlotPanelSaveState，因此可以參照到原有figure物件，再重新更新下列資訊
                        foreach (PlotPanelState state in listPlotPanelState)
                        {
                            // Updates the outgoing figure's parked state with the current id
                            // counter, tool and save settings, so it holds the latest values
                            // rather than those from the SaveState call.
                            if (state.Figure == figure)
                            {
                                state.Identify = identify;
                                state.Tool = tool;

                                state.SaveDirectory = saveDirectory;
                                state.SaveFilePath = saveFilePath;
                                state.SaveTypeIndex = saveTypeIndex;
                                break;
                            }
                        }
                    }

                    //因為figure已做儲存，因此再新增figure時，不會影響figure類別，
                    //此時需建立新的DrawPanel相關集合
                    if (saveStateFlag)
                    {
                        // New collections are allocated here instead of clearing the old ones, so
                        // the parked DrawPanels and the collections holding them stay untouched.
                        dictChart = new Dictionary<Chart, DrawPanel>();
                        listDrawPanel = new List<DrawPanel>();
                        dictIndentify = new Dictionary<uint, DrawPanel>();
                    }
                    else
                    {
                        //先釋放DrawPanel物件
                        foreach (DrawPanel drawPanel in listDrawPanel)
                        {
                            // Without a saved state no one else holds these panels, so they are
                            // disposed before the collections are emptied.
                            drawPanel.Dispose();
                        }

                        dictChart.Clear();
                        listDrawPanel.Clear();
                        dictIndentify.Clear();
                    }

                    // Ids restart at 0 for each figure.
                    identify = 0;

                    bTraceMouse = false;
                    captureDrawPanel = null;

                    tool = ToolType.None;

                    // Only the path is cleared; saveDirectory and saveTypeIndex are kept, so the
                    // next SaveAs opens in the last folder with the last file type.
                    saveFilePath = "";

                    if (figure != null)
                    {
                        // Unsubscribing stops the outgoing figure's later changes from reaching
                        // this panel.
                        figure.ChartCollectionItemModified -= figure_ChartCollectionItemModified;
                        figure.ChartCollectionModified -= figure_ChartCollectionModified;
                        figure.ChartCollectionItemPropertyChanged -= figure_ChartCollectionItemPropertyChanged;
                        figure.ChartCollectionItemSeriesCountChanged -= figure_ChartCollectionItemSeriesCountChanged;
                        figure.TextChanged -= figure_TextChanged;
                        figure.BackColorChanged -= figure_BackColorChanged;
                        figure.CellRangeChanged -= figure_CellRangeChanged;
                    }

                    figure = value;

                    if (figure == null)
                    {
                        BackColor = SystemColors.Control;

                        // A parked manager belongs to its PlotPanelState, so it is disposed only
                        // when nothing was parked. The replacement manager is created but not
                        // started.
                        if (saveStateFlag == false)
                            undoRedoManager.Dispose();

                        undoRedoManager = new UndoRedoManager(this);

                        //有註冊過的事件
                        undoRedoManager.UndoRedoInactive += undoRedoManager_UndoRedoInactive;

                        // A null selection tells listeners there is nothing to show.
                        OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(null));
                    }
                    else
                    {
                        figure.ChartCollectionItemModified += figure_ChartCollectionItemModified;
                        figure.ChartCollectionModified += figure_ChartCollectionModified;
                        figure.ChartCollectionItemPropertyChanged += figure_ChartCollectionItemPropertyChanged;
                        figure.ChartCollectionItemSeriesCountChanged += figure_ChartCollectionItemSeriesCountChanged;
                        figure.TextChanged += figure_TextChanged;
                        figure.BackColorChanged += figure_BackColorChanged;
                        figure.CellRangeChanged += figure_CellRangeChanged;

                        //若此Figure具有Chart時，則將各個Chart包裝在DrawPanel類別裡
                        if (figure.Charts.Count > 0)
                        {
                            // A single delegate instance is shared by every DrawPanel
                            // subscription.
                            EventHandler<DrawPanel.SelectedObjectChangedEventArgs> handler = drawPanel_SelectedObjectChanged;
                            foreach (Chart ct in figure.Charts)
                            {
                                // For a figure with three charts, the panels get ids 0, 1 and 2,
                                // and identify ends at 3.
                                DrawPanel drawPanel = new DrawPanel(identify, this, ct);
                                dictChart.Add(ct, drawPanel);
                                listDrawPanel.Add(drawPanel);
                                dictIndentify.Add(identify, drawPanel);
                                ++identify;
                                drawPanel.SelectedObjectChanged += handler;
                            }

                            // Layout runs only when at least one chart exists.
                            LayoutChart();
                        }

                        BackColor = figure.BackColor;

                        // The old manager now belongs to the saved state, so a new one is created
                        // and started at once.
                        if (saveStateFlag)
                        {
                            undoRedoManager = new UndoRedoManager(this);

                            //有註冊過的事件
                            undoRedoManager.UndoRedoInactive += undoRedoManager_UndoRedoInactive;
                            undoRedoManager.Start();
                        }
                        else
                        {
                            // The existing manager is reused: its history is cleared if it is
                            // already running, otherwise it is started, as after construction or
                            // after a null figure.
                            if (undoRedoManager.IsStart)
                                undoRedoManager.Clear();
                            else
                                undoRedoManager.Start();
                        }

                        //選取figure物件要更改預設屬性格與顯示的物件
                        OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(pgFigure));
                    }

                    // The new figure has no saved state yet.
                    saveStateFlag = false;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否製做此物件能進行觀察滑鼠經過路徑boolean值
        /// </summary>
        public bool IsTraceMouse
        {
            get { return bTraceMouse; }
        }

        /// <summary>
        /// 更換目前工具為?
        /// </summary>
        public ToolType Tool
        {
            get { return tool; }
            set
            {
                // Assigning the current tool again has no effect, and tracing stays on.
                if (tool != value)
                {
                    tool = value;
                    bTraceMouse = false;    //將Mouse設為無法觀察的path路徑

                    if (figure != null && 
                        figure.Charts.Count > 0)
                    {
                        // Only the last DrawPanel in the list is checked for a selection or mouse
                        // motion, the same panel PropertyGridObj reads.
                        DrawPanel drawPanel = listDrawPanel[listDrawPanel.Count - 1];

                        if (drawPanel.Selected)
                        {
                            drawPanel.CancelSelectObject();
                            // Cancelling a chart selection moves the reported selection back to
                            // the figure.
                            OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(pgFigure));
                        }

                        drawPanel.CancelMouseMotion();
                    }
                }
            }
        }

        /// <summary>
        /// 取得選取表格中的物件所屬的PropertyGridObject物件
        /// </summary>
        public PropertyGridObject PropertyGridObj
        {
            // Returns null without a figure, and pgFigure when the figure has no charts. Otherwise
            // the result follows the selection type of the last DrawPanel: the three label kinds
            // share pgLabel, and any other type falls back to pgFigure.
            get
            {
                if (HasFigure)
                {
                    if (listDrawPanel.Count == 0)
                        return pgFigure;

                    switch (listDrawPanel[listDrawPanel.Count - 1].SelectedObjType)
                    {
                        case DrawPanel.SelectedObjectType.Chart: return pgChart;
                        case DrawPanel.SelectedObjectType.Series: return pgSeries;
                        case DrawPanel.SelectedObjectType.Legend: return pgLegend;
                        case DrawPanel.SelectedObjectType.LabelX: return pgLabel;
                        case DrawPanel.SelectedObjectType.LabelY: return pgLabel;
                        case DrawPanel.SelectedObjectType.LabelTitle: return pgLabel;
                        default: return pgFigure;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// 取得或設定是否要抑制FigurePropertyChanged事件
        /// </summary>
        internal bool SuppressFigurePropertyChangedEvent
        {
            get { return bSuppressFigurePropertyChangedEvent; }
            set { bSuppressFigurePropertyChangedEvent = value; }
        }

        /// <summary>
        /// 建構子
        /// </summary>
        public PlotPanel()
        {
            // Double buffering is on before any figure is shown.
            InitializeComponent();
            DoubleBuffered = true;

            // The five property-grid objects are created once and reused for every figure shown
            // later.
            pgFigure = new PropertyGridFigure(this);
            pgChart = new PropertyGridChart(this);
            pgSeries = new PropertyGridSeries(this);
            pgLegend = new PropertyGridLegend(this);
            pgLabel = new PropertyGridLabel(this);

            // This manager is not started here; the first non-null Figure assignment starts it.
            undoRedoManager = new UndoRedoManager(this);

            //有註冊過的事件
            undoRedoManager.UndoRedoInactive += undoRedoManager_UndoRedoInactive;
        }

        /// <summary>
        /// 取消觀察滑鼠經過路徑
        /// </summary>
        public void CancelTraceMouse()
        {
            // Acts only while tracing, and also releases mouse capture.
            if (bTraceMouse)
            {
                bTraceMouse = false;
                Capture = false;
            }
        }

        /// <summary>
        /// 返回以前動作
        /// </summary>
        public void Undo()
        {
            undoRedoManager.Undo();
        }

        /// <summary>
        /// 重做前一個返回動作
        /// </summary>
        public void Redo()
        {
            undoRedoManager.Redo();
        }

        /// <summary>
        /// 列印視窗
        /// </summary>
        /// <param name="grfx">要被繪出圖形的繪圖區域</param>
        public void Print(Graphics grfx)
        {
            // Each DrawPanel draws itself onto the given Graphics in chart order; unlike the image
            // save, no background is filled first.
            foreach (DrawPanel drawPanel in listDrawPanel)
            {
                drawPanel.Print(grfx);
            }
        }

        /// <summary>
        /// 如果目前已有儲存目錄及名稱，則則儲存的類型、目錄路徑及檔案名稱與上次儲存/開啟時相同；如果目前連一次都沒有儲存或開啟過，則同「另存圖表為…」的執行方式。
        /// </summary>
        public void Save()
        {
            // Does nothing without a figure. An empty path means there has been no successful .spf
            // or .txt save for this figure, so the dialog is shown instead.
            if (HasFigure)
            {
                if (saveFilePath == "")
                    SaveAs();
                else
                    Save(saveFilePath);
            }
        }

        /// <summary>
        /// 儲存圖表所需執行的動作(呼叫 SaveFileDialog 另行選擇儲存的類型、目錄路徑及檔案名稱)
        /// </summary>
        public void SaveAs()
        {
            if (HasFigure)
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    // Offers "United" before the first save, otherwise the previous name without
                    // its extension.
                    if (saveFilePath == "")
                        saveFileDialog.FileName = "United";
                    else
                        saveFileDialog.FileName = Path.GetFileNameWithoutExtension(saveFilePath);

                    saveFileDialog.AddExtension = true;
                    saveFileDialog.RestoreDirectory = true;
                    // Filter indexes are 1 .spf, 2 .txt, 3 .bmp, 4 .jpg and 5 .png.
                    saveFileDialog.Filter = "Plot Form File (*.spf)|*.spf|Text File (*.txt)|*.txt|Image File (*.bmp)|*.bmp|Image File (*.jpg)|*.jpg|Image File (*.png)|*.png";
                    // A remembered directory that no longer exists is ignored, and the dialog
                    // picks its own.
                    if (saveDirectory != "" && Directory.Exists(saveDirectory))
                        saveFileDialog.InitialDirectory = saveDirectory;

                    saveFileDialog.FilterIndex = saveTypeIndex;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string ext = Path.GetExtension(saveFileDialog.FileName);
                        ext = ext.ToLower();
                        // Only the .spf filter is checked against the typed extension. With any
                        // other filter, Save(path) goes by the extension itself, so choosing the
                        // text filter and typing a.png writes a PNG.
                        if (saveFileDialog.FilterIndex == 1 &&
                            ext != ".spf")
                        {
                            MessageBox.Show(this, strSaveFailedForExtensionError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // Directory and type are remembered before writing, so they are kept even
                        // if the write then fails.
                        saveDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
                        saveTypeIndex = saveFileDialog.FilterIndex;

                        Save(saveFileDialog.FileName);
                    }
                }
            }
        }

        private void Save(string path)
        {
            // The format comes from the lower-cased extension, so ".PNG" and ".png" behave the
            // same.
            string ext = Path.GetExtension(path);
            ext = ext.ToLower();

            // Set only by the .spf and .txt branches, so an image save never changes saveFilePath.
            bool suc = false;
            switch (ext)
            {
                case ".spf":
                    {
                        FileStream fs = null;
                        try
                        {
                            // FileMode.Create overwrites an existing file, and BinaryFormatter
                            // writes the whole object graph reachable from the Figure.
                            fs = new FileStream(path, FileMode.Create);
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(fs, figure);

                            suc = true;
                        }
                        catch (Exception ex)
                        {
                            // On failure the message is shown and suc stays false, so saveFilePath
                            // keeps its old value even though the file may already be truncated.
                            MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        finally
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                    }
                    break;
                case ".txt":
                    {
                        FileStream fs = null;
                        StreamWriter sw = null;
                        StringBuilder sb = new StringBuilder();
                        try
                        {
                            fs = new FileStream(path, FileMode.Create);
                            sw = new StreamWriter(fs);

                            //寫入所有Chart物件
                            int chartIndex = 0;
                            foreach (Chart chart in figure.Charts)
                            {
                                ++chartIndex;
                                if (chart.Count > 0)
                                {
                                    //以各個Series的LineName作一個斷落，再各個Series的D對應的X和Y寫出來
                                    int maxSeriesCount = chart[0].Count;

                                    // Header line shaped like "Chart1 : A,B,C", using each series'
                                    // LineName.
                                    sb.Append(chart[0].LineName);
                                    for (int i = 1; i < chart.Count; ++i)
                                    {
                                        sb.Append("," + chart[i].LineName);

                                        if (chart[i].Count > maxSeriesCount)
                                            maxSeriesCount = chart[i].Count;
                                    }

                                    sw.WriteLine("Chart" + chartIndex + " : " + sb.ToString());
                                    sw.WriteLine();
                                    // The StringBuilder is reused for each line and emptied after
                                    // it is written.
                                    sb.Remove(0, sb.Length);

                                    //根據同一行將Series的位置對應的X和Y寫出來
                                    for (int i = 0; i < maxSeriesCount; ++i)
                                    {
                                        for (int j = 0; j < chart.Count; ++j)
                                        {
                                            Series series = chart[j];
                                            if (i >= series.Count)
                                            {
                                                // A series with no point at this row gets a blank
                                                // padded cell so later columns stay aligned; in the
                                                // last column nothing is added at all.
                                                if (j != chart.Count - 1)
                                                    sb.Append(("".PadRight(15) + " , ").PadRight(50));
                                            }
                                            else
                                            {
                                                PointD d = series[i];
                                                // Values are rounded to 9 decimal places before
                                                // formatting.
                                                d.X = Math.Round(d.X, 9);
                                                d.Y = Math.Round(d.Y, 9);
                                                if (j == chart.Count - 1)
                                                {
                                                    // For the point (1.5, 2), "1.5" and "2" are each
                                                    // padded to 15 characters and joined by " , ".
                                                    // Columns other than the last add a trailing " , "
                                                    // (36 characters) and are padded to 50. Text longer
                                                    // than 15 characters is not cut, so it shifts the
                                                    // columns after it.
                                                    sb.Append(d.X.ToString().PadRight(15) + " , " +
                                                              d.Y.ToString().PadRight(15));
                                                }
                                                else
                                                {
                                                    sb.Append((d.X.ToString().PadRight(15) + " , " +
                                                              d.Y.ToString().PadRight(15) + " , ").PadRight(50));
                                                }
                                            }
                                        }
                                        sw.WriteLine(sb.ToString());
                                        sb.Remove(0, sb.Length);
                                    }

                                    sw.WriteLine();
                                }
                                else
                                {
                                    // A chart with no series writes only its header and a blank
                                    // line.
                                    sw.WriteLine("Chart" + chartIndex + " : ");
                                    sw.WriteLine();
                                }
                            }

                            suc = true;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        finally
                        {
                            // The writer is closed before the stream so that buffered text is
                            // flushed to the file.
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
                    {
                        // The image is exactly the size of the control's client area.
                        using (Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height))
                        {
                            using (Graphics grfx = Graphics.FromImage(bmp))
                            {
                                using (Brush brush = new SolidBrush(BackColor))
                                {
                                    // The panel's BackColor fills the whole image first, then each
                                    // DrawPanel draws over it in chart order.
                                    grfx.FillRectangle(brush, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                    foreach (DrawPanel drawPanel in listDrawPanel)
                                    {
                                        drawPanel.Draw(grfx);
                                    }

                                    // Only writing the file is inside the try block, and success
                                    // is not recorded, so saveFilePath stays as it was.
                                    try
                                    {
                                        switch (ext)
                                        {
                                            case ".bmp": bmp.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                                                break;
                                            case ".jpg": bmp.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                                                break;
                                            case ".png": bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                                                break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(this, ex.Message, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    // Reached for any extension other than the five handled above; nothing is
                    // written.
                    MessageBox.Show(this, strSaveFailedForExtensionError, strMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
            }

            if (suc)
                saveFilePath = path;
        }

        /// <summary>
        /// 把目前的Figure存到Panel中的暫存狀態串列中
        /// </summary>
        /// <param name="state">輸出參數,回傳存取的PlotPanelState物件</param>
        /// <returns>true為呼叫此函式,反之false</returns>
        public bool SaveState(out PlotPanelState state)
        {
            // Without a figure it returns false and state stays null.
            state = null;
            if (HasFigure)
            {
                //如果當前figure有先前狀態,則修改先前的狀態為目前狀態
                if (saveStateFlag)
                {
                    // The figure is already parked, so the existing entry is updated and returned
                    // instead of adding another. The Figure setter refuses duplicates, so at most
                    // one entry matches.
                    foreach (PlotPanelState plotState in listPlotPanelState)
                    {
                        if (plotState.Figure == figure)
                        {
                            state = plotState;
                            state.Identify = identify;
                            state.Tool = tool;

                            state.SaveDirectory = saveDirectory;
                            state.SaveFilePath = saveFilePath;
                            state.SaveTypeIndex = saveTypeIndex;
                        }
                    }
                }
                //如果當前Figure沒有先前狀態,則新增一個狀態為目前狀態
                else
                {
                    // The state takes the live collections and manager, and setting the flag makes
                    // the next Figure assignment leave them undisposed.
                    state = new PlotPanelState(figure, identify, dictChart, listDrawPanel,
                        dictIndentify, undoRedoManager, tool, saveFilePath, saveDirectory, saveTypeIndex);

                    saveStateFlag = true;
                    listPlotPanelState.Add(state);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 刪除某個Figure所設置過的狀態
        /// </summary>
        /// <param name="state">欲清除的Figure狀態</param>
        public void DestoryState(PlotPanelState state)
        {
            // A state not found in the list is ignored completely.
            if (listPlotPanelState.Remove(state))
            {
                //如果當前的Figure狀態為指定清除狀態的話,把先前面板儲存交動作狀態的旗標去除
                if (state.Figure == figure)
                {
                    // The current figure's panels and manager are still in use, so only the flag
                    // is cleared; the next Figure change then disposes them normally.
                    saveStateFlag = false;
                }
                //如果當前的Figure狀態不為指接清除的狀態,則將之清除所有的DrawPanel物件
                else
                {
                    // The panels and manager of a figure not on screen are no longer referenced by
                    // the panel, so they are disposed here.
                    state.UndoRedoManager.Dispose();

                    foreach (DrawPanel drawPanel in state.ListDrawPanel)
                    {
                        drawPanel.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 刪除所有Figure所有的狀態除了當前的Figure狀態
        /// </summary>
        public void DestoryAllState()
        {
            foreach (PlotPanelState state in listPlotPanelState)
            {
                // The current figure's state is dropped without disposing anything, because its
                // panels and manager are live.
                if (state.Figure != figure)
                {
                    state.UndoRedoManager.Dispose();

                    foreach (DrawPanel drawPanel in state.ListDrawPanel)
                    {
                        drawPanel.Dispose();
                    }
                }
            }

            // With no states left, the current panels will be disposed at the next figure change.
            saveStateFlag = false;
            listPlotPanelState.Clear();
        }
    }
}
