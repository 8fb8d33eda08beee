/*
 * Builds the fixed catalogue of servo-drive parameters behind this editing form and prepares its
 * run-time state. The constructor fills five jagged tables (symbols, descriptions, initial values,
 * units and range strings) for eight groups PA to PH. They are indexed [group][slot], take their
 * sizes from ParameterNumbers, and choose some entries by GlobalVariable.ServoType. It then blanks
 * the setting-value buffers, sets attribute bits, overrides a few SDA defaults, builds per-mode
 * lists of Parameter pairs, loads header strings and wires print events. Last it builds the
 * floating edit box, helper panel and pop-up manager around designer controls, so
 * InitializeComponent must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using CustomPopManager;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using EUControl;
using SDAClass;
using System.Diagnostics.CodeAnalysis;
using SDAControl;
using Oscilloscope;
using long_64 = System.Int64;
using ulong_64 = System.UInt64;
using EU_S64 = System.Int64;
using EU_U64 = System.UInt64;

namespace GalvoNor.FunctionDlg
{
    internal partial class ParameterListForm : FunctionForm
    {
        #region 全域變數
        //定義參數群的個數
        readonly private String[] ParameterGroupSymbols = new String[]{"PA", "PB", "PC", "PD", "PE", "PF", "PG", "PH"};
        //定義各參數群的參數個數
        readonly private int[] ParameterNumbers = new int[] { 45, 30, 45, 30, 15, 35, 50, 50 };
        //定義參數組名稱
        readonly private String[] HideParameterGroupNames = new string[4]{"PE:測試開發使用", "PF:隱藏內部參數", 
            "PG:隱藏馬達參數", "PH:隱藏測試機參數"};

        #region 訊息
        //欄位名稱訊息
        private string strParameter = "參數";
        /// <summary>
        /// Column captions for the parameter table. Like the other message strings in this region,
        /// they are ordinary instance fields rather than readonly, so any method of the partial
        /// class can replace their text after construction.
        /// </summary>
        private string strSymbol = "簡稱";
        private string strDescription = "說明";
        private string strSetValue = "設定值";
        private string strInitialValue = "初始值";
        private string strUnit = "單位";
        /// <summary>
        /// Caption for the column that shows the Ranges strings set in the constructor. Their
        /// bounds come in two notations: hexadecimal with a trailing h, as in "0000-1125h", and
        /// plain decimal that may be signed, as in "-30000-30000".
        /// </summary>
        private string strRange = "範圍";
        //檔頭訊息字串
        private string strNotCyvalorFile = "這不是原廠驅動器的參數檔!";
        /// <summary>
        /// Status texts for reading a parameter file. Each already carries its closing punctuation,
        /// so text built from them needs nothing added at the end.
        /// </summary>
        private string strReadEnd = "參數檔讀取完成!";
        private string strReadFailed = "參數檔讀取失敗!";
        /// <summary>
        /// Label texts ending in "==&gt;" or "..."; the arrow form reads as a label that is
        /// followed by whatever is appended after it, such as the path or exception text the
        /// messages name.
        /// </summary>
        private string strFilePath = "參數檔案路徑 ==>";
        private string strStartRead = "開始讀取...";
        private string strException = "產生例外訊息 ==>";
        /// <summary>
        /// Text for a file whose header content does not match. The infoHeader table built near the
        /// end of the constructor is the header data this form keeps, under a region comment that
        /// marks it for comparison.
        /// </summary>
        private string strHeadetInfoNotMatch = "無法成功開啟參數檔，因為標頭檔內容不一致!";
        //參數內容訊息
        private string strParameterRepeat = "此參數重複出現! (PS:一律以第一次出現為準!)";
        /// <summary>
        /// The message spells the expected hex form as 0x followed by four hex digits. The Ranges
        /// strings in this constructor write hex bounds differently, as four digits with a trailing
        /// h, and InitialValues stores codes such as "000D" with no prefix.
        /// </summary>
        private string strHexFormatFalse = "設定值格式不正確!16進位參數設定值的格式必須是0xNNNN(N:為0-9或A-F的字元)";
        /// <summary>
        /// Decimal counterpart of the hex format text. One message covers both a malformed number
        /// and a number that is too large or too small, so it does not say which of these happened.
        /// </summary>
        private string strDecFormatFalse = "設定值格式不正確或是設定值太大或太小!";
        /// <summary>
        /// Text for an out-of-range setting. Its wording names the factory default as the
        /// replacement, and the only table of defaults built in this constructor is InitialValues.
        /// </summary>
        private string strParameterOverRange = "設定值超出範圍，將自動設成出廠預設值!";
        /// <summary>
        /// Text for a parameter file whose content is incomplete. For scale, the catalogue built in
        /// the constructor has 300 slots in total: 45+30+45+30+15+35+50+50.
        /// </summary>
        private string strParameterLack = "參數檔的內容不完整!";
        /// <summary>
        /// Launch-failure text for an external office application. The message itself states the
        /// likely cause, that the office suite is not installed.
        /// </summary>
        private string strExcelNotExe = "Excel不能被啟動!可能電腦並未安裝Office。";
        /// <summary>
        /// Text for failing to create a worksheet. It is kept separate from the launch-failure text
        /// so the two failures can be reported differently.
        /// </summary>
        private string strBuildExcelSheetFailed = "無法建立Excel的工作頁!";
        /// <summary>
        /// Text for a blank spreadsheet cell. Like the over-range text, it names the factory
        /// default as the value that takes the cell's place.
        /// </summary>
        private string strCellBlankSpace = "儲存格內容是空白的，將自動設成出廠預設值!";
        /// <summary>
        /// Second application launch-failure text, worded like the first apart from the application
        /// it names.
        /// </summary>
        private string strWordNotExe = "Word不能被啟動!可能電腦並未安裝Office。";
        #endregion
        //宣告欄位的字串陣列

        #region //宣告Symbols陣列
        private String[][] Symbols = new String[TotalParameterGroupNumber][];
        #endregion

        #region //宣告Descriptions陣列
        /// <summary>
        /// Outer arrays are allocated here with null elements, and the constructor gives each group
        /// an inner array of ParameterNumbers[g] strings. TotalParameterGroupNumber has to equal 8:
        /// the constructor writes groups 0 to 7, and its loops index ParameterNumbers, which has
        /// exactly eight entries.
        /// </summary>
        private String[][] Descriptions = new String[TotalParameterGroupNumber][];
        #endregion

        #region //宣告InitialValues陣列
        /// <summary>
        /// Factory default for each slot, kept as text because the table mixes four-digit codes,
        /// some with hex letters such as "000D", and plain numbers such as "10000". An empty string
        /// marks a slot that has no default.
        /// </summary>
        private String[][] InitialValues = new String[TotalParameterGroupNumber][];
        #endregion

        #region //宣告Units陣列
        /// <summary>
        /// Unit label for each slot; an empty string means no unit. One PB entry embeds a line
        /// break ("kpps,\npulse,rpm"), and one PC entry uses the literal 無 instead of an empty
        /// string.
        /// </summary>
        private String[][] Units = new String[TotalParameterGroupNumber][];
        #endregion

        #region //宣告Ranges陣列
        /// <summary>
        /// Allowed range for each slot, stored as display text. The minus sign and the separator
        /// are the same character, so "-9999-9999" means -9999 to 9999 and "-32768-32767" is the
        /// full signed 16-bit span. An empty string means no range is given.
        /// </summary>
        private String[][] Ranges = new String[TotalParameterGroupNumber][];
        #endregion

        /// <summary>
        /// One bit array per group, sized in the constructor to twice the group's slot count; for
        /// PA that is 45 × 2 = 90 bits. The indexes set later are bit positions in this doubled
        /// array, not slot numbers. BitArray starts with every bit false, so only the positions
        /// named in the constructor become true.
        /// </summary>
        private BitArray[] parameterAttributeFlags = new BitArray[TotalParameterGroupNumber];
        /// <summary>
        /// Current setting text for each slot, in the same [group][slot] layout as the catalogue
        /// tables. The constructor fills every slot with an empty string, which its own comment
        /// calls the uninitialised state.
        /// </summary>
        private String[][] settingValues = new String[TotalParameterGroupNumber][];
        /// <summary>
        /// Second buffer with the same shape and the same empty-string start as settingValues. The
        /// two can therefore be compared or copied slot by slot without length checks.
        /// </summary>
        private String[][] tempSettingValues = new String[TotalParameterGroupNumber][];

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it work before any
        /// file has been chosen.
        /// </summary>
        private String parameterFileName = "";
        /// <summary>
        /// Receives the designer-set window title, copied from Text near the end of the constructor
        /// after InitializeComponent has set it. Until that copy it holds an empty string.
        /// </summary>
        private String titleName = "";

        //宣告參數變更旗標
        private BitArray[] parameterChangedFlags = new BitArray[TotalParameterGroupNumber];

        //開啟參數檔時的訊息代碼
        private List<int> listOpenMsgCode = new List<int>();
        //比較編輯器參數和參數檔時的訊息代碼
        private List<int> listCompareMsgCode = new List<int>();

        //驅動器一般參數的位置
        private int basicParameterGroupNumber = 13;

        #region 列印動作
        //存放從驅動器傳回來的參數值
        private List<Parameter> printParameters = new List<Parameter>();
        //目前列印的頁數
        private int currentPrintPageNumber = 1;
        #endregion
        #endregion

        /// <summary>
        /// ParameterListForm的類別建構子
        /// </summary>
        public ParameterListForm()
            : base("ParameterListForm")
        {
            // Must come first. Later steps use designer-created members such as excelTable1,
            // tabControl1, printDialog1 and printPreviewDialog1, and these would still be null if
            // this call moved below them.
            InitializeComponent();
            
            //設定所有普通參數總數
            normalParameterSum = 0;

            // Adds the counts of the first NormalParameterGroupNumber groups in order. With a
            // value of 4 this gives 45 + 30 + 45 + 30 = 150, and all eight groups would give 300.
            // The total is set to zero just above, so the sum starts from a known value whatever
            // the field held before.
            for (int ParaGroupIndex = 0; ParaGroupIndex < NormalParameterGroupNumber; ParaGroupIndex++)
            {
                // Each pass adds one group's slot count; after the pass for PB (index 1) the
                // running total is 45 + 30 = 75.
                normalParameterSum = normalParameterSum + ParameterNumbers[ParaGroupIndex];
            }

            // Sizes the per-group bit arrays from the same counts used by the tables.
            // parameterChangedFlags gets one bit per slot (PB: 30 bits) and
            // parameterAttributeFlags gets two (PB: 60 bits). This loop has to run before the
            // attribute bits are set further down, because a null array element would throw there.
            for (int i = 0; i < TotalParameterGroupNumber; i++)
            {
                //指定參數變更旗標陣列的大小
                this.parameterChangedFlags[i] = new BitArray(ParameterNumbers[i]);
                //設定參數屬性旗標
                this.parameterAttributeFlags[i] = new BitArray(ParameterNumbers[i] * 2);
            }

            /* 設定參數簡稱 */
            #region 設定PA群的參數簡稱
            Symbols[0] = new string[ParameterNumbers[0]];
            // Every table shares the same [group][slot] coordinates, so one slot index reads
            // across all five. For example, PA slot 5 is CMX, described as 電子齒輪比分子, with initial
            // value "1", no unit and range "1-32767".
            Symbols[0][0] = "STY";
            Symbols[0][1] = "ATUM";
            Symbols[0][2] = "ATUL";
            Symbols[0][3] = "HMOV";
            Symbols[0][4] = "TL1";
            Symbols[0][5] = "CMX";
            Symbols[0][6] = "CDV";
            Symbols[0][7] = "HSPD1";
            Symbols[0][8] = "HSPD2";
            Symbols[0][9] = "HOF1";
            Symbols[0][10] = "HOF2";
            Symbols[0][11] = "INP";
            Symbols[0][12] = "PLSS";
            Symbols[0][13] = "ENR";
            Symbols[0][14] = "PO1H";
            Symbols[0][15] = "PO1L";
            Symbols[0][16] = "PO2H";
            Symbols[0][17] = "PO2L";
            Symbols[0][18] = "PO3H";
            Symbols[0][19] = "PO3L";
            Symbols[0][20] = "PO4H";
            Symbols[0][21] = "PO4L";
            Symbols[0][22] = "PO5H";
            Symbols[0][23] = "PO5L";
            Symbols[0][24] = "PO6H";
            Symbols[0][25] = "PO6L";
            Symbols[0][26] = "PO7H";
            Symbols[0][27] = "PO7L";
            Symbols[0][28] = "PO8H";
            Symbols[0][29] = "PO8L";
            Symbols[0][30] = "POV1";
            Symbols[0][31] = "POV2";
            Symbols[0][32] = "POV3";
            Symbols[0][33] = "POV4";
            Symbols[0][34] = "POV5";
            Symbols[0][35] = "POV6";
            Symbols[0][36] = "POV7";
            Symbols[0][37] = "POV8";
            Symbols[0][38] = "POL";
            Symbols[0][39] = "SPW";
            // An empty symbol here goes with a 預備 description, an empty initial value and an empty
            // range. The slot is still allocated so that later slots keep their indexes; PA slots
            // 43 and 44 follow the same pattern.
            Symbols[0][40] = "";
            Symbols[0][41] = "BLK";
            Symbols[0][42] = "OVPE";
            Symbols[0][43] = "";
            Symbols[0][44] = "";
            #endregion

            #region 設定PB群的參數簡稱
            // Each inner array is created with exactly ParameterNumbers[g] slots before it is
            // filled. Writing index 30 or higher in PB would throw IndexOutOfRangeException, so
            // adding a parameter means raising its count in ParameterNumbers first.
            Symbols[1] = new string[ParameterNumbers[1]];
            Symbols[1][0] = "NHF1";
            Symbols[1][1] = "NHD1";
            Symbols[1][2] = "NLP";
            Symbols[1][3] = "PST";
            Symbols[1][4] = "FFC";
            Symbols[1][5] = "GD1";
            Symbols[1][6] = "PG1";
            Symbols[1][7] = "VG1";
            Symbols[1][8] = "VIC";
            Symbols[1][9] = "VFG";
            Symbols[1][10] = "CDP";
            Symbols[1][11] = "CDS";
            Symbols[1][12] = "CDT";
            Symbols[1][13] = "GD2";
            Symbols[1][14] = "PG2";
            Symbols[1][15] = "VG2";
            Symbols[1][16] = "VIC2";
            Symbols[1][17] = "SFLT";
            Symbols[1][18] = "TQC";
            Symbols[1][19] = "SJIT";
            Symbols[1][20] = "NHF2";
            Symbols[1][21] = "NHD2";
            Symbols[1][22] = "MVS";
            Symbols[1][23] = "VDC";
            Symbols[1][24] = "";
            Symbols[1][25] = "";
            Symbols[1][26] = "";
            Symbols[1][27] = "";
            Symbols[1][28] = "";
            Symbols[1][29] = "";
            #endregion

            #region 設定PC群的參數簡稱
            Symbols[2] = new string[ParameterNumbers[2]];
            Symbols[2][0] = "STA";
            Symbols[2][1] = "STB";
            Symbols[2][2] = "STC";
            Symbols[2][3] = "JOG";
            Symbols[2][4] = "SC1";
            Symbols[2][5] = "SC2";
            Symbols[2][6] = "SC3";
            Symbols[2][7] = "SC4";
            Symbols[2][8] = "SC5";
            Symbols[2][9] = "SC6";
            Symbols[2][10] = "SC7";
            Symbols[2][11] = "VCM";
            Symbols[2][12] = "TLC";
            Symbols[2][13] = "MOD";
            Symbols[2][14] = "SVZR";
            Symbols[2][15] = "MBR";
            Symbols[2][16] = "ZSP";
            Symbols[2][17] = "COP1";
            Symbols[2][18] = "COP2";
            Symbols[2][19] = "SNO";
            Symbols[2][20] = "CMS";
            Symbols[2][21] = "BPS";
            Symbols[2][22] = "SIC";
            Symbols[2][23] = "DMD";
            Symbols[2][24] = "TL2";
            Symbols[2][25] = "VCO";
            Symbols[2][26] = "TLO";
            Symbols[2][27] = "MO1";
            Symbols[2][28] = "MO2";
            Symbols[2][29] = "MOG1";
            Symbols[2][30] = "MOG2";
            Symbols[2][31] = "CMX2";
            Symbols[2][32] = "CMX3";
            Symbols[2][33] = "CMX4";
            // In this group only slots 34 and 35 depend on drive type; SDA names them and SDB
            // leaves them empty. A ServoType other than SDA or SDB enters neither branch, and
            // those two slots then stay null instead of empty.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Symbols[2][34] = "VCL";
                Symbols[2][35] = "BRP";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Symbols[2][34] = "";
                Symbols[2][35] = "";
            }
            // Slot 36 is written after the branch, so MCS is present for both drive types.
            Symbols[2][36] = "MCS";
            Symbols[2][37] = "";
            Symbols[2][38] = "";
            Symbols[2][39] = "";
            Symbols[2][40] = "";
            Symbols[2][41] = "";
            Symbols[2][42] = "";
            Symbols[2][43] = "";
            Symbols[2][44] = "";
            #endregion

            #region 設定PD群的參數簡稱
            Symbols[3] = new string[ParameterNumbers[3]];
            Symbols[3][0] = "DIA1";
            Symbols[3][1] = "DI1";
            Symbols[3][2] = "DI2";
            Symbols[3][3] = "DI3";
            Symbols[3][4] = "DI4";
            Symbols[3][5] = "DI5";
            Symbols[3][6] = "DI6";
            Symbols[3][7] = "DI7";
            Symbols[3][8] = "DI8";
            Symbols[3][9] = "DO1";
            Symbols[3][10] = "DO2";
            Symbols[3][11] = "DO3";
            Symbols[3][12] = "DO4";
            Symbols[3][13] = "DO5";
            Symbols[3][14] = "DIF";
            Symbols[3][15] = "IOS";
            Symbols[3][16] = "DOP1";
            Symbols[3][17] = "DOP2";
            Symbols[3][18] = "DOP3";
            Symbols[3][19] = "DOP4";
            Symbols[3][20] = "DIA2";
            Symbols[3][21] = "";
            Symbols[3][22] = "";
            Symbols[3][23] = "";
            Symbols[3][24] = "";
            Symbols[3][25] = "";
            Symbols[3][26] = "";
            Symbols[3][27] = "";
            Symbols[3][28] = "";
            Symbols[3][29] = "";
            #endregion

            #region 設定PE群的參數簡稱
            // PE is the first of the four groups labelled in HideParameterGroupNames ("PE:"
            // through "PH:"). Only slots 0 and 1 get symbols here, yet later tables still give
            // several unnamed PE slots real data; slot 9, for example, has default 5500, unit rpm
            // and range 0-6000.
            Symbols[4] = new string[ParameterNumbers[4]];
            Symbols[4][0] = "SDM";
            Symbols[4][1] = "MTP";
            Symbols[4][2] = "";
            Symbols[4][3] = "";
            Symbols[4][4] = "";
            Symbols[4][5] = "";
            Symbols[4][6] = "";
            Symbols[4][7] = "";
            Symbols[4][8] = "";
            Symbols[4][9] = "";
            Symbols[4][10] = "";
            Symbols[4][11] = "";
            Symbols[4][12] = "";
            Symbols[4][13] = "";
            Symbols[4][14] = "";
            #endregion

            #region 設定PF群的參數簡稱
            // Only ALH0 to ALH5 have symbols in PF. Slot 34 has no symbol but does have a
            // description, default "1005" and range "0-32767", so an empty symbol alone does not
            // mean a slot is unused.
            Symbols[5] = new string[ParameterNumbers[5]];
            Symbols[5][0] = "ALH0";
            Symbols[5][1] = "ALH1";
            Symbols[5][2] = "ALH2";
            Symbols[5][3] = "ALH3";
            Symbols[5][4] = "ALH4";
            Symbols[5][5] = "ALH5";
            Symbols[5][6] = "";
            Symbols[5][7] = "";
            Symbols[5][8] = "";
            Symbols[5][9] = "";
            Symbols[5][10] = "";
            Symbols[5][11] = "";
            Symbols[5][12] = "";
            Symbols[5][13] = "";
            Symbols[5][14] = "";
            Symbols[5][15] = "";
            Symbols[5][16] = "";
            Symbols[5][17] = "";
            Symbols[5][18] = "";
            Symbols[5][19] = "";
            Symbols[5][20] = "";
            Symbols[5][21] = "";
            Symbols[5][22] = "";
            Symbols[5][23] = "";
            Symbols[5][24] = "";
            Symbols[5][25] = "";
            Symbols[5][26] = "";
            Symbols[5][27] = "";
            Symbols[5][28] = "";
            Symbols[5][29] = "";
            Symbols[5][30] = "";
            Symbols[5][31] = "";
            Symbols[5][32] = "";
            Symbols[5][33] = "";
            Symbols[5][34] = "";
            #endregion

            #region 設定PG群的參數簡稱
            // PG names only slot 0 (SAT). Slots 28 to 47 still receive descriptions and "0-32767"
            // ranges further down, but their symbols and initial values are empty.
            Symbols[6] = new string[ParameterNumbers[6]];
            Symbols[6][0] = "SAT";
            Symbols[6][1] = "";
            Symbols[6][2] = "";
            Symbols[6][3] = "";
            Symbols[6][4] = "";
            Symbols[6][5] = "";
            Symbols[6][6] = "";
            Symbols[6][7] = "";
            Symbols[6][8] = "";
            Symbols[6][9] = "";
            Symbols[6][10] = "";
            Symbols[6][11] = "";
            Symbols[6][12] = "";
            Symbols[6][13] = "";
            Symbols[6][14] = "";
            Symbols[6][15] = "";
            Symbols[6][16] = "";
            Symbols[6][17] = "";
            Symbols[6][18] = "";
            Symbols[6][19] = "";
            Symbols[6][20] = "";
            Symbols[6][21] = "";
            Symbols[6][22] = "";
            Symbols[6][23] = "";
            Symbols[6][24] = "";
            Symbols[6][25] = "";
            Symbols[6][26] = "";
            Symbols[6][27] = "";
            Symbols[6][28] = "";
            Symbols[6][29] = "";
            Symbols[6][30] = "";
            Symbols[6][31] = "";
            Symbols[6][32] = "";
            Symbols[6][33] = "";
            Symbols[6][34] = "";
            Symbols[6][35] = "";
            Symbols[6][36] = "";
            Symbols[6][37] = "";
            Symbols[6][38] = "";
            Symbols[6][39] = "";
            Symbols[6][40] = "";
            Symbols[6][41] = "";
            Symbols[6][42] = "";
            Symbols[6][43] = "";
            Symbols[6][44] = "";
            Symbols[6][45] = "";
            Symbols[6][46] = "";
            Symbols[6][47] = "";
            Symbols[6][48] = "";
            Symbols[6][49] = "";
            #endregion

            #region 設定PH群的參數簡稱
            Symbols[7] = new string[ParameterNumbers[7]];
            // PH names only slot 0 (PTN). Its other populated slots, such as 14 to 23 and 32 to
            // 35, are identified only by their descriptions and ranges.
            Symbols[7][0] = "PTN";
            Symbols[7][1] = "";
            Symbols[7][2] = "";
            Symbols[7][3] = "";
            Symbols[7][4] = "";
            Symbols[7][5] = "";
            Symbols[7][6] = "";
            Symbols[7][7] = "";
            Symbols[7][8] = "";
            Symbols[7][9] = "";
            Symbols[7][10] = "";
            Symbols[7][11] = "";
            Symbols[7][12] = "";
            Symbols[7][13] = "";
            Symbols[7][14] = "";
            Symbols[7][15] = "";
            Symbols[7][16] = "";
            Symbols[7][17] = "";
            Symbols[7][18] = "";
            Symbols[7][19] = "";
            Symbols[7][20] = "";
            Symbols[7][21] = "";
            Symbols[7][22] = "";
            Symbols[7][23] = "";
            Symbols[7][24] = "";
            Symbols[7][25] = "";
            Symbols[7][26] = "";
            Symbols[7][27] = "";
            Symbols[7][28] = "";
            Symbols[7][29] = "";
            Symbols[7][30] = "";
            Symbols[7][31] = "";
            Symbols[7][32] = "";
            Symbols[7][33] = "";
            Symbols[7][34] = "";
            Symbols[7][35] = "";
            Symbols[7][36] = "";
            Symbols[7][37] = "";
            Symbols[7][38] = "";
            Symbols[7][39] = "";
            Symbols[7][40] = "";
            Symbols[7][41] = "";
            Symbols[7][42] = "";
            Symbols[7][43] = "";
            Symbols[7][44] = "";
            Symbols[7][45] = "";
            Symbols[7][46] = "";
            Symbols[7][47] = "";
            Symbols[7][48] = "";
            Symbols[7][49] = "";
            #endregion

            /* 設定參數說明 */
            #region 設定PA群的參數說明
            Descriptions[0] = new string[ParameterNumbers[0]];
            // Descriptions follow the same slot order as Symbols. In the first four groups,
            // reserved slots read 預備; the four hidden groups leave their unnamed slots as empty
            // strings.
            Descriptions[0][0] = "控制模式設定值";
            Descriptions[0][1] = "自動調階模式的設定值";
            Descriptions[0][2] = "自動調階應答性的設定值";
            Descriptions[0][3] = "原點復歸模式";
            Descriptions[0][4] = "內部轉矩限制值1";
            Descriptions[0][5] = "電子齒輪比分子";
            Descriptions[0][6] = "電子齒輪比分母";
            Descriptions[0][7] = "第一段高速原點復歸速度設定";
            Descriptions[0][8] = "第二段高速原點復歸速度設定";
            Descriptions[0][9] = "原點復歸偏移圈數";
            Descriptions[0][10] = "原點復歸偏移脈波數";
            Descriptions[0][11] = "位置到達確認範圍";
            Descriptions[0][12] = "命令脈波選擇";
            Descriptions[0][13] = "檢出器輸出脈波數";
            Descriptions[0][14] = "內部位置命令1之位置旋轉圈數設定";
            Descriptions[0][15] = "內部位置命令1之位置脈波數設定";
            Descriptions[0][16] = "內部位置命令2之位置旋轉圈數設定";
            Descriptions[0][17] = "內部位置命令2之位置脈波數設定";
            Descriptions[0][18] = "內部位置命令3之位置旋轉圈數設定";
            Descriptions[0][19] = "內部位置命令3之位置脈波數設定";
            Descriptions[0][20] = "內部位置命令4之位置旋轉圈數設定";
            Descriptions[0][21] = "內部位置命令4之位置脈波數設定";
            Descriptions[0][22] = "內部位置命令5之位置旋轉圈數設定";
            Descriptions[0][23] = "內部位置命令5之位置脈波數設定";
            Descriptions[0][24] = "內部位置命令6之位置旋轉圈數設定";
            Descriptions[0][25] = "內部位置命令6之位置脈波數設定";
            Descriptions[0][26] = "內部位置命令7之位置旋轉圈數設定";
            Descriptions[0][27] = "內部位置命令7之位置脈波數設定";
            Descriptions[0][28] = "內部位置命令8之位置旋轉圈數設定";
            Descriptions[0][29] = "內部位置命令8之位置脈波數設定";
            Descriptions[0][30] = "內部位置命令控制1之移動速度設定";
            Descriptions[0][31] = "內部位置命令控制2之移動速度設定";
            Descriptions[0][32] = "內部位置命令控制3之移動速度設定";
            Descriptions[0][33] = "內部位置命令控制4之移動速度設定";
            Descriptions[0][34] = "內部位置命令控制5之移動速度設定";
            Descriptions[0][35] = "內部位置命令控制6之移動速度設定";
            Descriptions[0][36] = "內部位置命令控制7之移動速度設定";
            Descriptions[0][37] = "內部位置命令控制8之移動速度設定";
            Descriptions[0][38] = "馬達迴轉方向選擇";
            Descriptions[0][39] = "特殊參數寫入";
            Descriptions[0][40] = "預備";
            Descriptions[0][41] = "設定參數區間之防寫入保護功能";
            Descriptions[0][42] = "位置誤差過大輸出準位";
            Descriptions[0][43] = "預備";
            Descriptions[0][44] = "預備";
            #endregion

            #region 設定PB群的參數說明
            Descriptions[1] = new string[ParameterNumbers[1]];
            Descriptions[1][0] = "機械共振抑制濾波器1的頻率";
            Descriptions[1][1] = "機械共振抑制濾波器1的衰減率";
            Descriptions[1][2] = "共振抑制低通濾波";
            Descriptions[1][3] = "位置命令濾波時間常數";
            Descriptions[1][4] = "位置前饋增益值";
            Descriptions[1][5] = "伺服馬達的負載慣量比";
            Descriptions[1][6] = "位置迴路增益";
            Descriptions[1][7] = "速度迴路增益";
            Descriptions[1][8] = "速度積分增益值";
            Descriptions[1][9] = "速度前饋增益值";
            Descriptions[1][10] = "增益切換的條件選擇";
            Descriptions[1][11] = "增益切換條件的值";
            Descriptions[1][12] = "增益切換的時間常數";
            Descriptions[1][13] = "伺服馬達與負載慣量比2";
            Descriptions[1][14] = "位置增益在增益切換時的改變率";
            Descriptions[1][15] = "速度增益在增益切換時的改變率";
            Descriptions[1][16] = "速度積分增益在增益切換時的改變率";
            Descriptions[1][17] = "速度命令低通平滑濾波時間參數";
            Descriptions[1][18] = "轉矩命令濾波時間常數";
            Descriptions[1][19] = "轉速回授濾波時間常數";
            Descriptions[1][20] = "機械共振抑制濾波器2的頻率";
            Descriptions[1][21] = "機械共振抑制濾波器2的衰減率";
            Descriptions[1][22] = "微振動抑制選擇";
            Descriptions[1][23] = "速度微分補償";
            Descriptions[1][24] = "預備";
            Descriptions[1][25] = "預備";
            Descriptions[1][26] = "預備";
            Descriptions[1][27] = "預備";
            Descriptions[1][28] = "預備";
            Descriptions[1][29] = "預備";
            #endregion

            #region 設定PC群的參數說明
            Descriptions[2] = new string[ParameterNumbers[2]];
            Descriptions[2][0] = "速度加速時間常數";
            Descriptions[2][1] = "速度減速時間常數";
            Descriptions[2][2] = "S型加減速時間常數";
            Descriptions[2][3] = "JOG速度命令";
            Descriptions[2][4] = "內部速度命令1(限制1)";
            Descriptions[2][5] = "內部速度命令2(限制2)";
            Descriptions[2][6] = "內部速度命令3(限制3)";
            Descriptions[2][7] = "內部速度命令4(限制4)";
            Descriptions[2][8] = "內部速度命令5(限制5)";
            Descriptions[2][9] = "內部速度命令6(限制6)";
            Descriptions[2][10] = "內部速度命令7(限制7)";
            Descriptions[2][11] = "類比指令速度(限制)最大回轉速度";
            Descriptions[2][12] = "類比轉矩指令最大輸出";
            Descriptions[2][13] = "類比輸出監控";
            Descriptions[2][14] = "類比速度電壓零電壓範圍";
            Descriptions[2][15] = "電磁煞車順序輸出時間";
            Descriptions[2][16] = "零速度信號輸出範圍";
            Descriptions[2][17] = "伺服閉鎖功能與電源瞬停再啟動選擇";
            Descriptions[2][18] = "異警履歷清除時的動作方法選擇";
            Descriptions[2][19] = "伺服驅動器通訊局號";
            Descriptions[2][20] = "通訊模式設定";
            Descriptions[2][21] = "通訊協定設定";
            Descriptions[2][22] = "串列通信時間逾時選擇";
            Descriptions[2][23] = "驅動器狀態顯示設定";
            Descriptions[2][24] = "內部轉矩限制值2";
            Descriptions[2][25] = "類比速度指令(限制)漂移量";
            Descriptions[2][26] = "類比轉矩指令(限制)漂移量";
            Descriptions[2][27] = "類比監控MON1的電壓漂移量";
            Descriptions[2][28] = "類比監控MON2的電壓漂移量";
            Descriptions[2][29] = "MON1類比監控輸出比例";
            Descriptions[2][30] = "MON2類比監控輸出比例";
            Descriptions[2][31] = "第二組電子齒比分子";
            Descriptions[2][32] = "第三組電子齒比分子";
            Descriptions[2][33] = "第四組電子齒比分子";
            // As with the symbols, only PC slots 34 and 35 vary by drive type. For SDB they read
            // 預備, matching the empty symbols in the same slots.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Descriptions[2][34] = "限制VC電壓";
                Descriptions[2][35] = "回生電阻保護功能";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Descriptions[2][34] = "預備";
                Descriptions[2][35] = "預備";
            }
            Descriptions[2][36] = "記憶體不寫入功能";
            Descriptions[2][37] = "預備";
            Descriptions[2][38] = "預備";
            Descriptions[2][39] = "預備";
            Descriptions[2][40] = "預備";
            Descriptions[2][41] = "預備";
            Descriptions[2][42] = "預備";
            Descriptions[2][43] = "預備";
            Descriptions[2][44] = "預備";
            #endregion

            #region 設定PD群的參數說明
            Descriptions[3] = new string[ParameterNumbers[3]];
            Descriptions[3][0] = "輸入訊號自動ON選擇";
            // SDA descriptions give connector pins (CN1-14 to CN1-21 for inputs, CN1-41 to CN1-45
            // for outputs), while SDB descriptions give the DI1–DI8 and DO1–DO5 terminal names.
            // The symbols in these slots are DI1–DI8 and DO1–DO5 for both types.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Descriptions[3][1] = "輸入訊號選擇1(CN1-14Pin)";
                Descriptions[3][2] = "輸入訊號選擇2(CN1-15Pin)";
                Descriptions[3][3] = "輸入訊號選擇3(CN1-16Pin)";
                Descriptions[3][4] = "輸入訊號選擇4(CN1-17Pin)";
                Descriptions[3][5] = "輸入訊號選擇5(CN1-18Pin)";
                Descriptions[3][6] = "輸入訊號選擇6(CN1-19Pin)";
                Descriptions[3][7] = "輸入訊號選擇7(CN1-20Pin)";
                Descriptions[3][8] = "輸入訊號選擇8(CN1-21Pin)";
                Descriptions[3][9] = "輸出信號選擇1(CN1-41Pin)";
                Descriptions[3][10] = "輸出信號選擇2(CN1-42Pin)";
                Descriptions[3][11] = "輸出信號選擇3(CN1-43Pin)";
                Descriptions[3][12] = "輸出信號選擇4(CN1-44Pin)";
                Descriptions[3][13] = "輸出信號選擇5(CN1-45Pin)";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Descriptions[3][1] = "輸入訊號選擇1(DI1)";
                Descriptions[3][2] = "輸入訊號選擇2(DI2)";
                Descriptions[3][3] = "輸入訊號選擇3(DI3)";
                Descriptions[3][4] = "輸入訊號選擇4(DI4)";
                Descriptions[3][5] = "輸入訊號選擇5(DI5)";
                Descriptions[3][6] = "輸入訊號選擇6(DI6)";
                Descriptions[3][7] = "輸入訊號選擇7(DI7)";
                Descriptions[3][8] = "輸入訊號選擇8(DI8)";
                Descriptions[3][9] = "輸出信號選擇1(DO1)";
                Descriptions[3][10] = "輸出信號選擇2(DO2)";
                Descriptions[3][11] = "輸出信號選擇3(DO3)";
                Descriptions[3][12] = "輸出信號選擇4(DO4)";
                Descriptions[3][13] = "輸出信號選擇5(DO5)";
            }
            // Written after the branch, so slots 14 to 20 have the same descriptions for every
            // drive type that reaches this line.
            Descriptions[3][14] = "數位輸入端子濾波時間選擇";
            Descriptions[3][15] = "軟體輸入接點通訊控制";
            Descriptions[3][16] = "設定LSN或LSP訊號Off時，伺服運轉急停模式";
            Descriptions[3][17] = "設定CR訊號的清除方式";
            Descriptions[3][18] = "選擇輸出異警碼";
            Descriptions[3][19] = "異警重置信號短路時的動作方法選擇";
            Descriptions[3][20] = "輸入訊號自動ON選擇2";
            Descriptions[3][21] = "預備";
            Descriptions[3][22] = "預備";
            Descriptions[3][23] = "預備";
            Descriptions[3][24] = "預備";
            Descriptions[3][25] = "預備";
            Descriptions[3][26] = "預備";
            Descriptions[3][27] = "預備";
            Descriptions[3][28] = "預備";
            Descriptions[3][29] = "預備";
            #endregion

            #region 設定PE群的參數說明
            Descriptions[4] = new string[ParameterNumbers[4]];
            Descriptions[4][0] = "SPI DAC 功能設定";
            Descriptions[4][1] = "馬達驅動器匹配選擇";
            Descriptions[4][2] = "";
            Descriptions[4][3] = "";
            Descriptions[4][4] = "";
            // PE slot 5 has a description and defaults (200 for SDA, 40 for SDB, range 0-1000)
            // even though its symbol is empty. Which hidden slots are in use therefore has to be
            // read from these other tables, not from Symbols.
            Descriptions[4][5] = "MBR功能開啟時,第一次進入外部端子中斷時，延遲Son off 的時間";
            Descriptions[4][6] = "過電壓異警偵測時間";
            Descriptions[4][7] = "低電壓異警偵測時間";
            Descriptions[4][8] = "過負載輸出準位(%)";
            Descriptions[4][9] = "過速度輸出準位(rpm)";
            // PE slot 10 exists only for SDA, with default 225, unit V and range 210-240, so the
            // default sits inside its own range. SDB gets empty strings in all four tables.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Descriptions[4][10] = "低電壓準位";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Descriptions[4][10] = "";
            }
            // This slot's range "0000-0002h" allows only the codes 0000, 0001 and 0002, and its
            // default is "0000".
            Descriptions[4][11] = "比例設定(0x000Z,Z=1代表PE11*1倍，Z=10，代表PE11*10倍，依此類推)";
            Descriptions[4][12] = "最小DC_BUS電壓顯示值";
            Descriptions[4][13] = "";
            Descriptions[4][14] = "";
            #endregion

            #region 設定PF群的參數說明
            Descriptions[5] = new string[ParameterNumbers[5]];
            Descriptions[5][0] = "異警履歷0";
            Descriptions[5][1] = "異警履歷1";
            Descriptions[5][2] = "異警履歷2";
            Descriptions[5][3] = "異警履歷3";
            Descriptions[5][4] = "異警履歷4";
            Descriptions[5][5] = "異警履歷5";
            Descriptions[5][6] = "";
            Descriptions[5][7] = "";
            Descriptions[5][8] = "";
            Descriptions[5][9] = "";
            Descriptions[5][10] = "";
            Descriptions[5][11] = "";
            Descriptions[5][12] = "";
            Descriptions[5][13] = "";
            Descriptions[5][14] = "";
            Descriptions[5][15] = "";
            Descriptions[5][16] = "";
            Descriptions[5][17] = "";
            Descriptions[5][18] = "";
            Descriptions[5][19] = "";
            Descriptions[5][20] = "";
            Descriptions[5][21] = "";
            Descriptions[5][22] = "";
            Descriptions[5][23] = "";
            Descriptions[5][24] = "";
            Descriptions[5][25] = "";
            Descriptions[5][26] = "";
            Descriptions[5][27] = "";
            Descriptions[5][28] = "";
            Descriptions[5][29] = "";
            Descriptions[5][30] = "";
            Descriptions[5][31] = "";
            Descriptions[5][32] = "";
            Descriptions[5][33] = "";
            // This description ends with a trailing space, which is kept as part of the stored
            // text.
            Descriptions[5][34] = "檢查碼(檢查是否已經寫入出廠預設值) ";
            #endregion

            #region 設定PG群的參數說明
            Descriptions[6] = new string[ParameterNumbers[6]];
            Descriptions[6][0] = "驅動器機種";
            Descriptions[6][1] = "";
            Descriptions[6][2] = "";
            Descriptions[6][3] = "";
            Descriptions[6][4] = "";
            Descriptions[6][5] = "";
            Descriptions[6][6] = "";
            Descriptions[6][7] = "";
            Descriptions[6][8] = "";
            Descriptions[6][9] = "";
            Descriptions[6][10] = "";
            Descriptions[6][11] = "";
            Descriptions[6][12] = "";
            Descriptions[6][13] = "";
            Descriptions[6][14] = "";
            Descriptions[6][15] = "";
            Descriptions[6][16] = "";
            Descriptions[6][17] = "";
            Descriptions[6][18] = "";
            Descriptions[6][19] = "";
            Descriptions[6][20] = "";
            Descriptions[6][21] = "";
            Descriptions[6][22] = "";
            Descriptions[6][23] = "";
            Descriptions[6][24] = "";
            Descriptions[6][25] = "";
            Descriptions[6][26] = "";
            Descriptions[6][27] = "";
            Descriptions[6][28] = "加速度穩態誤差";
            Descriptions[6][29] = "等速度穩態誤差";
            Descriptions[6][30] = "轉矩觀測器濾波參數";
            Descriptions[6][31] = "轉速回圈頻寬調整參數";
            Descriptions[6][32] = "交軸電流迴圈增益常數倍率參數";
            Descriptions[6][33] = "交軸電流迴圈積分常數倍率參數";
            Descriptions[6][34] = "直軸電流迴圈增益常數倍率參數";
            Descriptions[6][35] = "直軸電流迴圈積分常數倍率參數";
            Descriptions[6][36] = "伺服閉鎖控制器位置增益常數";
            Descriptions[6][37] = "伺服閉鎖控制器轉速增益常數倍率參數";
            Descriptions[6][38] = "伺服閉鎖控制器轉速積分常數倍率參數";
            Descriptions[6][39] = "轉速限制器增益常數倍率參數";
            Descriptions[6][40] = "轉速限制器積分常數倍率參數";
            Descriptions[6][41] = "轉速回授低通濾波器時間常數";
            // Slots 42 to 47 have English descriptions while the rest are Chinese; the tables are
            // display data and do not require a single language.
            Descriptions[6][42] = "The resigon value1 of auto-tuning function";
            Descriptions[6][43] = "The resigon value2 of auto-tuning function";
            Descriptions[6][44] = "The resigon value3 of auto-tuning function";
            Descriptions[6][45] = "The vibration resigon value1 of auto-tuning function";
            Descriptions[6][46] = "The vibration resigon value2 of auto-tuning function";
            Descriptions[6][47] = "The maximun times of the vibration happened";
            Descriptions[6][48] = "";
            // Unlike the PC and PD branches, this one uses a plain else. Any drive type other than
            // SDA gets an empty string for PG slot 49, so the slot is never left null here.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Descriptions[6][49] = "轉矩模式之速度控制判斷觸發準位";
            }
            else
            {
                Descriptions[6][49] = "";
            }
            #endregion

            #region 設定PH群的參數說明
            // Most populated PH slots describe calibration readings and gains. Slot 47 is
            // described as a current-calibration completion flag, and slot 49 as the lock for the
            // test-machine mode named in slot 0.
            Descriptions[7] = new string[ParameterNumbers[7]];
            Descriptions[7][0] = "測試機模式(0:關閉,1:啟動)";
            Descriptions[7][1] = "";
            Descriptions[7][2] = "";
            Descriptions[7][3] = "";
            Descriptions[7][4] = "";
            Descriptions[7][5] = "";
            Descriptions[7][6] = "";
            Descriptions[7][7] = "";
            Descriptions[7][8] = "";
            Descriptions[7][9] = "";
            Descriptions[7][10] = "";
            Descriptions[7][11] = "";
            Descriptions[7][12] = "";
            Descriptions[7][13] = "";
            Descriptions[7][14] = "補償粗調OP的誤差，使得低電壓時，粗調與微調電壓相同";
            Descriptions[7][15] = "速度電壓0V時的OP1的AD值";
            Descriptions[7][16] = "速度電壓9V時的OP1的AD值";
            Descriptions[7][17] = "速度電壓0V時的OP2的AD值";
            Descriptions[7][18] = "速度電壓-9V時的OP1的AD值";
            Descriptions[7][19] = "速度電壓-1.4V時的OP2的AD值";
            Descriptions[7][20] = "速度電壓1.4V時的OP2的AD值";
            Descriptions[7][21] = "轉矩電壓0V時的OP的AD值";
            Descriptions[7][22] = "轉矩電壓-9V時的OP的AD值";
            Descriptions[7][23] = "VDC OP offset";
            Descriptions[7][24] = "";
            Descriptions[7][25] = "";
            Descriptions[7][26] = "";
            Descriptions[7][27] = "";
            Descriptions[7][28] = "";
            Descriptions[7][29] = "";
            Descriptions[7][30] = "";
            Descriptions[7][31] = "";
            Descriptions[7][32] = "IU1 Gain";
            Descriptions[7][33] = "IU2 Gain";
            Descriptions[7][34] = "IV1 Gain";
            Descriptions[7][35] = "IV2 Gain";
            Descriptions[7][36] = "";
            Descriptions[7][37] = "";
            Descriptions[7][38] = "";
            Descriptions[7][39] = "";
            Descriptions[7][40] = "";
            Descriptions[7][41] = "";
            Descriptions[7][42] = "";
            Descriptions[7][43] = "";
            Descriptions[7][44] = "";
            Descriptions[7][45] = "";
            Descriptions[7][46] = "";
            Descriptions[7][47] = "電流校正結束旗標";
            Descriptions[7][48] = "";
            Descriptions[7][49] = "測試機模式Lock( 0:Unlock, 1:Lock )";
            #endregion

            /* 設定初始值 */
            #region 設定PA群的初始值
            InitialValues[0] = new string[ParameterNumbers[0]];
            // Values are kept exactly as they will be shown. Several PA defaults are four-digit
            // codes, such as "1000" and "0002", whose matching ranges below use the hex notation
            // ("0000-1125h" for SDA).
            InitialValues[0][0] = "1000";
            InitialValues[0][1] = "0002";
            InitialValues[0][2] = "5";
            InitialValues[0][3] = "0000";
            InitialValues[0][4] = "100";
            InitialValues[0][5] = "1";
            InitialValues[0][6] = "1";
            // The homing-speed defaults differ by drive type. The SDA defaults 1000 and 50 fall
            // inside its ranges 1-2000 and 1-500, and the SDB defaults of 0 fall inside its range
            // 0-32767.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[0][7] = "1000";
                InitialValues[0][8] = "50";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[0][7] = "0";
                InitialValues[0][8] = "0";
            }
            InitialValues[0][9] = "0";
            InitialValues[0][10] = "0";
            InitialValues[0][11] = "100";
            InitialValues[0][12] = "0000";
            InitialValues[0][13] = "10000";
            InitialValues[0][14] = "0";
            InitialValues[0][15] = "0";
            InitialValues[0][16] = "0";
            InitialValues[0][17] = "0";
            InitialValues[0][18] = "0";
            InitialValues[0][19] = "0";
            InitialValues[0][20] = "0";
            InitialValues[0][21] = "0";
            InitialValues[0][22] = "0";
            InitialValues[0][23] = "0";
            InitialValues[0][24] = "0";
            InitialValues[0][25] = "0";
            InitialValues[0][26] = "0";
            InitialValues[0][27] = "0";
            InitialValues[0][28] = "0";
            InitialValues[0][29] = "0";
            InitialValues[0][30] = "1000";
            InitialValues[0][31] = "1000";
            InitialValues[0][32] = "1000";
            InitialValues[0][33] = "1000";
            InitialValues[0][34] = "1000";
            InitialValues[0][35] = "1000";
            InitialValues[0][36] = "1000";
            InitialValues[0][37] = "1000";
            InitialValues[0][38] = "0000";
            InitialValues[0][39] = "0000";
            InitialValues[0][40] = "";
            InitialValues[0][41] = "0000";
            InitialValues[0][42] = "3000";
            InitialValues[0][43] = "";
            InitialValues[0][44] = "";
            #endregion

            #region 設定PB群的初始值
            InitialValues[1] = new string[ParameterNumbers[1]];
            InitialValues[1][0] = "1000";
            InitialValues[1][1] = "0";
            InitialValues[1][2] = "0";
            InitialValues[1][3] = "3";
            InitialValues[1][4] = "0";
            InitialValues[1][5] = "10";
            InitialValues[1][6] = "35";
            InitialValues[1][7] = "817";
            InitialValues[1][8] = "48";
            InitialValues[1][9] = "0";
            InitialValues[1][10] = "0000";
            InitialValues[1][11] = "10";
            InitialValues[1][12] = "1";
            InitialValues[1][13] = "70";
            InitialValues[1][14] = "100";
            InitialValues[1][15] = "100";
            InitialValues[1][16] = "100";
            InitialValues[1][17] = "0";
            InitialValues[1][18] = "0";
            InitialValues[1][19] = "0";
            InitialValues[1][20] = "1000";
            InitialValues[1][21] = "0";
            InitialValues[1][22] = "0";
            InitialValues[1][23] = "980";
            InitialValues[1][24] = "";
            InitialValues[1][25] = "";
            InitialValues[1][26] = "";
            InitialValues[1][27] = "";
            InitialValues[1][28] = "";
            InitialValues[1][29] = "";
            #endregion

            #region 設定PC群的初始值
            InitialValues[2] = new string[ParameterNumbers[2]];
            InitialValues[2][0] = "200";
            InitialValues[2][1] = "200";
            InitialValues[2][2] = "0";
            InitialValues[2][3] = "300";
            InitialValues[2][4] = "100";
            InitialValues[2][5] = "500";
            InitialValues[2][6] = "1000";
            InitialValues[2][7] = "200";
            InitialValues[2][8] = "300";
            InitialValues[2][9] = "500";
            InitialValues[2][10] = "800";
            InitialValues[2][11] = "3000";
            InitialValues[2][12] = "100";
            // PC slot 13 changes notation with drive type: SDA stores the code "0100" against the
            // hex range 0000-0707h, while SDB stores "0" against the decimal range 0-32767.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[2][13] = "0100";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[2][13] = "0";
            }
            InitialValues[2][14] = "10";
            InitialValues[2][15] = "100";
            InitialValues[2][16] = "50";
            InitialValues[2][17] = "0010";
            InitialValues[2][18] = "0000";
            InitialValues[2][19] = "1";
            InitialValues[2][20] = "0010";
            InitialValues[2][21] = "0010";
            InitialValues[2][22] = "0";
            InitialValues[2][23] = "0000";
            InitialValues[2][24] = "100";
            InitialValues[2][25] = "0";
            InitialValues[2][26] = "0";
            InitialValues[2][27] = "0";
            InitialValues[2][28] = "0";
            // The MON1/MON2 output ratios default to 100 for SDA, the top of their 0-100 range,
            // and to 0 for SDB, whose range is 0-32767.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[2][29] = "100";
                InitialValues[2][30] = "100";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[2][29] = "0";
                InitialValues[2][30] = "0";
            }
            InitialValues[2][31] = "1";
            InitialValues[2][32] = "1";
            InitialValues[2][33] = "1";
            // SDA defaults 0 and 300 lie inside their ranges 0-20000 and 0-2000. SDB leaves both
            // slots empty, in line with its empty symbols and ranges.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[2][34] = "0";
                InitialValues[2][35] = "300";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[2][34] = "";
                InitialValues[2][35] = "";
            }
            InitialValues[2][36] = "0";
            InitialValues[2][37] = "";
            InitialValues[2][38] = "";
            InitialValues[2][39] = "";
            InitialValues[2][40] = "";
            InitialValues[2][41] = "";
            InitialValues[2][42] = "";
            InitialValues[2][43] = "";
            InitialValues[2][44] = "";
            #endregion

            #region 設定PD群的初始值
            InitialValues[3] = new string[ParameterNumbers[3]];
            // PD defaults are all four-digit codes, matching the hex ranges such as "0000-001Fh"
            // used for this group below.
            InitialValues[3][0] = "0000";
            InitialValues[3][1] = "0001";
            InitialValues[3][2] = "000D";
            InitialValues[3][3] = "0003";
            InitialValues[3][4] = "0004";
            InitialValues[3][5] = "0002";
            // DI6 to DI8 defaults depend on drive type: SDA uses 000F, 0012 and 0011, and SDB uses
            // 0005, 0018 and 0019. All of them fit the shared range 0000-001Fh, since the largest,
            // 0x19 = 25, is below 0x1F = 31.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[3][6] = "000F";
                InitialValues[3][7] = "0012";
                InitialValues[3][8] = "0011";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[3][6] = "0005";
                InitialValues[3][7] = "0018";
                InitialValues[3][8] = "0019";
            }
            InitialValues[3][9] = "0003";
            InitialValues[3][10] = "0008";
            InitialValues[3][11] = "0007";
            InitialValues[3][12] = "0005";
            InitialValues[3][13] = "0001";
            InitialValues[3][14] = "0002";
            InitialValues[3][15] = "0000";
            InitialValues[3][16] = "0000";
            InitialValues[3][17] = "0000";
            InitialValues[3][18] = "0000";
            InitialValues[3][19] = "0000";
            InitialValues[3][20] = "0000";
            InitialValues[3][21] = "";
            InitialValues[3][22] = "";
            InitialValues[3][23] = "";
            InitialValues[3][24] = "";
            InitialValues[3][25] = "";
            InitialValues[3][26] = "";
            InitialValues[3][27] = "";
            InitialValues[3][28] = "";
            InitialValues[3][29] = "";
            #endregion

            #region 設定PE群的初始值
            InitialValues[4] = new string[ParameterNumbers[4]];
            InitialValues[4][0] = "0000";
            InitialValues[4][1] = "0";
            InitialValues[4][2] = "";
            InitialValues[4][3] = "";
            InitialValues[4][4] = "";
            // PE slot 5 defaults to 200 for SDA and 40 for SDB, and both are within the range
            // 0-1000 set for that slot below.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[4][5] = "200";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[4][5] = "40";
            }
            InitialValues[4][6] = "30";
            InitialValues[4][7] = "200";
            InitialValues[4][8] = "120";
            InitialValues[4][9] = "5500";
            // 225 is the SDA default and sits inside the SDA-only range 210-240. For SDB the
            // slot's default, unit and range are all empty.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[4][10] = "225";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                InitialValues[4][10] = "";
            }
            InitialValues[4][11] = "0000";
            InitialValues[4][12] = "220";
            InitialValues[4][13] = "";
            InitialValues[4][14] = "";
            #endregion

            #region 設定PF群的初始值
            InitialValues[5] = new string[ParameterNumbers[5]];
            InitialValues[5][0] = "0000";
            InitialValues[5][1] = "0000";
            InitialValues[5][2] = "0000";
            InitialValues[5][3] = "0000";
            InitialValues[5][4] = "0000";
            InitialValues[5][5] = "0000";
            InitialValues[5][6] = "";
            InitialValues[5][7] = "";
            InitialValues[5][8] = "";
            InitialValues[5][9] = "";
            InitialValues[5][10] = "";
            InitialValues[5][11] = "";
            InitialValues[5][12] = "";
            InitialValues[5][13] = "";
            InitialValues[5][14] = "";
            InitialValues[5][15] = "";
            InitialValues[5][16] = "";
            InitialValues[5][17] = "";
            InitialValues[5][18] = "";
            InitialValues[5][19] = "";
            InitialValues[5][20] = "";
            InitialValues[5][21] = "";
            InitialValues[5][22] = "";
            InitialValues[5][23] = "";
            InitialValues[5][24] = "";
            InitialValues[5][25] = "";
            InitialValues[5][26] = "";
            InitialValues[5][27] = "";
            InitialValues[5][28] = "";
            InitialValues[5][29] = "";
            InitialValues[5][30] = "";
            InitialValues[5][31] = "";
            InitialValues[5][32] = "";
            InitialValues[5][33] = "";
            // The only populated PF default past the alarm-history slots; 1005 lies within slot
            // 34's range of 0-32767.
            InitialValues[5][34] = "1005";
            #endregion

            #region 設定PG群的初始值
            InitialValues[6] = new string[ParameterNumbers[6]];
            InitialValues[6][0] = "0000";
            InitialValues[6][1] = "";
            InitialValues[6][2] = "";
            InitialValues[6][3] = "";
            InitialValues[6][4] = "";
            InitialValues[6][5] = "";
            InitialValues[6][6] = "";
            InitialValues[6][7] = "";
            InitialValues[6][8] = "";
            InitialValues[6][9] = "";
            InitialValues[6][10] = "";
            InitialValues[6][11] = "";
            InitialValues[6][12] = "";
            InitialValues[6][13] = "";
            InitialValues[6][14] = "";
            InitialValues[6][15] = "";
            InitialValues[6][16] = "";
            InitialValues[6][17] = "";
            InitialValues[6][18] = "";
            InitialValues[6][19] = "";
            InitialValues[6][20] = "";
            InitialValues[6][21] = "";
            InitialValues[6][22] = "";
            InitialValues[6][23] = "";
            InitialValues[6][24] = "";
            InitialValues[6][25] = "";
            InitialValues[6][26] = "";
            InitialValues[6][27] = "";
            InitialValues[6][28] = "";
            InitialValues[6][29] = "";
            InitialValues[6][30] = "";
            InitialValues[6][31] = "";
            InitialValues[6][32] = "";
            InitialValues[6][33] = "";
            InitialValues[6][34] = "";
            InitialValues[6][35] = "";
            InitialValues[6][36] = "";
            InitialValues[6][37] = "";
            InitialValues[6][38] = "";
            InitialValues[6][39] = "";
            InitialValues[6][40] = "";
            InitialValues[6][41] = "";
            InitialValues[6][42] = "";
            InitialValues[6][43] = "";
            InitialValues[6][44] = "";
            InitialValues[6][45] = "";
            InitialValues[6][46] = "";
            InitialValues[6][47] = "";
            InitialValues[6][48] = "";
            // Same plain-else pattern as the PG slot 49 description: any type other than SDA gets
            // an empty default, never null.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                InitialValues[6][49] = "5";
            }
            else
            {
                InitialValues[6][49] = "";
            }
            #endregion

            #region 設定PH群的初始值
            InitialValues[7] = new string[ParameterNumbers[7]];
            // PH slot 0 defaults to "0001" within its range "0000-0001h", and slot 49 at the end
            // of this group defaults to "0000" within the same range.
            InitialValues[7][0] = "0001";
            InitialValues[7][1] = "";
            InitialValues[7][2] = "";
            InitialValues[7][3] = "";
            InitialValues[7][4] = "";
            InitialValues[7][5] = "";
            InitialValues[7][6] = "";
            InitialValues[7][7] = "";
            InitialValues[7][8] = "";
            InitialValues[7][9] = "";
            InitialValues[7][10] = "";
            InitialValues[7][11] = "";
            InitialValues[7][12] = "";
            InitialValues[7][13] = "";
            InitialValues[7][14] = "";
            InitialValues[7][15] = "";
            InitialValues[7][16] = "";
            InitialValues[7][17] = "";
            InitialValues[7][18] = "";
            InitialValues[7][19] = "";
            InitialValues[7][20] = "";
            InitialValues[7][21] = "";
            InitialValues[7][22] = "";
            InitialValues[7][23] = "";
            InitialValues[7][24] = "";
            InitialValues[7][25] = "";
            InitialValues[7][26] = "";
            InitialValues[7][27] = "";
            InitialValues[7][28] = "";
            InitialValues[7][29] = "";
            InitialValues[7][30] = "";
            InitialValues[7][31] = "";
            InitialValues[7][32] = "";
            InitialValues[7][33] = "";
            InitialValues[7][34] = "";
            InitialValues[7][35] = "";
            InitialValues[7][36] = "";
            InitialValues[7][37] = "";
            InitialValues[7][38] = "";
            InitialValues[7][39] = "";
            InitialValues[7][40] = "";
            InitialValues[7][41] = "";
            InitialValues[7][42] = "";
            InitialValues[7][43] = "";
            InitialValues[7][44] = "";
            InitialValues[7][45] = "";
            InitialValues[7][46] = "";
            InitialValues[7][47] = "";
            InitialValues[7][48] = "";
            InitialValues[7][49] = "0000";
            #endregion

            /* 設定參數單位 */
            #region 設定PA群的參數單位
            Units[0] = new string[ParameterNumbers[0]];
            // Most PA units are empty. Populated ones alternate between rev and pulse for the
            // position-command pairs in slots 14 to 29, matching the paired turn-count and
            // pulse-count descriptions.
            Units[0][0] = "";
            Units[0][1] = "";
            Units[0][2] = "";
            Units[0][3] = "";
            Units[0][4] = "%";
            Units[0][5] = "";
            Units[0][6] = "";
            Units[0][7] = "rpm";
            Units[0][8] = "rpm";
            Units[0][9] = "rev";
            Units[0][10] = "pulse";
            Units[0][11] = "pulse";
            Units[0][12] = "";
            Units[0][13] = "pulse";
            Units[0][14] = "rev";
            Units[0][15] = "pulse";
            Units[0][16] = "rev";
            Units[0][17] = "pulse";
            Units[0][18] = "rev";
            Units[0][19] = "pulse";
            Units[0][20] = "rev";
            Units[0][21] = "pulse";
            Units[0][22] = "rev";
            Units[0][23] = "pulse";
            Units[0][24] = "rev";
            Units[0][25] = "pulse";
            Units[0][26] = "rev";
            Units[0][27] = "pulse";
            Units[0][28] = "rev";
            Units[0][29] = "pulse";
            Units[0][30] = "rpm";
            Units[0][31] = "rpm";
            Units[0][32] = "rpm";
            Units[0][33] = "rpm";
            Units[0][34] = "rpm";
            Units[0][35] = "rpm";
            Units[0][36] = "rpm";
            Units[0][37] = "rpm";
            Units[0][38] = "";
            Units[0][39] = "";
            Units[0][40] = "";
            Units[0][41] = "";
            // PA slot 42 has the unit text "10pulse", and its default 3000 lies within its range
            // of 0-32767.
            Units[0][42] = "10pulse";
            Units[0][43] = "";
            Units[0][44] = "";
            #endregion

            #region 設定PB群的參數單位
            Units[1] = new string[ParameterNumbers[1]];
            Units[1][0] = "Hz";
            Units[1][1] = "dB";
            Units[1][2] = "0.1ms";
            Units[1][3] = "ms";
            Units[1][4] = "0.0001";
            Units[1][5] = "0.1times";
            Units[1][6] = "rad/s";
            Units[1][7] = "rad/s";
            Units[1][8] = "ms";
            Units[1][9] = "0.0001";
            Units[1][10] = "";
            // The embedded \n puts a line break inside the unit text of PB slot 11, which has
            // three units listed for the values its gain-switch condition uses.
            Units[1][11] = "kpps,\npulse,rpm";
            Units[1][12] = "ms";
            Units[1][13] = "0.1times";
            Units[1][14] = "%";
            Units[1][15] = "%";
            Units[1][16] = "%";
            Units[1][17] = "ms";
            Units[1][18] = "ms";
            Units[1][19] = "0.1ms";
            Units[1][20] = "Hz";
            Units[1][21] = "dB";
            Units[1][22] = "";
            Units[1][23] = "";
            Units[1][24] = "";
            Units[1][25] = "";
            Units[1][26] = "";
            Units[1][27] = "";
            Units[1][28] = "";
            Units[1][29] = "";
            #endregion

            #region 設定PC群的參數單位
            Units[2] = new string[ParameterNumbers[2]];
            Units[2][0] = "ms";
            Units[2][1] = "ms";
            Units[2][2] = "ms";
            Units[2][3] = "rpm";
            Units[2][4] = "rpm";
            Units[2][5] = "rpm";
            Units[2][6] = "rpm";
            Units[2][7] = "rpm";
            Units[2][8] = "rpm";
            Units[2][9] = "rpm";
            Units[2][10] = "rpm";
            Units[2][11] = "rpm";
            Units[2][12] = "%";
            Units[2][13] = "";
            Units[2][14] = "mV";
            Units[2][15] = "ms";
            Units[2][16] = "rpm";
            Units[2][17] = "";
            Units[2][18] = "";
            Units[2][19] = "station";
            Units[2][20] = "";
            Units[2][21] = "";
            Units[2][22] = "s";
            Units[2][23] = "";
            Units[2][24] = "%";
            Units[2][25] = "mV";
            Units[2][26] = "mV";
            Units[2][27] = "mV";
            Units[2][28] = "mV";
            Units[2][29] = "%";
            Units[2][30] = "%";
            Units[2][31] = "";
            Units[2][32] = "";
            Units[2][33] = "";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Units[2][34] = "mV";
                Units[2][35] = "ms";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Units[2][34] = "";
                Units[2][35] = "";
            }
            // PC slot 36 uses the literal 無 as its unit, whereas every other unit-less slot holds
            // an empty string. Code that tests for "no unit" by emptiness will therefore treat
            // this slot differently.
            Units[2][36] = "無";
            Units[2][37] = "";
            Units[2][38] = "";
            Units[2][39] = "";
            Units[2][40] = "";
            Units[2][41] = "";
            Units[2][42] = "";
            Units[2][43] = "";
            Units[2][44] = "";
            #endregion

            #region 設定PD群的參數單位
            Units[3] = new string[ParameterNumbers[3]];
            Units[3][0] = "";
            Units[3][1] = "";
            Units[3][2] = "";
            Units[3][3] = "";
            Units[3][4] = "";
            Units[3][5] = "";
            Units[3][6] = "";
            Units[3][7] = "";
            Units[3][8] = "";
            Units[3][9] = "";
            Units[3][10] = "";
            Units[3][11] = "";
            Units[3][12] = "";
            Units[3][13] = "";
            Units[3][14] = "";
            Units[3][15] = "";
            Units[3][16] = "";
            Units[3][17] = "";
            Units[3][18] = "";
            Units[3][19] = "";
            Units[3][20] = "";
            Units[3][21] = "";
            Units[3][22] = "";
            Units[3][23] = "";
            Units[3][24] = "";
            Units[3][25] = "";
            Units[3][26] = "";
            Units[3][27] = "";
            Units[3][28] = "";
            Units[3][29] = "";
            #endregion

            #region 設定PE群的參數單位
            Units[4] = new string[ParameterNumbers[4]];
            Units[4][0] = "";
            Units[4][1] = "";
            Units[4][2] = "";
            Units[4][3] = "";
            Units[4][4] = "";
            Units[4][5] = "ms";
            Units[4][6] = "0.1ms";
            Units[4][7] = "0.1ms";
            Units[4][8] = "%";
            Units[4][9] = "rpm";
            // The V unit belongs to the SDA-only low-voltage slot; SDB gets an empty unit, as it
            // does for the other tables in this slot.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Units[4][10] = "V";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Units[4][10] = "";
            }
            Units[4][11] = "";
            Units[4][12] = "V";
            Units[4][13] = "";
            Units[4][14] = "";
            #endregion

            #region 設定PF群的參數單位
            Units[5] = new string[ParameterNumbers[5]];
            Units[5][0] = "";
            Units[5][1] = "";
            Units[5][2] = "";
            Units[5][3] = "";
            Units[5][4] = "";
            Units[5][5] = "";
            Units[5][6] = "";
            Units[5][7] = "";
            Units[5][8] = "";
            Units[5][9] = "";
            Units[5][10] = "";
            Units[5][11] = "";
            Units[5][12] = "";
            Units[5][13] = "";
            Units[5][14] = "";
            Units[5][15] = "";
            Units[5][16] = "";
            Units[5][17] = "";
            Units[5][18] = "";
            Units[5][19] = "";
            Units[5][20] = "";
            Units[5][21] = "";
            Units[5][22] = "";
            Units[5][23] = "";
            Units[5][24] = "";
            Units[5][25] = "";
            Units[5][26] = "";
            Units[5][27] = "";
            Units[5][28] = "";
            Units[5][29] = "";
            Units[5][30] = "";
            Units[5][31] = "";
            Units[5][32] = "";
            Units[5][33] = "";
            Units[5][34] = "";
            #endregion

            #region 設定PG群的參數單位
            Units[6] = new string[ParameterNumbers[6]];
            Units[6][0] = "";
            Units[6][1] = "";
            Units[6][2] = "";
            Units[6][3] = "";
            Units[6][4] = "";
            Units[6][5] = "";
            Units[6][6] = "";
            Units[6][7] = "";
            Units[6][8] = "";
            Units[6][9] = "";
            Units[6][10] = "";
            Units[6][11] = "";
            Units[6][12] = "";
            Units[6][13] = "";
            Units[6][14] = "";
            Units[6][15] = "";
            Units[6][16] = "";
            Units[6][17] = "";
            Units[6][18] = "";
            Units[6][19] = "";
            Units[6][20] = "";
            Units[6][21] = "";
            Units[6][22] = "";
            Units[6][23] = "";
            Units[6][24] = "";
            Units[6][25] = "";
            Units[6][26] = "";
            Units[6][27] = "";
            Units[6][28] = "";
            Units[6][29] = "";
            Units[6][30] = "";
            Units[6][31] = "";
            Units[6][32] = "";
            Units[6][33] = "";
            Units[6][34] = "";
            Units[6][35] = "";
            Units[6][36] = "";
            Units[6][37] = "";
            Units[6][38] = "";
            Units[6][39] = "";
            Units[6][40] = "";
            Units[6][41] = "";
            Units[6][42] = "";
            Units[6][43] = "";
            Units[6][44] = "";
            Units[6][45] = "";
            Units[6][46] = "";
            Units[6][47] = "";
            Units[6][48] = "";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                // SDA gets the unit 1%額轉 for PG slot 49, and any other drive type gets an empty
                // string, following the same plain-else rule as this slot's description and
                // default.
                Units[6][49] = "1%額轉";
            }
            else
            {
                Units[6][49] = "";
            }
            #endregion

            #region 設定PH群的參數單位
            Units[7] = new string[ParameterNumbers[7]];
            Units[7][0] = "";
            Units[7][1] = "";
            Units[7][2] = "";
            Units[7][3] = "";
            Units[7][4] = "";
            Units[7][5] = "";
            Units[7][6] = "";
            Units[7][7] = "";
            Units[7][8] = "";
            Units[7][9] = "";
            Units[7][10] = "";
            Units[7][11] = "";
            Units[7][12] = "";
            Units[7][13] = "";
            Units[7][14] = "";
            Units[7][15] = "";
            Units[7][16] = "";
            Units[7][17] = "";
            Units[7][18] = "";
            Units[7][19] = "";
            Units[7][20] = "";
            Units[7][21] = "";
            Units[7][22] = "";
            Units[7][23] = "";
            Units[7][24] = "";
            Units[7][25] = "";
            Units[7][26] = "";
            Units[7][27] = "";
            Units[7][28] = "";
            Units[7][29] = "";
            Units[7][30] = "";
            Units[7][31] = "";
            Units[7][32] = "";
            Units[7][33] = "";
            Units[7][34] = "";
            Units[7][35] = "";
            Units[7][36] = "";
            Units[7][37] = "";
            Units[7][38] = "";
            Units[7][39] = "";
            Units[7][40] = "";
            Units[7][41] = "";
            Units[7][42] = "";
            Units[7][43] = "";
            Units[7][44] = "";
            Units[7][45] = "";
            Units[7][46] = "";
            Units[7][47] = "";
            Units[7][48] = "";
            Units[7][49] = "";
            #endregion

            /* 設定參數範圍 */
            #region 設定PA群的參數範圍
            Ranges[0] = new string[ParameterNumbers[0]];
            // The first two PA ranges are hex and depend on drive type: SDA allows up to 1125h for
            // slot 0 and 0004h for slot 1, and SDB allows up to 1105h and 0003h.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[0][0] = "0000-1125h";
                Ranges[0][1] = "0000-0004h";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[0][0] = "0000-1105h";
                Ranges[0][1] = "0000-0003h";
            }
            // Here "0001-000Fh" allows 1 to 15. For SDA this entry is replaced near the end of the
            // constructor with the decimal "1-24", and the slot's default with "6".
            Ranges[0][2] = "0001-000Fh";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[0][3] = "0000-2123h";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                // The same slot uses different notations for the two types: SDA has the hex range
                // "0000-2123h", and SDB the decimal "0-32767".
                Ranges[0][3] = "0-32767";
            }
            Ranges[0][4] = "0-100";
            Ranges[0][5] = "1-32767";
            Ranges[0][6] = "1-32767";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[0][7] = "1-2000";
                Ranges[0][8] = "1-500";
                // SDA homing offsets are signed: "-30000-30000" for the turn count and
                // "-9999-9999" for the pulse count. SDB uses "0-32767" for the same slots.
                Ranges[0][9] = "-30000-30000";
                Ranges[0][10] = "-9999-9999";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[0][7] = "0-32767";
                Ranges[0][8] = "0-32767";
                Ranges[0][9] = "0-32767";
                Ranges[0][10] = "0-32767";
            }
            Ranges[0][11] = "0-10000";
            Ranges[0][12] = "0000-0112h";
            Ranges[0][13] = "1-10000";
            // The SDA branch keeps the signed turn/pulse pattern for all eight position commands,
            // plus 1-3000 for the eight speeds. SDB gives every one of slots 14 to 37 the range
            // "0-32767".
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[0][14] = "-30000-30000";
                Ranges[0][15] = "-9999-9999";
                Ranges[0][16] = "-30000-30000";
                Ranges[0][17] = "-9999-9999";
                Ranges[0][18] = "-30000-30000";
                Ranges[0][19] = "-9999-9999";
                Ranges[0][20] = "-30000-30000";
                Ranges[0][21] = "-9999-9999";
                Ranges[0][22] = "-30000-30000";
                Ranges[0][23] = "-9999-9999";
                Ranges[0][24] = "-30000-30000";
                Ranges[0][25] = "-9999-9999";
                Ranges[0][26] = "-30000-30000";
                Ranges[0][27] = "-9999-9999";
                Ranges[0][28] = "-30000-30000";
                Ranges[0][29] = "-9999-9999";
                Ranges[0][30] = "1-3000";
                Ranges[0][31] = "1-3000";
                Ranges[0][32] = "1-3000";
                Ranges[0][33] = "1-3000";
                Ranges[0][34] = "1-3000";
                Ranges[0][35] = "1-3000";
                Ranges[0][36] = "1-3000";
                Ranges[0][37] = "1-3000";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[0][14] = "0-32767";
                Ranges[0][15] = "0-32767";
                Ranges[0][16] = "0-32767";
                Ranges[0][17] = "0-32767";
                Ranges[0][18] = "0-32767";
                Ranges[0][19] = "0-32767";
                Ranges[0][20] = "0-32767";
                Ranges[0][21] = "0-32767";
                Ranges[0][22] = "0-32767";
                Ranges[0][23] = "0-32767";
                Ranges[0][24] = "0-32767";
                Ranges[0][25] = "0-32767";
                Ranges[0][26] = "0-32767";
                Ranges[0][27] = "0-32767";
                Ranges[0][28] = "0-32767";
                Ranges[0][29] = "0-32767";
                Ranges[0][30] = "0-32767";
                Ranges[0][31] = "0-32767";
                Ranges[0][32] = "0-32767";
                Ranges[0][33] = "0-32767";
                Ranges[0][34] = "0-32767";
                Ranges[0][35] = "0-32767";
                Ranges[0][36] = "0-32767";
                Ranges[0][37] = "0-32767";
            }
            // The tail of PA returns to hex for the direction and write-protect codes. Slot 42 is
            // decimal, and slots 40, 43 and 44 are empty because they are reserved.
            Ranges[0][38] = "0000-0111h";
            Ranges[0][39] = "0000-00FFh";
            Ranges[0][40] = "";
            Ranges[0][41] = "0000-0006h";
            Ranges[0][42] = "0-32767";
            Ranges[0][43] = "";
            Ranges[0][44] = "";
            #endregion

            #region 設定PB群的參數範圍
            Ranges[1] = new string[ParameterNumbers[1]];
            // The default 1000 for this slot is at the top of its range 50-1000. PB slot 20 uses
            // the same range and default.
            Ranges[1][0] = "50-1000";
            Ranges[1][1] = "0-32";
            Ranges[1][2] = "0-10000";
            Ranges[1][3] = "0-20000";
            Ranges[1][4] = "0-20000";
            Ranges[1][5] = "0-1200";
            Ranges[1][6] = "4-1024";
            Ranges[1][7] = "40-4096";
            Ranges[1][8] = "1-1000";
            Ranges[1][9] = "0-20000";
            Ranges[1][10] = "0000-0004h";
            Ranges[1][11] = "0-6000";
            Ranges[1][12] = "0-1000";
            Ranges[1][13] = "0-1200";
            Ranges[1][14] = "10-200";
            Ranges[1][15] = "10-200";
            Ranges[1][16] = "10-200";
            Ranges[1][17] = "0-1000";
            Ranges[1][18] = "0-5000";
            Ranges[1][19] = "0-1000";
            Ranges[1][20] = "50-1000";
            Ranges[1][21] = "0-32";
            Ranges[1][22] = "0-2";
            Ranges[1][23] = "0-1000";
            Ranges[1][24] = "";
            Ranges[1][25] = "";
            Ranges[1][26] = "";
            Ranges[1][27] = "";
            Ranges[1][28] = "";
            Ranges[1][29] = "";
            #endregion

            #region 設定PC群的參數範圍
            Ranges[2] = new string[ParameterNumbers[2]];
            Ranges[2][0] = "0-20000";
            Ranges[2][1] = "0-20000";
            Ranges[2][2] = "0-10000";
            Ranges[2][3] = "0-4500";
            Ranges[2][4] = "-4500-4500";
            Ranges[2][5] = "-4500-4500";
            Ranges[2][6] = "-4500-4500";
            Ranges[2][7] = "-4500-4500";
            Ranges[2][8] = "-4500-4500";
            Ranges[2][9] = "-4500-4500";
            Ranges[2][10] = "-4500-4500";
            Ranges[2][11] = "0-30000";
            Ranges[2][12] = "0-2000";
            // PC slot 13 changes notation with drive type here as well, matching the "0100" versus
            // "0" defaults set earlier.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[2][13] = "0000-0707h";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[2][13] = "0-32767";
            }
            Ranges[2][14] = "0-1000";
            Ranges[2][15] = "0-1000";
            Ranges[2][16] = "0-10000";
            Ranges[2][17] = "0000-0011h";
            Ranges[2][18] = "0000-0001h";
            Ranges[2][19] = "1-32";
            Ranges[2][20] = "0000-0011h";
            Ranges[2][21] = "0000-0058h";
            Ranges[2][22] = "0-60";
            Ranges[2][23] = "0000-001Fh";
            Ranges[2][24] = "0-100";
            Ranges[2][25] = "-8000-8000";
            Ranges[2][26] = "-8000-8000";
            // For SDA, slots 27 and 28 are signed ("-999-999") and slots 29 and 30 run 0-100. SDB
            // uses "0-32767" for all four.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[2][27] = "-999-999";
                Ranges[2][28] = "-999-999";
                Ranges[2][29] = "0-100";
                Ranges[2][30] = "0-100";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[2][27] = "0-32767";
                Ranges[2][28] = "0-32767";
                Ranges[2][29] = "0-32767";
                Ranges[2][30] = "0-32767";
            }
            Ranges[2][31] = "1-32767";
            Ranges[2][32] = "1-32767";
            Ranges[2][33] = "1-32767";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[2][34] = "0-20000";
                Ranges[2][35] = "0-2000";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[2][34] = "";
                Ranges[2][35] = "";
            }
            // The range "0-1" allows just two values, and the default "0" is the lower one.
            Ranges[2][36] = "0-1";
            Ranges[2][37] = "";
            Ranges[2][38] = "";
            Ranges[2][39] = "";
            Ranges[2][40] = "";
            Ranges[2][41] = "";
            Ranges[2][42] = "";
            Ranges[2][43] = "";
            Ranges[2][44] = "";
            #endregion

            #region 設定PD群的參數範圍
            Ranges[3] = new string[ParameterNumbers[3]];
            Ranges[3][0] = "0000-1111h";
            Ranges[3][1] = "0000-001Fh";
            Ranges[3][2] = "0000-001Fh";
            Ranges[3][3] = "0000-001Fh";
            Ranges[3][4] = "0000-001Fh";
            Ranges[3][5] = "0000-001Fh";
            Ranges[3][6] = "0000-001Fh";
            Ranges[3][7] = "0000-001Fh";
            Ranges[3][8] = "0000-001Fh";
            Ranges[3][9] = "0000-000Fh";
            Ranges[3][10] = "0000-000Fh";
            Ranges[3][11] = "0000-000Fh";
            Ranges[3][12] = "0000-000Fh";
            Ranges[3][13] = "0000-000Fh";
            Ranges[3][14] = "0000-0003h";
            Ranges[3][15] = "0000-0001h";
            Ranges[3][16] = "0000-0001h";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[3][17] = "0000-0002h";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[3][17] = "0000-0001h";
            }
            Ranges[3][18] = "0000-0001h";
            Ranges[3][19] = "0000-0001h";
            Ranges[3][20] = "0000-0011h";
            Ranges[3][21] = "";
            Ranges[3][22] = "";
            Ranges[3][23] = "";
            Ranges[3][24] = "";
            Ranges[3][25] = "";
            Ranges[3][26] = "";
            Ranges[3][27] = "";
            Ranges[3][28] = "";
            Ranges[3][29] = "";
            #endregion

            #region 設定PE群的參數範圍
            Ranges[4] = new string[ParameterNumbers[4]];
            // The first PE slot uses a hex range, the second a decimal one; slots 2 to 4 have no
            // range and no default.
            Ranges[4][0] = "0000-0005h";
            Ranges[4][1] = "0-32";
            Ranges[4][2] = "";
            Ranges[4][3] = "";
            Ranges[4][4] = "";
            Ranges[4][5] = "0-1000";
            Ranges[4][6] = "0-5000";
            Ranges[4][7] = "0-5000";
            Ranges[4][8] = "0-300";
            Ranges[4][9] = "0-6000";
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[4][10] = "210-240";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[4][10] = "";
            }
            Ranges[4][11] = "0000-0002h";
            Ranges[4][12] = "0-300";
            Ranges[4][13] = "";
            Ranges[4][14] = "";
            #endregion

            #region 設定PF群的參數範圍
            Ranges[5] = new string[ParameterNumbers[5]];
            Ranges[5][0] = "0000-00FFh";
            Ranges[5][1] = "0000-00FFh";
            Ranges[5][2] = "0000-00FFh";
            Ranges[5][3] = "0000-00FFh";
            Ranges[5][4] = "0000-00FFh";
            Ranges[5][5] = "0000-00FFh";
            Ranges[5][6] = "";
            Ranges[5][7] = "";
            Ranges[5][8] = "";
            Ranges[5][9] = "";
            Ranges[5][10] = "";
            Ranges[5][11] = "";
            Ranges[5][12] = "";
            Ranges[5][13] = "";
            Ranges[5][14] = "";
            Ranges[5][15] = "";
            Ranges[5][16] = "";
            Ranges[5][17] = "";
            Ranges[5][18] = "";
            Ranges[5][19] = "";
            Ranges[5][20] = "";
            Ranges[5][21] = "";
            Ranges[5][22] = "";
            Ranges[5][23] = "";
            Ranges[5][24] = "";
            Ranges[5][25] = "";
            Ranges[5][26] = "";
            Ranges[5][27] = "";
            Ranges[5][28] = "";
            Ranges[5][29] = "";
            Ranges[5][30] = "";
            Ranges[5][31] = "";
            Ranges[5][32] = "";
            Ranges[5][33] = "";
            // The only PF slot outside the alarm history with a range, matching its default of
            // 1005.
            Ranges[5][34] = "0-32767";
            #endregion

            #region 設定PG群的參數範圍
            Ranges[6] = new string[ParameterNumbers[6]];
            Ranges[6][0] = "0000-00FFh";
            Ranges[6][1] = "";
            Ranges[6][2] = "";
            Ranges[6][3] = "";
            Ranges[6][4] = "";
            Ranges[6][5] = "";
            Ranges[6][6] = "";
            Ranges[6][7] = "";
            Ranges[6][8] = "";
            Ranges[6][9] = "";
            Ranges[6][10] = "";
            Ranges[6][11] = "";
            Ranges[6][12] = "";
            Ranges[6][13] = "";
            Ranges[6][14] = "";
            Ranges[6][15] = "";
            Ranges[6][16] = "";
            Ranges[6][17] = "";
            Ranges[6][18] = "";
            Ranges[6][19] = "";
            Ranges[6][20] = "";
            Ranges[6][21] = "";
            Ranges[6][22] = "";
            Ranges[6][23] = "";
            Ranges[6][24] = "";
            Ranges[6][25] = "";
            Ranges[6][26] = "";
            Ranges[6][27] = "";
            // PG slots 28 to 47 all share the range "0-32767" even though their defaults are
            // empty.
            Ranges[6][28] = "0-32767";
            Ranges[6][29] = "0-32767";
            Ranges[6][30] = "0-32767";
            Ranges[6][31] = "0-32767";
            Ranges[6][32] = "0-32767";
            Ranges[6][33] = "0-32767";
            Ranges[6][34] = "0-32767";
            Ranges[6][35] = "0-32767";
            Ranges[6][36] = "0-32767";
            Ranges[6][37] = "0-32767";
            Ranges[6][38] = "0-32767";
            Ranges[6][39] = "0-32767";
            Ranges[6][40] = "0-32767";
            Ranges[6][41] = "0-32767";
            Ranges[6][42] = "0-32767";
            Ranges[6][43] = "0-32767";
            Ranges[6][44] = "0-32767";
            Ranges[6][45] = "0-32767";
            Ranges[6][46] = "0-32767";
            Ranges[6][47] = "0-32767";
            Ranges[6][48] = "";
            // This PG slot 49 branch uses else if, while the description, default and unit for the
            // same slot use a plain else. A type other than SDA or SDB gets empty text in the
            // other three tables but a null range here.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                Ranges[6][49] = "1-20";
            }
            else if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                Ranges[6][49] = "";
            }
            #endregion

            #region 設定PH群的參數範圍
            Ranges[7] = new string[ParameterNumbers[7]];
            Ranges[7][0] = "0000-0001h";
            Ranges[7][1] = "";
            Ranges[7][2] = "";
            Ranges[7][3] = "";
            Ranges[7][4] = "";
            Ranges[7][5] = "";
            Ranges[7][6] = "";
            Ranges[7][7] = "";
            Ranges[7][8] = "";
            Ranges[7][9] = "";
            Ranges[7][10] = "";
            Ranges[7][11] = "";
            Ranges[7][12] = "";
            Ranges[7][13] = "";
            // A signed range written in the same hyphen notation: -100 to 100.
            Ranges[7][14] = "-100-100";
            Ranges[7][15] = "0-32767";
            Ranges[7][16] = "0-32767";
            Ranges[7][17] = "0-32767";
            Ranges[7][18] = "0-32767";
            Ranges[7][19] = "0-32767";
            Ranges[7][20] = "0-32767";
            Ranges[7][21] = "0-32767";
            Ranges[7][22] = "0-32767";
            // The full signed 16-bit span; it is the only range here that reaches -32768.
            Ranges[7][23] = "-32768-32767";
            Ranges[7][24] = "";
            Ranges[7][25] = "";
            Ranges[7][26] = "";
            Ranges[7][27] = "";
            Ranges[7][28] = "";
            Ranges[7][29] = "";
            Ranges[7][30] = "";
            Ranges[7][31] = "";
            Ranges[7][32] = "0-32767";
            Ranges[7][33] = "0-32767";
            Ranges[7][34] = "0-32767";
            Ranges[7][35] = "0-32767";
            Ranges[7][36] = "";
            Ranges[7][37] = "";
            Ranges[7][38] = "";
            Ranges[7][39] = "";
            Ranges[7][40] = "";
            Ranges[7][41] = "";
            Ranges[7][42] = "";
            Ranges[7][43] = "";
            Ranges[7][44] = "";
            Ranges[7][45] = "";
            Ranges[7][46] = "";
            Ranges[7][47] = "0-32767";
            Ranges[7][48] = "";
            Ranges[7][49] = "0000-0001h";
            #endregion

            //讀取時，把參數初始化成「未初始化」的狀態
            for (int ParaGroupAllIndex = 0; ParaGroupAllIndex < TotalParameterGroupNumber; ParaGroupAllIndex++)
            {
                // Both buffers get the same length as the catalogue tables for this group, so one
                // [group][slot] pair addresses the same parameter everywhere.
                settingValues[ParaGroupAllIndex] = new String[ParameterNumbers[ParaGroupAllIndex]];
                tempSettingValues[ParaGroupAllIndex] = new String[ParameterNumbers[ParaGroupAllIndex]];

                // Runs ParameterNumbers[g] times per group, 300 slots in all across the eight
                // groups.
                for (int ParaIndex = 0; ParaIndex < ParameterNumbers[ParaGroupAllIndex]; ParaIndex++)
                {
                    // Empty strings instead of null mean later string comparisons and lengths work
                    // on untouched slots without a null check.
                    settingValues[ParaGroupAllIndex][ParaIndex] = "";
                    tempSettingValues[ParaGroupAllIndex][ParaIndex] = "";
                }
            }

            //設定參數之屬性
            BitArray attributeBits = this.parameterAttributeFlags[0];
            //設定使用者不能修改之參數
            attributeBits[0] = true;
            // The indexes are positions in the doubled bit array, not slot numbers. PA's array has
            // 90 bits, so every index used here, up to 82, is in range. The comment above marks
            // these as parameters the user may not change.
            attributeBits[3] = true;
            attributeBits[6] = true;
            attributeBits[13] = true;
            attributeBits[24] = true;
            attributeBits[26] = true;
            // 76, 79 and 82 sit in the upper part of PA's 90-bit array; anything at 90 or above
            // would throw.
            attributeBits[76] = true;
            attributeBits[79] = true;
            attributeBits[82] = true;


            // 設定使用者不能修改之參數
            attributeBits = this.parameterAttributeFlags[1];
            // PB's array has 60 bits, so positions 20 and 44 are valid.
            attributeBits[20] = true;
            attributeBits[44] = true;

            attributeBits = this.parameterAttributeFlags[2];
            // PC's array has 90 bits; the positions set here run from 23 to 46, with 68 and 70
            // added for SDA below.
            attributeBits[23] = true;
            attributeBits[25] = true;
            attributeBits[28] = true;
            attributeBits[34] = true;
            attributeBits[36] = true;
            attributeBits[38] = true;
            attributeBits[40] = true;
            attributeBits[42] = true;
            attributeBits[46] = true;

            // These two bits are set only for SDA; for every other type they keep BitArray's
            // starting value of false.
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                attributeBits[68] = true;
                attributeBits[70] = true;
            }

            attributeBits = this.parameterAttributeFlags[3];
            // PD's array has 60 bits. The even positions from 0 to 28 are set, then 32 to 40; bit
            // 30 is not set.
            attributeBits[0] = true;
            attributeBits[2] = true;
            attributeBits[4] = true;
            attributeBits[6] = true;
            attributeBits[8] = true;
            attributeBits[10] = true;
            attributeBits[12] = true;
            attributeBits[14] = true;
            attributeBits[16] = true;
            attributeBits[18] = true;
            attributeBits[20] = true;
            attributeBits[22] = true;
            attributeBits[24] = true;
            attributeBits[26] = true;
            attributeBits[28] = true;
            attributeBits[32] = true;
            attributeBits[34] = true;
            attributeBits[36] = true;
            attributeBits[38] = true;
            attributeBits[40] = true;

            //如果是SDA機種，則設定參數的初始值
            if (GlobalVariable.ServoType == ServoTypes.SDA)
            {
                // These overrides must follow the table blocks above, which write the shared
                // values first; placed earlier, they would be overwritten. For SDA, the PA slot 2
                // default becomes 6, and PB slots 5 to 8 become 70, 23, 136 and 46 instead of 10,
                // 35, 817 and 48.
                this.InitialValues[0][2] = "6";
                this.InitialValues[1][5] = "70";
                this.InitialValues[1][6] = "23";
                this.InitialValues[1][7] = "136";
                this.InitialValues[1][8] = "46";
                // Replaces the hex range "0001-000Fh" (1 to 15) with the decimal "1-24" for SDA,
                // so the new default 6 still lies inside it.
                this.Ranges[0][2] = "1-24";
            }
            #region 設定「轉矩」控制模式的變更參數
            // Each pair matches a group index and a slot index in the tables above; for example,
            // (0, 0) is PA's STY and (2, 24) is PC's TL2. Every mode list here uses only groups 0
            // to 3, the PA to PD groups.
            this.TorqueParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 0),
                new ParameterListForm.Parameter(0, 4),
                new ParameterListForm.Parameter(2, 4),
                new ParameterListForm.Parameter(2, 5),
                new ParameterListForm.Parameter(2, 6),
                new ParameterListForm.Parameter(2, 7),
                new ParameterListForm.Parameter(2, 8),
                new ParameterListForm.Parameter(2, 9),
                new ParameterListForm.Parameter(2, 10),
                new ParameterListForm.Parameter(2, 11),
                new ParameterListForm.Parameter(2, 12),
                new ParameterListForm.Parameter(2, 24),
                new ParameterListForm.Parameter(2, 25),
                new ParameterListForm.Parameter(2, 26)};
            #endregion

            #region 設定「速度」控制模式的變更參數
            // Shares most entries with the torque list. It adds PA slot 13, PB slot 17 (SFLT) and
            // PC slot 11 (VCM), and drops PC slot 12 (TLC).
            this.VelocityParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 0),
                new ParameterListForm.Parameter(0, 4),
                new ParameterListForm.Parameter(0, 13),
                new ParameterListForm.Parameter(1, 17),
                new ParameterListForm.Parameter(2, 4),
                new ParameterListForm.Parameter(2, 5),
                new ParameterListForm.Parameter(2, 6),
                new ParameterListForm.Parameter(2, 7),
                new ParameterListForm.Parameter(2, 8),
                new ParameterListForm.Parameter(2, 9),
                new ParameterListForm.Parameter(2, 10),
                new ParameterListForm.Parameter(2, 11),
                new ParameterListForm.Parameter(2, 24),
                new ParameterListForm.Parameter(2, 25),
                new ParameterListForm.Parameter(2, 26)};
            #endregion

            #region 設定「位置」控制模式的變更參數
            // The largest mode list, 37 entries. It holds the whole run of PA slots 12 to 38 (the
            // position-command turns, pulses and speeds), plus PC slot 24 and the extra gear-ratio
            // slots 31 to 33.
            this.PositionParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 0),
                new ParameterListForm.Parameter(0, 3),
                new ParameterListForm.Parameter(0, 4),
                new ParameterListForm.Parameter(0, 5),
                new ParameterListForm.Parameter(0, 6),
                new ParameterListForm.Parameter(0, 12),
                new ParameterListForm.Parameter(0, 13),
                new ParameterListForm.Parameter(0, 14),
                new ParameterListForm.Parameter(0, 15),
                new ParameterListForm.Parameter(0, 16),
                new ParameterListForm.Parameter(0, 17),
                new ParameterListForm.Parameter(0, 18),
                new ParameterListForm.Parameter(0, 19),
                new ParameterListForm.Parameter(0, 20),
                new ParameterListForm.Parameter(0, 21),
                new ParameterListForm.Parameter(0, 22),
                new ParameterListForm.Parameter(0, 23),
                new ParameterListForm.Parameter(0, 24),
                new ParameterListForm.Parameter(0, 25),
                new ParameterListForm.Parameter(0, 26),
                new ParameterListForm.Parameter(0, 27),
                new ParameterListForm.Parameter(0, 28),
                new ParameterListForm.Parameter(0, 29),
                new ParameterListForm.Parameter(0, 30),
                new ParameterListForm.Parameter(0, 31),
                new ParameterListForm.Parameter(0, 32),
                new ParameterListForm.Parameter(0, 33),
                new ParameterListForm.Parameter(0, 34),
                new ParameterListForm.Parameter(0, 35),
                new ParameterListForm.Parameter(0, 36),
                new ParameterListForm.Parameter(0, 37),
                new ParameterListForm.Parameter(0, 38),
                new ParameterListForm.Parameter(0, 42),
                new ParameterListForm.Parameter(2, 24),
                new ParameterListForm.Parameter(2, 31),
                new ParameterListForm.Parameter(2, 32),
                new ParameterListForm.Parameter(2, 33)};
            #endregion

            #region 設定「壓抑」控制模式的變更參數
            // Mixes PB filter slots, the PC acceleration and deceleration constants in slots 0 to
            // 2, and PD slot 16, so one mode list can span several groups.
            this.SuppressParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(1, 0),
                new ParameterListForm.Parameter(1, 1),
                new ParameterListForm.Parameter(1, 2),
                new ParameterListForm.Parameter(1, 3),
                new ParameterListForm.Parameter(1, 18),
                new ParameterListForm.Parameter(1, 20),
                new ParameterListForm.Parameter(1, 21),
                new ParameterListForm.Parameter(2, 0),
                new ParameterListForm.Parameter(2, 1),
                new ParameterListForm.Parameter(2, 2),
                new ParameterListForm.Parameter(3, 16)};
            #endregion
   
            #region 設定「增益調整」控制模式的變更參數
            // Starts with PA slot 1 and then covers PB slots 4 and 6 to 16 in order, leaving out
            // slot 5, which appears in the "other" list instead.
            this.GainParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 1),
                new ParameterListForm.Parameter(1, 4),
                new ParameterListForm.Parameter(1, 6),
                new ParameterListForm.Parameter(1, 7),
                new ParameterListForm.Parameter(1, 8),
                new ParameterListForm.Parameter(1, 9),
                new ParameterListForm.Parameter(1, 10),
                new ParameterListForm.Parameter(1, 11),
                new ParameterListForm.Parameter(1, 12),
                new ParameterListForm.Parameter(1, 13),
                new ParameterListForm.Parameter(1, 14),
                new ParameterListForm.Parameter(1, 15),
                new ParameterListForm.Parameter(1, 16)};
            #endregion
            
            #region 設定「I/O端子」控制模式的變更參數
            // Covers every PD slot from 0 to 20, which are all of PD's named slots, plus PA slot
            // 11 and PC slots 15 and 16.
            this.IOPinParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 11),
                new ParameterListForm.Parameter(2, 15),
                new ParameterListForm.Parameter(2, 16),
                new ParameterListForm.Parameter(3, 0),
                new ParameterListForm.Parameter(3, 1),
                new ParameterListForm.Parameter(3, 2),
                new ParameterListForm.Parameter(3, 3),
                new ParameterListForm.Parameter(3, 4),
                new ParameterListForm.Parameter(3, 5),
                new ParameterListForm.Parameter(3, 6),
                new ParameterListForm.Parameter(3, 7),
                new ParameterListForm.Parameter(3, 8),
                new ParameterListForm.Parameter(3, 9),
                new ParameterListForm.Parameter(3, 10),
                new ParameterListForm.Parameter(3, 11),
                new ParameterListForm.Parameter(3, 12),
                new ParameterListForm.Parameter(3, 13),
                new ParameterListForm.Parameter(3, 14),
                new ParameterListForm.Parameter(3, 15),
                new ParameterListForm.Parameter(3, 16),
                new ParameterListForm.Parameter(3, 17),
                new ParameterListForm.Parameter(3, 18),
                new ParameterListForm.Parameter(3, 19),
                new ParameterListForm.Parameter(3, 20)};
            #endregion

            #region 設定「通訊設定」控制模式的變更參數
            // Four consecutive PC slots, 19 to 22: SNO, CMS, BPS and SIC.
            this.CommunicationParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(2, 19),
                new ParameterListForm.Parameter(2, 20),
                new ParameterListForm.Parameter(2, 21),
                new ParameterListForm.Parameter(2, 22)};
            #endregion

            #region 設定「監視器」控制模式的變更參數
            // PC slots only, namely MOD, DMD and the two monitor offset and ratio pairs.
            this.MonitorParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(2, 13),
                new ParameterListForm.Parameter(2, 23),
                new ParameterListForm.Parameter(2, 27),
                new ParameterListForm.Parameter(2, 28),
                new ParameterListForm.Parameter(2, 29),
                new ParameterListForm.Parameter(2, 30)};
            #endregion

            #region 設定「其他」控制模式的變更參數
            // Entries are not in group order here, since (3, 19) comes before (2, 35), so code
            // that reads these lists cannot assume they are sorted. For SDB the symbol at (2, 35)
            // is empty.
            this.OtherParameters = new ParameterListForm.Parameter[]{
                new ParameterListForm.Parameter(0, 39),
                new ParameterListForm.Parameter(0, 41),
                new ParameterListForm.Parameter(1, 5),
                new ParameterListForm.Parameter(1, 13),
                new ParameterListForm.Parameter(2, 14),
                new ParameterListForm.Parameter(2, 17),
                new ParameterListForm.Parameter(2, 18),
                new ParameterListForm.Parameter(3, 19),
                new ParameterListForm.Parameter(2, 35)};
            #endregion

            #region 設定比較資訊檔頭的字串
            //和資訊檔頭相關的初始化
            infoHeader = new string[11][];
            // Eleven rows of three digit strings each, kept as literal text. The region heading
            // marks them as the header strings used for comparison.
            infoHeader[0] = new String[] {"38","806","218"};
            infoHeader[1] = new String[] {"19", "116", "824" };
            infoHeader[2] = new String[] {"39", "976", "008" };
            infoHeader[3] = new String[] {"11", "181", "848" };
            infoHeader[4] = new String[] {"52", "370", "727" };
            infoHeader[5] = new String[] {"22", "174", "558" };
            infoHeader[6] = new String[] {"19", "543", "435" };
            infoHeader[7] = new String[] {"10", "979", "450" };
            infoHeader[8] = new String[] { "19", "848", "212" };
            infoHeader[9] = new String[] { "37", "532", "351" };
            infoHeader[10] = new String[] { "58", "358", "353" };

            #endregion

            #region 初始化列印元件
            // Both dialogs share one PrintDocument instance, so a preview and a real print go
            // through the same event handlers wired below.
            this.printDialog1.Document = PrintDocument;
            this.printPreviewDialog1.Document = PrintDocument;
            #endregion

            // These are the standard PrintDocument events: BeginPrint fires once before the first
            // page, PrintPage once per page until the handler clears HasMorePages, and EndPrint
            // after the last page.
            PrintDocument.BeginPrint += new PrintEventHandler(this.PrintDocument_BeginPrint);
            PrintDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
            PrintDocument.EndPrint += new PrintEventHandler(this.PrintDocument_EndPrint);

            //指定Display參數功能所用到的委派實例
            this.parameterCommunicationDelegate = new ParameterListForm.ParameterCommunicationDelegate(this.ParameterCommunication);

            #region 視窗外觀初始化
            //取得原始標題名稱
            this.titleName = this.Text;
            // The value editor is a panel that starts hidden. The VisibleChanged handler is
            // attached before the panel is shown, so the first time it appears the handler is
            // already in place.
            this.settingValuePanel = new Panel();
            this.settingValuePanel.Visible = false;
            this.settingValuePanel.BackColor = Color.White;
            this.settingValuePanel.VisibleChanged += new EventHandler(this.settingValuePanel_VisibleChanged);
            // Added to excelTable1 rather than to the form, so its Location is measured in the
            // table's coordinates.
            this.excelTable1.Controls.Add(this.settingValuePanel);
            // The text box receives the form itself as a constructor argument.
            this.settingValueTextBox = new ParameterListForm.SetValueTextBox(this);
            // Width is copied once from the panel. The Left|Right anchor then keeps both edges at
            // a fixed distance from the panel's sides, so the box stretches when the panel is
            // resized.
            this.settingValueTextBox.Width =this.settingValuePanel.Width ;
            this.settingValueTextBox.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right));
            this.settingValueTextBox.BackColor = Color.White;
            // Edits in the box surface through this event, which is handled by
            // settingValueTextBox_ParameterChanged on the form.
            this.settingValueTextBox.ParameterChanged+=new EventHandler(this.settingValueTextBox_ParameterChanged);
            this.settingValuePanel.Controls.Add(this.settingValueTextBox);
            // The helper panel starts hidden, with a bold Arial title font and a bold Courier New
            // body font.
            this.smallHelper = new MessagePanel();
            this.smallHelper.Text = "小幫手";
            this.smallHelper.Font = new Font("Arial", 10, FontStyle.Bold);
            this.smallHelper.MessageFont = new Font("Courier New", 9.75F, FontStyle.Bold);
            this.smallHelper.Visible = false;
            this.Controls.Add(this.smallHelper);
            // BringToFront puts the helper at the top of the form's z-order, above controls added
            // earlier, so it draws over them when shown.
            this.smallHelper.BringToFront();
            // tabControl1 is removed from the form and handed to the pop-up manager together with
            // a title and an image, so from here on its placement is managed through popManager
            // instead of the form's own control list.
            this.Controls.Remove(this.tabControl1);
            CustomPopManager.PopManager.PopManagerInformation popManagerInformation = new CustomPopManager.PopManager.PopManagerInformation(this, this.tabControl1);
            popManagerInformation.Text="訊息視窗";
            popManagerInformation.Image=global::GalvoNor.Properties.Resources.EditTableHS;
            this.popManager = new PopManager(popManagerInformation);
            this.popManager.ZorderControl=0;
            this.popManager.ZorderPopPanel=1;
            #endregion
        }
    }
}
