/*
 * Captures 1024-sample blocks of drive current and/or speed over the Communication link and plots
 * each block as a time trace or as its FFT amplitude spectrum. btnStart_Click checks the two
 * channel choices, allocates the sample arrays and starts RetrieveData asynchronously. Each
 * RetrieveData call performs one step of the state machine kept in process; timer1_Tick polls for
 * completion, launches the next step and draws charts once bRetrieveFinished is set. In repeat
 * mode each finished block is appended to a temporary file that hScrollBar1 later reads back.
 * BuildChart converts Q13 samples and runs the in-place FFT in Four1.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using SDAPlotForm;
using SDAPlotForm.Component;
using SDAClass;
using EUControl;
using EUClass;
using GalvoNor.Properties;
using System.Runtime.InteropServices;
using CustomPopManager;
using System.Globalization;

namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// Moves panel1 into a PopManager so the capture settings float beside the plot area supplied
    /// by PlotForm; the public IFunctionForm methods near the end let the main form push
    /// online-mode, language and communication-flag changes into this form.
    /// </summary>
    public class FFTForm : PlotForm, IFunctionForm
    {
        /// <summary>
        /// 等待 Thread 結束的 delegate
        /// </summary>
        delegate bool RetrieveDataDelegate(int triggerType, int triggerValue);
        // For asynchronous call only
        RetrieveDataDelegate retrieveDataDelegate;
        // The returned object by BeginInvoke
        IAsyncResult asyncResult = null;
        /// <summary>
        /// N：資料點數
        /// </summary>
        private const int N = 1024;
        /// <summary>
        /// CurrentSampling：電流取樣時間(ms)
        /// </summary>
        private const double CurrentSampling = 0.1;
        /// <summary>
        /// SpeedSampling：速度取樣時間
        /// </summary>
        private const double SpeedSampling = 0.4;
        /// <summary>
        /// CurrentQFormat：Driver 上傳電流資料的 Q
        /// </summary>
        private const int CurrentQFormat = 13;
        /// <summary>
        /// SpeedQFormat：Driver 上傳速度資料的 Q
        /// </summary>
        private const int SpeedQFormat = 13;
        /// <summary>
        /// CurrentFormatIndex：電流百分比的 index
        /// </summary>
        private const int CurrentFormatIndex = 9;
        /// <summary>
        /// SpeedFormatIndex：Driver 上傳速度資料的 index
        /// </summary>
        private const int SpeedFormatIndex = 4;
        /// <summary>
        /// 擷取項目列舉
        /// </summary>
        private enum CaptureType
        {
            /// <summary>
            /// None is the field's default value; btnStart_Click only ever assigns Current, Speed
            /// or Both, and RetrieveData's mode step treats anything other than Current or Speed
            /// the same as Both.
            /// </summary>
            None = 0,
            Current = 1,
            Speed = 2,
            Both = 3
        }
        /// <summary>
        /// 製圖字串
        /// </summary>
        private string strTime = "時間";
        /// <summary>
        /// These captions default to the Traditional Chinese texts and are overwritten by
        /// LanguageChanged; BuildChart reads them each time it builds charts, so a language switch
        /// shows up on the next block or scroll.
        /// </summary>
        private string strValue = "數值";
        private string strTimeResponse = "時間響應圖";
        private string strFrequencyResponse = "頻率響應圖";
        private string strFrequency = "頻率";
        private string strCurrent = "電流";
        private string strSpeed = "速度";

        /// <summary>
        /// 放置【開始】按鈕圖
        /// </summary>
        Bitmap bmpStartPush;
        /// <summary>
        /// 放置【開始】按鈕圖
        /// </summary>
        Bitmap bmpStartPop;
        /// <summary>
        /// 放置【停止】按鈕圖
        /// </summary>
        Bitmap bmpStopPush;
        /// <summary>
        /// 放置【停止】按鈕圖
        /// </summary>
        Bitmap bmpStopPop;
        /// <summary>
        /// 用來快速設定【開始】、【暫停】按鈕的外觀
        /// </summary>
        bool bBtnStartPush = false;
        /// <summary>
        /// 用來快速設定【停止】按鈕的外觀
        /// </summary>
        bool bBtnStopPush = true;
        /// <summary>
        /// 放置 ControlPanel 的容器
        /// </summary>
        PopManager popManager;
        /// <summary>
        /// 電流資料陣列 FFT 轉換前
        /// </summary>
        int[] data_current;
        /// <summary>
        /// 速度資料陣列 FFT 轉換前
        /// </summary>
        int[] data_speed;
        /// <summary>
        /// 儲存資料的 Figure
        /// </summary>
        Figure figure;
        /// <summary>
        /// 時域圖表，電流
        /// </summary>
        Chart timeChart_current;
        /// <summary>
        /// 頻域圖表，電流
        /// </summary>
        Chart frequencyChart_current;
        /// <summary>
        /// 時域圖表，速度
        /// </summary>
        Chart timeChart_speed;
        /// <summary>
        /// 頻域圖表，速度
        /// </summary>
        Chart frequencyChart_speed;
        /// <summary>
        /// 線條顏色電流
        /// </summary>
        Color lineColor_current;
        /// <summary>
        /// 線條顏色速度
        /// </summary>
        Color lineColor_speed;
        /// <summary>
        /// 以 DB Unit 顯示
        /// </summary>
        bool bDBunit_current;
        /// <summary>
        /// Like bDBunit_current, this is taken in btnStart_Click from the dB check box of whichever
        /// channel selected speed, and BuildChart reads it to convert the speed spectrum to
        /// decibels.
        /// </summary>
        bool bDBunit_speed;
        /// <summary>
        /// 檔案放置資料
        /// </summary>
        FileStream stream = null;
        /// <summary>
        /// The writer and the reader share one FileStream and therefore one position: repeat
        /// captures write at the current position, hScrollBar1_Scroll seeks before reading, and
        /// btnStart_Click truncates with SetLength(0).
        /// </summary>
        BinaryWriter binaryWriter = null;
        BinaryReader binaryReader = null;
        /// <summary>
        /// 不要與窗體衝突
        /// </summary>
        string tempFileName = "";
        /// <summary>
        /// 流程
        /// ex.開始
        ///     |-1.先查 Driver 型號 (Communication.DSPtoPC)
        ///     |   |
        ///     |   | Return true	設定流程為1，並進行 Communication.PCtoDSP
        ///     |   |
        ///     |   | Return false	啥事都不做
        ///     | 
        ///     |-2.進行 Communication.PCtoDSP
        ///         |
        ///         | Return true	設定流程為2，並進行 Communication.DSPtoPC
        ///         |
        ///         | Return false	btnStop_Click
        ///         
        /// ex.暫停
        ///     btnStop_Click
        /// </summary>
        int process = 0;
        /// <summary>
        /// 判斷資料是否擷取完成的旗標
        /// </summary>
        bool bRetrieveFinished = false;
        /// <summary>
        /// 計算資料已經讀取的量
        /// </summary>
        int readDataNum = 0;
        /// <summary>
        /// 儲存擷取項目類型
        /// </summary>
        CaptureType captureType;
        /// <summary>
        /// 傳遞 Driver 型號
        /// </summary>
        int indexDriverType;
        /// <summary>
        /// Holds the Chinese tool tips set in InitializeComponent; ControlOnLanguage only
        /// retranslates controls that already have a non-empty tip.
        /// </summary>
        ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Ticks every 1 ms while a capture runs (started in btnStart_Click, stopped in Initial) to
        /// poll asyncResult on the UI thread.
        /// </summary>
        private Timer timer1;
        /// <summary>
        /// Per-channel dB switches; btnStart_Click copies whichever one belongs to the current or
        /// the speed channel into bDBunit_current or bDBunit_speed.
        /// </summary>
        private CheckBox ckDB1;
        private CheckBox ckDB2;
        /// <summary>
        /// 錯誤訊息
        /// </summary>
        string errMsg = "";

        /// <summary>
        /// Sets up the control panel, button images, default selections and a temporary data file.
        /// The file is optional: a failure leaves tempFileName empty, and repeat captures then skip
        /// writing blocks.
        /// </summary>
        public FFTForm()
        {
            InitializeComponent();

            // Model SDB
            if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                // For the SDB servo type the tab headers shrink to one-pixel-high flat buttons, so
                // the pages can no longer be picked by clicking; instead cbRetrieveItem1 switches
                // tabControl2 to the display page of the item chosen for channel 1.
                tabControl1.SizeMode = TabSizeMode.Fixed;
                tabControl1.Appearance = TabAppearance.FlatButtons;
                tabControl1.ItemSize = new Size(0, 1);
                tabControl2.SizeMode = TabSizeMode.Fixed;
                tabControl2.Appearance = TabAppearance.FlatButtons;
                tabControl2.ItemSize = new Size(0, 1);
                this.cbRetrieveItem1.SelectedIndexChanged += new EventHandler(cbRetrieveItem1_SelectedIndexChanged);
            }

            // 移動窗體位置
            Location = Point.Empty;
            Font = GlobalVariable.CurrentFont;
            panel1.Font = GlobalVariable.CurrentFont;

            // 初始化按鈕圖
            bmpStartPop = GalvoNor.Properties.Resources.graphStartOff;
            bmpStartPush = GalvoNor.Properties.Resources.graphStartOn;
            bmpStopPop = GalvoNor.Properties.Resources.graphStopOff;
            bmpStopPush = GalvoNor.Properties.Resources.graphStopOn;

            // The delegate is created once and reused for every step, so every
            // BeginInvoke/EndInvoke pair goes through this same instance.
            retrieveDataDelegate = new RetrieveDataDelegate(RetrieveData);
            // 初始化按鈕的外觀
            btnStart.Image = bmpStartPop;
            // Initial appearance: Start shows its released image and Stop its pressed image,
            // matching bBtnStartPush false and bBtnStopPush true.
            btnStop.Image = bmpStopPush;

            // 讀取項目設成【無】
            cbRetrieveItem1.SelectedIndex = 0;
            // Index 0 is the none entry on both channels, so a fresh form has nothing selected and
            // btnStart_Click refuses to start until a channel is chosen.
            cbRetrieveItem2.SelectedIndex = 0;
            // 觸發條件設成【立即觸發】
            cbTriggerType.SelectedIndex = 0;

            // 移除 panel1 的 parent
            Controls.Remove(panel1);
            // 設定 ControlPanel
            PopManager.PopManagerInformation panelInfo =
                new PopManager.PopManagerInformation(this, panel1);
            // panel1 was removed from the form's Controls just above, so the PopManager, not the
            // form, hosts it docked on the right.
            panelInfo.Text = "控制面板";
            panelInfo.Image = GalvoNor.Properties.Resources.CalculatorHS;
            panelInfo.Dock = DockStyle.Right;
            // 把需要 pop 的物件放到新的 PopManager() 裡
            popManager = new PopManager(panelInfo);
            // 控制放置文件容器的 ZOrder
            popManager.ZorderControl = 0;
            // 讓Control Panel可以彈出來
            popManager.ZorderPopPanel = 2;

            // 開啟檔案
            try
            {
                // GetTempFileName creates an empty file with a unique name; FileMode.Create then
                // opens it for both reading and writing.
                string tempPath = System.IO.Path.GetTempFileName();
                stream = new FileStream(tempPath, FileMode.Create);
                binaryWriter = new BinaryWriter(stream);
                binaryReader = new BinaryReader(stream);
                tempFileName = tempPath;
            }
            catch
            {
                // On any failure the partly created reader, writer and stream are closed and
                // nulled so later code sees null fields; tempFileName stays empty because it is
                // only assigned after all three succeed.
                if (binaryReader != null)
                {
                    binaryReader.Close();
                    binaryReader = null;
                }
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                    binaryWriter = null;
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }
            }

            // The inherited help menu is hidden, and the tbHelp button opens the compiled help
            // topic through tbHelp_Click instead.
            helpMenu.Visible = false;
            tbHelp.Click += new EventHandler(tbHelp_Click);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 移動窗體位置
            Location = Point.Empty;

            // The designer strings are Traditional Chinese, so the language file is only applied
            // for other languages; this runs before popManager.Show, so the panel appears with its
            // translated title.
            if (GlobalVariable.CurrentLanguage != "zh-TW")
            {
                LanguageChanged(GlobalVariable.LanguageFilePath);
            }

            // 顯示 ControlPanel
            popManager.Show();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // If a step is still running, EndInvoke blocks until it returns, so the worker thread
            // is done with the arrays and the link before Initial clears state and the shared
            // communication flag is released.
            if (asyncResult != null)
            {
                retrieveDataDelegate.EndInvoke(asyncResult);
                Initial();
                GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
            }
        }

        private void cbTriggerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The trigger value only matters for non-immediate triggers; index 0 is the immediate
            // trigger in the designer's list.
            nudTriggerValue.Enabled = (cbTriggerType.SelectedIndex != 0);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // bBtnStartPush doubles as a capture-running flag, so a second click while capturing
            // does nothing.
            if (bBtnStartPush == true)
                return;

            // 檢查擷取項目
            if (cbRetrieveItem1.SelectedIndex == 0 && cbRetrieveItem2.SelectedIndex == 0)
            {
                MessageBox.Show(this, GlobalVariable.MessageString[(int)GlobalVariable.MessageStringName.NoChSelected],
                    GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Reached only when at least one channel is set, so equal indices mean both channels
            // ask for the same item and would compete for one data array, colour and dB flag.
            if (cbRetrieveItem1.SelectedIndex == cbRetrieveItem2.SelectedIndex)
            {
                MessageBox.Show(this, GlobalVariable.MessageString[76],
                    GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 2009/9/15
            cbRetrieveItem1.Enabled = cbRetrieveItem2.Enabled = false;
            // Every setting read at start or on each later step is locked until btnStop_Click
            // re-enables it: captureType, the colours, the dB flags and the trigger controls stay
            // fixed for the whole capture.
            ccbLineColor1.Enabled = ccbLineColor2.Enabled = false;
            ckDB1.Enabled = ckDB2.Enabled = false;
            cbTriggerType.Enabled = nudTriggerValue.Enabled = false;
            rbSingleCapture.Enabled = rbRepeatCapture.Enabled = false;
            // 2009/9/15
            if (rbRepeatCapture.Checked == true)
            {
                // In repeat mode the bar is locked because its handler moves the shared file
                // position and replaces the data arrays the worker is filling; in single mode the
                // reset range below leaves only one position, so it cannot move.
                hScrollBar1.Enabled = false;
            }

            // 清檔
            try
            {
                if (stream != null)
                {
                    // Truncation discards blocks from the previous capture and also moves the
                    // shared position back to 0, so new blocks are written from the start of the
                    // file.
                    stream.SetLength(0);
                }
            }
            catch
            {
                // If truncation fails, the file is dropped entirely; tempFileName becomes empty
                // and repeat captures stop writing blocks.
                DisposeFileIO();
            }

            // With the default LargeChange of 10, Maximum 9 leaves only value 0 reachable, a
            // single position; timer1_Tick adds one position for each further repeat block.
            hScrollBar1.Value = 0;
            hScrollBar1.Maximum = 9;
            // Clearing figure makes the next completed block take the first-block branch in
            // timer1_Tick, which creates and adds a new Figure; nulling the charts keeps the
            // radio-button handlers from inserting charts from an earlier capture.
            figure = null;
            timeChart_current = null;
            frequencyChart_current = null;
            timeChart_speed = null;
            frequencyChart_speed = null;

            // Slot 0 marks current and slot 1 speed, and each channel's colour and dB flag go to
            // whichever item it selected. Example: channel 1 on speed and channel 2 on current set
            // both slots, so captureType is Both, the speed line uses ccbLineColor1 and the
            // current line uses ccbLineColor2.
            bool[] bArray = new bool[2];
            // 檢查讀取項目，決定 captureType
            if (cbRetrieveItem1.SelectedIndex == 1)
            {
                bArray[0] = true;
                lineColor_current = ccbLineColor1.BackColor;
                bDBunit_current = ckDB1.Checked;
            }
            else if (cbRetrieveItem1.SelectedIndex == 2)
            {
                bArray[1] = true;
                lineColor_speed = ccbLineColor1.BackColor;
                bDBunit_speed = ckDB1.Checked;
            }
            if (cbRetrieveItem2.SelectedIndex == 1)
            {
                bArray[0] = true;
                lineColor_current = ccbLineColor2.BackColor;
                bDBunit_current = ckDB2.Checked;
            }
            else if (cbRetrieveItem2.SelectedIndex == 2)
            {
                bArray[1] = true;
                lineColor_speed = ccbLineColor2.BackColor;
                bDBunit_speed = ckDB2.Checked;
            }
            // Only the selected items get arrays; the other stays null (Initial or the scroll
            // handler have nulled both beforehand), and BuildChart and timer1_Tick use that null
            // to skip an item.
            if (bArray[0] == true && bArray[1] == true)
            {
                captureType = CaptureType.Both;
                data_current = new int[N];
                data_speed = new int[N];
            }
            else if (bArray[0] == true)
            {
                captureType = CaptureType.Current;
                data_current = new int[N];
            }
            else if (bArray[1] == true)
            {
                captureType = CaptureType.Speed;
                data_speed = new int[N];
            }

            // 2009/9/9
            bBtnStartPush = true;
            // From here the buttons show the running state, bBtnStopPush false lets btnStop_Click
            // act, and the shared communication flag is raised for the duration of the capture.
            btnStart.Image = bmpStartPush;
            bBtnStopPush = false;
            btnStop.Image = bmpStopPop;
            GlobalVariable.MainForm.ContinuingCommunicationFlag = true;

            // RetrieveData
            asyncResult = retrieveDataDelegate.BeginInvoke(cbTriggerType.SelectedIndex, (int)nudTriggerValue.Value, null, null);
            // The timer starts after BeginInvoke, so its first tick always finds a non-null
            // asyncResult to poll.
            timer1.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // bBtnStopPush is true whenever no capture runs, so Stop is ignored then; timer1_Tick
            // also calls this method directly, after nulling asyncResult, to reuse the UI reset.
            if (bBtnStopPush == true)
                return;

            // 2009/9/15
            cbRetrieveItem1.Enabled = cbRetrieveItem2.Enabled = true;
            ccbLineColor1.Enabled = ccbLineColor2.Enabled = true;
            ckDB1.Enabled = ckDB2.Enabled = true;
            cbTriggerType.Enabled = nudTriggerValue.Enabled = true;
            rbSingleCapture.Enabled = rbRepeatCapture.Enabled = true;
            // 2009/9/15
            hScrollBar1.Enabled = true;

            // 2009/9/9
            bBtnStartPush = false;
            btnStart.Image = bmpStartPop;
            bBtnStopPush = true;
            btnStop.Image = bmpStartPush;

            // asyncResult is non-null only for a user stop during a capture; EndInvoke then waits
            // for the running step to finish before Initial resets process and the arrays, so the
            // worker never sees them cleared mid-step.
            if (asyncResult != null)
            {
                retrieveDataDelegate.EndInvoke(asyncResult);
                Initial();
                GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
            }
        }

        private void rbOriginData_current_CheckedChanged(object sender, EventArgs e)
        {
            // figure holds the current chart at index 0 because timer1_Tick and the scroll handler
            // always add it before the speed chart; the null checks skip the swap before the first
            // block and when current was not captured.
            if (rbOriginData_current.Checked == true && figure != null && timeChart_current != null)
            {
                figure.Charts.RemoveAt(0);
                figure.Charts.Insert(0, timeChart_current);
            }
        }

        private void rbFFTData_current_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFFTData_current.Checked == true && figure != null && frequencyChart_current != null)
            {
                figure.Charts.RemoveAt(0);
                figure.Charts.Insert(0, frequencyChart_current);
            }
        }

        private void rbOriginData_speed_CheckedChanged(object sender, EventArgs e)
        {
            // The speed chart is always the last chart, which is also index 0 when only speed was
            // captured.
            if (rbOriginData_speed.Checked == true && figure != null && timeChart_speed != null)
            {
                figure.Charts.RemoveAt(figure.Charts.Count - 1);
                figure.Charts.Add(timeChart_speed);
            }
        }

        private void rbFFTData_speed_CheckedChanged(object sender, EventArgs e)
        {
            if (rbFFTData_speed.Checked == true && figure != null && frequencyChart_speed != null)
            {
                figure.Charts.RemoveAt(figure.Charts.Count - 1);
                figure.Charts.Add(frequencyChart_speed);
            }
        }

        /// <summary>
        /// Redisplays an earlier repeat block from the temp file. Each block is N ints, or 2N when
        /// both items were captured, and timer1_Tick writes current before speed, so reads follow
        /// that order.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            switch (e.Type)
            {
                case ScrollEventType.SmallDecrement:
                case ScrollEventType.SmallIncrement:
                case ScrollEventType.LargeDecrement:
                case ScrollEventType.LargeIncrement:
                case ScrollEventType.ThumbTrack:
                    if (e.NewValue != e.OldValue)
                    {
                        try
                        {
                            int dataLength = N;
                            if (captureType == CaptureType.Both)
                            {
                                dataLength = N * 2;
                            }
                            // Reachable values run from 0 to Maximum + 1 - LargeChange, the number
                            // of stored blocks minus one, with the newest block last. Example with
                            // 3 blocks: Maximum is 11, so NewValue 0 gives count -2, then -3 after
                            // the decrement, and the seek lands 3 × 1024 × 4 = 12288 bytes
                            // (current only) before the end, at the oldest block; NewValue 2 lands
                            // one block before the end.
                            int count = e.NewValue - (hScrollBar1.Maximum + 1 - hScrollBar1.LargeChange);
                            count--;
                            stream.Seek(count * dataLength * Marshal.SizeOf(typeof(int)), SeekOrigin.End);

                            // Fresh arrays receive the stored values, so BuildChart draws the
                            // chosen block rather than the last captured one.
                            if (captureType == CaptureType.Both || captureType == CaptureType.Current)
                            {
                                data_current = new int[N];
                                for (int i = 0; i < N; i++)
                                {
                                    data_current[i] = binaryReader.ReadInt32();
                                }
                            }
                            if (captureType == CaptureType.Both || captureType == CaptureType.Speed)
                            {
                                data_speed = new int[N];
                                for (int i = 0; i < N; i++)
                                {
                                    data_speed[i] = binaryReader.ReadInt32();
                                }
                            }
                            // Charts are rebuilt from the read block and re-added current first,
                            // choosing the time or spectrum view from each item's radio button.
                            figure.Charts.Clear();
                            BuildChart();
                            List<Chart> list = new List<Chart>();
                            if (data_current != null)
                            {
                                if (rbOriginData_current.Checked == true)
                                {
                                    list.Add(timeChart_current);
                                }
                                else
                                {
                                    list.Add(frequencyChart_current);
                                }
                            }
                            if (data_speed != null)
                            {
                                if (rbOriginData_speed.Checked == true)
                                {
                                    list.Add(timeChart_speed);
                                }
                                else
                                {
                                    list.Add(frequencyChart_speed);
                                }
                            }
                            figure.Charts.AddRange(list);
                        }
                        catch
                        {
                            // A failed seek or read, for example after the file was dropped,
                            // discards the file and collapses the bar to its single position;
                            // setting e.NewValue to 0 keeps the thumb from moving to the requested
                            // value.
                            DisposeFileIO();
                            hScrollBar1.Value = 0;
                            hScrollBar1.Maximum = 9;
                            e.NewValue = 0;
                        }
                        finally
                        {
                            // The arrays are nulled after every scroll, so they cannot carry over
                            // into the next btnStart_Click, which allocates only the items it
                            // needs.
                            data_current = null;
                            data_speed = null;
                        }
                    }
                    break;
                // ThumbPosition and EndScroll do nothing; the block shown is the one loaded by the
                // preceding increment or ThumbTrack event.
                case ScrollEventType.ThumbPosition:
                default:
                    break;
            }
        }

        /// <summary>
        /// Owner-draws the tab headers of both tab controls, tab 0 in LightSkyBlue and tab 1 in
        /// LightCyan to match their page backgrounds, with the caption centred in a rectangle
        /// widened by 4 pixels on each side.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tabControl = (TabControl)sender;
            Color color = e.BackColor;
            switch (e.Index)
            {
                case 0:
                    color = Color.LightSkyBlue;
                    break;
                case 1:
                    color = Color.LightCyan;
                    break;
            }

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            using (Brush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
                Rectangle rect = e.Bounds;
                rect.Inflate(new Size(4, 0));
                e.Graphics.DrawString(tabControl.TabPages[e.Index].Text, e.Font, Brushes.Black, rect, sf);
            }
            sf.Dispose();
        }

        /// <summary>
        /// Hooked only for the SDB servo type (see the constructor); choosing current or speed on
        /// channel 1 jumps tabControl2 to that item's display page, and none leaves the page
        /// unchanged.
        /// </summary>
        private void cbRetrieveItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox tempCB = (ComboBox)sender;
            switch (tempCB.SelectedIndex)
            {
                case 1:
                    this.tabControl2.SelectedIndex = 0;
                    break;
                case 2:
                    this.tabControl2.SelectedIndex = 1;
                    break;
                default:
                    break;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls without blocking: EndInvoke runs only once IsCompleted is true, so the UI
            // thread never waits on the link here, and EndInvoke returns RetrieveData's result or
            // rethrows its exception.
            if (asyncResult.IsCompleted == true)
            {
                bool bSuccessful = retrieveDataDelegate.EndInvoke(asyncResult);
                if (bSuccessful == true)
                {
                    // A true result without bRetrieveFinished only means one step succeeded or a
                    // status poll found nothing ready, so the else branch below starts the next
                    // step.
                    if (bRetrieveFinished == true)
                    {
                        // 第一次
                        if (figure == null)
                        {
                            // First block of a capture: a new Figure is created and handed to
                            // AddFigure; later blocks reuse it and only swap its charts.
                            figure = new Figure();
                            figure.BackColor = Color.LightSteelBlue;
                            BuildChart();
                            if (data_current != null)
                            {
                                if (rbOriginData_current.Checked == true)
                                {
                                    figure.Charts.Add(timeChart_current);
                                }
                                else
                                {
                                    figure.Charts.Add(frequencyChart_current);
                                }
                            }
                            if (data_speed != null)
                            {
                                if (rbOriginData_speed.Checked == true)
                                {
                                    figure.Charts.Add(timeChart_speed);
                                }
                                else
                                {
                                    figure.Charts.Add(frequencyChart_speed);
                                }
                            }
                            AddFigure(figure);

                            // In repeat mode the control panel is hidden once the first block is
                            // on screen; a single capture hides it in the finishing branch below.
                            if (rbRepeatCapture.Checked == true)
                            {
                                popManager.Hide();
                            }
                        }
                        else
                        {
                            // Later repeat blocks: charts are rebuilt and replaced in one
                            // AddRange, current first, so the radio-button handlers find it at
                            // index 0.
                            figure.Charts.Clear();
                            BuildChart();
                            List<Chart> list = new List<Chart>();
                            if (data_current != null)
                            {
                                if (rbOriginData_current.Checked == true)
                                {
                                    list.Add(timeChart_current);
                                }
                                else
                                {
                                    list.Add(frequencyChart_current);
                                }
                            }
                            if (data_speed != null)
                            {
                                if (rbOriginData_speed.Checked == true)
                                {
                                    list.Add(timeChart_speed);
                                }
                                else
                                {
                                    list.Add(frequencyChart_speed);
                                }
                            }
                            figure.Charts.AddRange(list);

                            // Each later block adds one scroll position and moves the thumb onto
                            // it, so the newest block stays selected, and the guard keeps Maximum
                            // from overflowing; the first block is not counted here because
                            // Maximum 9 already gives one position.
                            if (hScrollBar1.Maximum < int.MaxValue)
                            {
                                hScrollBar1.Maximum += 1;
                                hScrollBar1.Value += 1;
                            }
                        }

                        if (rbSingleCapture.Checked == true)
                        {
                            // asyncResult is nulled before btnStop_Click because EndInvoke was
                            // already called for it above and must not be called twice;
                            // btnStop_Click then skips its own Initial, so Initial is called here.
                            asyncResult = null;
                            btnStop_Click(btnStop, EventArgs.Empty);
                            Initial();
                            popManager.Hide();
                            GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
                        }
                        else
                        {
                            // 反覆擷取
                            process = 2;
                            // With process set to 2 above, the next round resends the trigger
                            // value, the start command and the status polls, skipping the model
                            // query and mode setup that already succeeded.
                            bRetrieveFinished = false;
                            // The block is written before the BeginInvoke below because the next
                            // round's read steps overwrite data_current and data_speed in place;
                            // current is written before speed, the order hScrollBar1_Scroll reads
                            // them back.
                            if (tempFileName != "")
                            {
                                try
                                {
                                    if (data_current != null)
                                    {
                                        for (int i = 0; i < N; i++)
                                        {
                                            binaryWriter.Write(data_current[i]);
                                        }
                                    }
                                    if (data_speed != null)
                                    {
                                        for (int i = 0; i < N; i++)
                                        {
                                            binaryWriter.Write(data_speed[i]);
                                        }
                                    }
                                }
                                catch
                                {
                                    // A write failure drops the file and resets the bar so scroll
                                    // positions never outnumber stored blocks; the capture itself
                                    // goes on.
                                    DisposeFileIO();
                                    hScrollBar1.Value = 0;
                                    hScrollBar1.Maximum = 9;
                                }
                            }
                            asyncResult = retrieveDataDelegate.BeginInvoke(cbTriggerType.SelectedIndex, (int)nudTriggerValue.Value, null, null);
                        }
                    }
                    else
                    {
                        // Next step of the same round; the trigger settings are read again from
                        // the controls, which stay locked during the capture.
                        asyncResult = retrieveDataDelegate.BeginInvoke(cbTriggerType.SelectedIndex, (int)nudTriggerValue.Value, null, null);
                    }
                }
                else
                {
                    // Failure path: RetrieveData returned false, so the already ended call is
                    // forgotten, the UI is reset, and the message shows errMsg, written by the
                    // failing Communication call on the worker thread.
                    asyncResult = null;
                    btnStop_Click(btnStop, EventArgs.Empty);
                    Initial();
                    MessageBox.Show(this, GlobalVariable.MessageString[(int)GlobalVariable.MessageStringName.DownloadFail] + " ==> " + errMsg,
                        GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
                }
            }
        }

        /// <summary>
        /// 擷取 DSP RAM 裡的資料
        /// </summary>
        private bool RetrieveData(int triggerType, int triggerValue)
        {
            // Each call performs only the step selected by process and advances process on
            // success, so timer1_Tick keeps calling until bRetrieveFinished is set. Steps: 0 model
            // query, 1 capture mode and trigger type, 2 trigger value, 3 start command, 4 status
            // poll, 5 current read, 6 speed read. False means a transfer failed or process held
            // another value.
            byte[] data, receiveData;

            switch (process)
            {
                case 0:
                    receiveData = new byte[4];
                    if (Communication.DSPtoPC(2, 81, receiveData, 0, 4, out errMsg) == false)
                    {
                        // 傳送失敗
                        return false;
                    }
                    else
                    {
                        // The reply must begin with two 0x30 bytes; its last two bytes are parsed
                        // as a hex number and decremented into a row index of
                        // DSPDefine.ChannelUserScales. Example: bytes 0x30 0x30 0x30 0x33 give
                        // "03", so 3, then row 2.
                        if (receiveData[0] == 0x30 && receiveData[1] == 0x30 &&
                            Int32.TryParse(System.Text.Encoding.ASCII.GetString(receiveData, 2, 2),
                            NumberStyles.HexNumber, null, out indexDriverType) == true)
                        {
                            indexDriverType--;
                            // An out-of-range or unparsable model leaves process at 0, so this
                            // step repeats on the next tick; process only moves on once
                            // indexDriverType is a valid row of the scale table used by
                            // BuildChart.
                            if (indexDriverType >= 0 && indexDriverType < DSPDefine.ChannelUserScales.GetLength(0))
                            {
                                process = 1;
                            }
                        }
                        // 不管是 Driver 型號正確與否，都往下進行
                        return true;
                    }
                case 1:
                    // Builds the 4-byte mode command: two bytes chosen by captureType, the trigger
                    // type as one hex digit character, and 0x30. Example: triggerType 2 formats as
                    // "2" and is stored as 0x32.
                    data = new byte[4];
                    switch (captureType)
                    {
                        case CaptureType.Current:
                            data[0] = 0x31;
                            data[1] = 0x30;
                            break;
                        case CaptureType.Speed:
                            data[0] = 0x32;
                            data[1] = 0x30;
                            break;
                        case CaptureType.Both:
                        default:
                            data[0] = 0x31;
                            data[1] = 0x32;
                            break;
                    }
                    string temp = triggerType.ToString("X1");
                    data[2] = (byte)temp[0];
                    data[3] = 0x30;
                    // process advances before sending, so a failed send is not retried here;
                    // timer1_Tick stops the capture when this returns false.
                    process = 2;
                    return Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 64, data, 0, 4, out errMsg);
                case 2:
                    data = new byte[4];
                    // X4 pads to at least four hex digits, while a negative value prints all eight
                    // digits of its two's complement, so only the last four are kept. Example:
                    // 1500 gives "05DC"; -100 gives "FFFFFF9C", sent as "FF9C".
                    temp = triggerValue.ToString("X4");
                    temp = temp.Substring(temp.Length - 4, 4);
                    for (int i = 0; i < 4; i++)
                    {
                        data[i] = (byte)temp[i];
                    }
                    process = 3;
                    return Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 65, data, 0, 4, out errMsg);
                case 3:
                    data = new byte[] { 0x35, 0x37, 0x35, 0x37 };   // 開始
                    process = 4;
                    return Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x42, data, 0, 4, out errMsg);
                case 4:
                    receiveData = new byte[4];
                    // Polls the capture status; until the reply matches, process stays 4 and the
                    // next tick repeats this poll.
                    if (Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2, 48, receiveData, 0, 4, out errMsg) == false)
                    {
                        // 傳送失敗
                        return false;
                    }
                    else
                    {
                        if (receiveData[0] == 0x30 && receiveData[1] == 0x30)
                        {
                            // Speed-only captures need byte 2 to be 0x31 and byte 3 to be 0x30 or
                            // 0x31; other captures need byte 3 to be 0x31 and byte 2 to be 0x30 or
                            // 0x31. readDataNum is reset so the read step counts from sample 0.
                            if (captureType == CaptureType.Speed)
                            {
                                if ((receiveData[2] == 0x31) &&
                                    (receiveData[3] == 0x30 || receiveData[3] == 0x31))
                                {
                                    readDataNum = 0;
                                    process = 6;
                                }
                            }
                            else
                            {
                                if (receiveData[3] == 0x31)
                                {
                                    if ((receiveData[2] == 0x30 ||
                                        receiveData[2] == 0x31))
                                    {
                                        readDataNum = 0;
                                        process = 5;
                                    }
                                }
                            }
                        }
                        // 不管是否已經讀取完成，都往下進行
                        return true;
                    }
                case 5:
                    {
                        // Reads up to 28 samples per transfer, four ASCII hex characters each,
                        // from register 0x41 plus the chunk number. Example: at readDataNum 1008,
                        // more is 16, so 64 bytes come from 0x41 + 36 = 0x65; all 1024 samples
                        // take 37 transfers, 0x41 to 0x65.
                        int more = N - readDataNum;
                        int readStep = more > 28 ? 28 : more;
                        receiveData = new byte[readStep * 4];
                        if (Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2, 0x41 + readDataNum / 28, receiveData, 0, receiveData.Length, out errMsg) == false)
                        {
                            // 傳送失敗
                            return false;
                        }
                        else
                        {
                            try
                            {
                                int ii = 0;
                                int jj = 0;
                                while (ii < receiveData.Length)
                                {
                                    // Int16.Parse with HexNumber reads four digits as a signed
                                    // 16-bit value, so "FF9C" becomes -100, which is then
                                    // sign-extended into the int array.
                                    data_current[readDataNum + jj] = Int16.Parse(System.Text.Encoding.ASCII.GetString(receiveData, ii, 4), System.Globalization.NumberStyles.HexNumber);
                                    ii += 4;
                                    jj++;
                                }
                                readDataNum += readStep;
                                // Current-only captures finish here; for Both, the speed read
                                // starts from sample 0 in step 6.
                                if (readDataNum == N)
                                {
                                    if (captureType == CaptureType.Current)
                                    {
                                        bRetrieveFinished = true;
                                    }
                                    else
                                    {
                                        readDataNum = 0;
                                        process = 6;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // A parse error is swallowed without advancing readDataNum, so the
                            // same chunk is requested again on the next tick and overwrites any
                            // values already stored from it.
                            return true;
                        }
                    }
                case 6:
                    {
                        // Same chunking as step 5, for speed samples from registers 0xA1 to 0xC5;
                        // reaching N always ends the block because speed is read last.
                        int more = N - readDataNum;
                        int readStep = more > 28 ? 28 : more;
                        receiveData = new byte[readStep * 4];
                        if (Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2, 0xA1 + readDataNum / 28, receiveData, 0, receiveData.Length, out errMsg) == false)
                        {
                            // 傳送失敗
                            return false;
                        }
                        else
                        {
                            try
                            {
                                int ii = 0;
                                int jj = 0;
                                while (ii < receiveData.Length)
                                {
                                    data_speed[readDataNum + jj] = Int16.Parse(System.Text.Encoding.ASCII.GetString(receiveData, ii, 4), System.Globalization.NumberStyles.HexNumber);
                                    ii += 4;
                                    jj++;
                                }
                                readDataNum += readStep;
                                if (readDataNum == N)
                                {
                                    bRetrieveFinished = true;
                                }
                            }
                            catch
                            {
                            }
                            return true;
                        }
                    }
                // Any other process value makes the step fail, which timer1_Tick reports before
                // stopping.
                default:
                    return false;
            }
        }

        /// <summary>
        /// FFT Form 被關閉時，釋放檔案資源
        /// </summary>
        private void DisposeFileIO()
        {
            // Closes the reader, writer and stream in that order, then deletes the temp file and
            // ignores a failed delete. It can run repeatedly because every field is nulled or
            // emptied, and an empty tempFileName afterwards stops timer1_Tick from writing blocks.
            if (binaryReader != null)
            {
                binaryReader.Close();
                binaryReader = null;
            }
            if (binaryWriter != null)
            {
                binaryWriter.Close();
                binaryWriter = null;
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }
            if (tempFileName != "")
            {
                try
                {
                    // 刪除放置檔案
                    File.Delete(tempFileName);
                }
                catch
                {
                }
                finally
                {
                    tempFileName = "";
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initial()
        {
            // 2009/9/9
            bBtnStartPush = false;
            // 2009/9/9
            bBtnStopPush = true;

            // Returns the form to idle: drops the pending call, sets process back to the model
            // query, clears the arrays and read counter, and stops timer1. It does not re-enable
            // the settings controls; btnStop_Click does that, so the tick's finishing branches
            // call both.
            asyncResult = null;
            process = 0;
            bRetrieveFinished = false;
            readDataNum = 0;
            data_current = null;
            data_speed = null;

            // 2009/9/9
            btnStart.Image = bmpStartPop;
            btnStop.Image = bmpStopPush;
            timer1.Stop();
        }

        /// <summary>
        /// 產生 Chart
        /// </summary>
        private void BuildChart()
        {
            // pointD1 holds display points and pointD2 the unscaled values fed to the FFT; vector
            // is the 1-based interleaved complex buffer Four1 expects, real parts at odd and
            // imaginary parts at even indices with index 0 unused, hence 2N + 1 entries.
            PointD[] pointD1 = new PointD[N];
            PointD[] pointD2 = new PointD[N];
            double[] vector = new double[2 * N + 1];
            double[] result = new double[N];
            double Ai;

            if (data_current != null)
            {
                // 生成時域圖表
                timeChart_current = new Chart();
                timeChart_current.DescriptionX = strTime + "(ms)";
                timeChart_current.DescriptionY = strValue + "(%)";
                timeChart_current.Title = strTimeResponse;
                // Ai converts from Q13 fixed point (times 2^-13, so 8192 becomes 1.0) and then
                // applies the user scale at row indexDriverType, column CurrentFormatIndex; the
                // time axis advances 0.1 ms per sample, spanning 0 to 102.3 ms.
                Ai = Math.Pow(2, -CurrentQFormat) * DSPDefine.ChannelUserScales[indexDriverType, CurrentFormatIndex];
                for (int i = 0; i < N; i++)
                {
                    pointD1[i] = new PointD(i * CurrentSampling, data_current[i] * Ai);
                    // The spectrum input gets only the Q13 conversion, without the user scale, so
                    // its amplitudes differ from the time trace by that factor.
                    pointD2[i] = new PointD(i * CurrentSampling, data_current[i] * Math.Pow(2, -CurrentQFormat));
                }
                Series series = new Series(pointD1);
                series.LineName = strCurrent;
                series.LineColor = lineColor_current;
                timeChart_current.Add(series);

                frequencyChart_current = new Chart();
                frequencyChart_current.DescriptionX = strFrequency + "(KHz)";
                frequencyChart_current.DescriptionY = strValue;
                frequencyChart_current.Title = strFrequencyResponse;
                // Loads the samples as real parts with zero imaginary parts, starting at index 1.
                int j = 1;
                for (int i = 0; i < N; i++)
                {
                    vector[j] = pointD2[i].Y;
                    vector[j + 1] = 0;
                    j += 2;
                }
                Four1(vector, N);
                // 振幅開方
                for (int i = 0; i < N; i++)
                {
                    // The magnitude of bin i divided by N/2 = 512 gives a sinusoid's amplitude,
                    // and the DC bin is halved again so it equals the mean. Example: a constant
                    // 0.5 sums to 512 in bin 0, which becomes 1.0 after dividing by 512 and 0.5
                    // after halving.
                    result[i] = (Math.Sqrt((vector[2 * i + 1] * vector[2 * i + 1]) +
                        (vector[(i + 1) * 2] * vector[(i + 1) * 2]))) / (N / 2);
                }
                result[0] /= 2;
                // The dB scale is 20·log10 of the amplitude, so 1.0 maps to 0 dB and 0.1 to -20
                // dB; exact zero bins take the fixed floor of -120.
                if (bDBunit_current == true)
                {
                    frequencyChart_current.DescriptionY = strValue + "(DB)";
                    for (int i = 0; i < N; i++)
                    {
                        if (result[i] == 0)
                        {
                            // 避免 Math.Log10(result[i]) 算出 Inf
                            result[i] = -120;
                        }
                        else
                        {
                            result[i] = 20 * Math.Log10(result[i]);
                        }
                    }
                }
                // Bin i lies at i × 10 / N kHz because current is sampled every 0.1 ms (10 kHz),
                // so bin 1 is about 0.0098 kHz; only the first 512 bins, 0 to about 4.99 kHz, are
                // plotted, since for real input the upper half mirrors them.
                for (int i = 0; i < N; i++)
                {
                    // 調整 X 軸
                    pointD1[i] = new PointD((10 * i) / (double)N, result[i]);
                }
                PointD[] pointCopy = new PointD[512];
                Array.Copy(pointD1, pointCopy, pointCopy.Length);
                series = new Series(pointCopy);
                series.LineName = strCurrent;
                series.LineColor = lineColor_current;
                frequencyChart_current.Add(series);
            }


            if (data_speed != null)
            {
                timeChart_speed = new Chart();
                timeChart_speed.DescriptionX = strTime + "(ms)";
                timeChart_speed.DescriptionY = strValue + "(rpm)";
                timeChart_speed.Title = strTimeResponse;
                // Speed uses the same Q13 conversion with column SpeedFormatIndex and 0.4 ms per
                // sample, so its trace spans 0 to 409.2 ms.
                Ai = Math.Pow(2, -SpeedQFormat) * DSPDefine.ChannelUserScales[indexDriverType, SpeedFormatIndex];
                for (int i = 0; i < N; i++)
                {
                    pointD1[i] = new PointD(i * SpeedSampling, data_speed[i] * Ai);
                    pointD2[i] = new PointD(i * SpeedSampling, data_speed[i] * Math.Pow(2, -SpeedQFormat));
                }
                Series series = new Series(pointD1);
                series.LineName = strSpeed;
                series.LineColor = lineColor_speed;
                timeChart_speed.Add(series);

                frequencyChart_speed = new Chart();
                frequencyChart_speed.DescriptionX = strFrequency + "(KHz)";
                frequencyChart_speed.DescriptionY = strValue;
                frequencyChart_speed.Title = strFrequencyResponse;
                int j = 1;
                for (int i = 0; i < N; i++)
                {
                    vector[j] = pointD2[i].Y;
                    vector[j + 1] = 0;
                    j += 2;
                }
                Four1(vector, N);
                // 振幅開方
                for (int i = 0; i < N; i++)
                {
                    result[i] = (Math.Sqrt((vector[2 * i + 1] * vector[2 * i + 1]) +
                        (vector[(i + 1) * 2] * vector[(i + 1) * 2]))) / (N / 2);
                }
                result[0] /= 2;
                if (bDBunit_speed == true)
                {
                    frequencyChart_speed.DescriptionY = strValue + "(DB)";
                    for (int i = 0; i < N; i++)
                    {
                        if (result[i] == 0)
                        {
                            // 避免 Math.Log10(result[i]) 算出 Inf
                            result[i] = -120;
                        }
                        else
                        {
                            result[i] = 20 * Math.Log10(result[i]);
                        }
                    }
                }
                // Speed is sampled every 0.4 ms (2.5 kHz), so the bin spacing is 2.5 / 1024 kHz
                // and the 512 plotted bins reach about 1.25 kHz.
                for (int i = 0; i < N; i++)
                {
                    // 調整 X 軸
                    pointD1[i] = new PointD((2.5 * i) / (double)N, result[i]);
                }
                PointD[] pointCopy = new PointD[512];
                Array.Copy(pointD1, pointCopy, pointCopy.Length);
                series = new Series(pointCopy);
                series.LineName = strSpeed;
                series.LineColor = lineColor_speed;
                frequencyChart_speed.Add(series);
            }

        }

        /// <summary>
        /// Exchanges two array elements through ref parameters; Four1 uses it to move real and
        /// imaginary parts during bit reversal.
        /// </summary>
        private void SWAP(ref double a, ref double b)
        {
            double temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// In-place radix-2 complex FFT over nn complex points stored 1-based in data (real at
        /// 2k+1, imaginary at 2k+2). nn must be a power of two, data needs at least 2·nn + 1
        /// entries, and no scaling is applied, which BuildChart does afterwards.
        /// </summary>
        private void Four1(double[] data, int nn)
        {
            int n, mmax, m, i;
            int j, istep;
            double wtemp, wr, wpr, wpi, wi, theta;
            double tempr, tempi;

            // n counts doubles rather than complex points, so the loop walks the complex entries
            // two doubles at a time.
            n = nn << 1;
            j = 1;
            for (i = 1; i < n; i += 2)
            {
                // Bit-reversal reordering: j tracks the bit-reversed partner of i, and each pair
                // is swapped once, when j > i. Example with nn = 8: complex point 1 (binary 001)
                // trades places with point 4 (binary 100), so data[3] swaps with data[9] and
                // data[4] with data[10].
                if (j > i)
                {
                    SWAP(ref data[j], ref data[i]);
                    SWAP(ref data[j + 1], ref data[i + 1]);
                }
                // Adds one to j in reversed bit order: subtracting m clears the high bits that
                // carry, while halving m moves toward the lower bits.
                m = nn;
                while (m >= 2 && j > m)
                {
                    j -= m;
                    m >>= 1;
                }
                j += m;
            }
            
            // Each butterfly pass doubles the transform length: mmax is the current sub-transform
            // size in doubles (2, 4, ..., n), and theta = 2π/mmax is its root-of-unity angle.
            mmax = 2;
            while (n > mmax)
            {
                istep = mmax << 1;
                theta = 6.28318530717959 / mmax;
                wtemp = (float)Math.Sin(0.5 * theta);
                // wpr = -2·sin²(θ/2) = cos θ - 1 and wpi = sin θ, so the twiddle factor can be
                // advanced by the recurrence below instead of computing sine and cosine for every
                // m.
                wpr = (-2.0 * wtemp * wtemp);
                wpi = (float)Math.Sin(theta);
                wr = 1;
                wi = 0;
                for (m = 1; m < mmax; m += 2)
                {
                    for (i = m; i <= n; i += istep)
                    {
                        j = i + mmax;
                        // Butterfly: the twiddled partner (tempr, tempi) is subtracted into
                        // position j and added into position i, merging two half-size transforms.
                        tempr = (wr * data[j] - wi * data[j + 1]);
                        tempi = (wr * data[j + 1] + wi * data[j]);
                        data[j] = (data[i] - tempr);
                        data[j + 1] = (data[i + 1] - tempi);
                        data[i] += tempr;
                        data[i + 1] += tempi;
                    }
                    wtemp = wr;
                    // Rotates (wr, wi) by θ: multiplying w by (1 + wpr) + i·wpi equals multiplying
                    // it by cos θ + i·sin θ.
                    wr = wtemp * wpr - wi * wpi + wr;
                    wi = wi * wpr + wtemp * wpi + wi;
                }
                mmax = istep;
            }

        }

        /// <summary>
        /// 語系變更時
        /// </summary>
        /// <param name="filePath">檔案路徑</param>
        public void LanguageChanged(string filePath)
        {
            // Reads every caption from section FFTForm of the given language file through
            // GlobalVariable.GetPrivateProfileString; one 256-character builder is reused and
            // emptied after each read.
            StringBuilder sb = new StringBuilder(256);

            base.LanguageChanged(filePath, "FFTForm");
            SDAPlotForm.Component.PlotPanel.strMessageTitle = GlobalVariable.MessageBoxTitle;
            PlotForm.strMessageTitle = GlobalVariable.MessageBoxTitle;

            GlobalVariable.GetPrivateProfileString("FFTForm", "FFTForm", "", sb, sb.Capacity, filePath);
            this.Text = sb.ToString();
            sb.Remove(0, sb.Length);

            GlobalVariable.GetPrivateProfileString("FFTForm", "ToolTipTitle", "", sb, sb.Capacity, filePath);
            toolTip1.ToolTipTitle = sb.ToString();
            sb.Remove(0, sb.Length);

            // The chart captions are only stored here; charts already drawn keep their old texts
            // until BuildChart runs again.
            GlobalVariable.GetPrivateProfileString("FFTForm", "strTime", "", sb, sb.Capacity, filePath);
            strTime = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strValue", "", sb, sb.Capacity, filePath);
            strValue = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strTimeResponse", "", sb, sb.Capacity, filePath);
            strTimeResponse = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strFrequencyResponse", "", sb, sb.Capacity, filePath);
            strFrequencyResponse = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strFrequency", "", sb, sb.Capacity, filePath);
            strFrequency = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strCurrent", "", sb, sb.Capacity, filePath);
            strCurrent = sb.ToString();
            sb.Remove(0, sb.Length);
            GlobalVariable.GetPrivateProfileString("FFTForm", "strSpeed", "", sb, sb.Capacity, filePath);
            strSpeed = sb.ToString();
            sb.Remove(0, sb.Length);

            ControlOnLanguage(panel1, sb);

            // Selections are saved before the lists are rebuilt and restored afterwards, so the
            // chosen items survive a language change; the items come from keys RetrieveItem0,
            // RetrieveItem1 and so on until the first read that returns false.
            int index1 = cbRetrieveItem1.SelectedIndex;
            int index2 = cbRetrieveItem2.SelectedIndex;
            cbRetrieveItem1.Items.Clear();
            cbRetrieveItem2.Items.Clear();
            for (int i = 0;
                GlobalVariable.GetPrivateProfileString("FFTForm", "RetrieveItem" + i,
                    "", sb, sb.Capacity, filePath); i++)
            {
                cbRetrieveItem1.Items.Add(sb.ToString());
                cbRetrieveItem2.Items.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }
            cbRetrieveItem1.SelectedIndex = index1;
            cbRetrieveItem2.SelectedIndex = index2;

            // TriggerType keys are read the same way; the item order must stay fixed because
            // cbTriggerType_SelectedIndexChanged and RetrieveData use the index, not the text.
            int index = cbTriggerType.SelectedIndex;
            cbTriggerType.Items.Clear();
            for (int i = 0;
                GlobalVariable.GetPrivateProfileString("FFTForm", "TriggerType" + i,
                    "", sb, sb.Capacity, filePath); i++)
            {
                cbTriggerType.Items.Add(sb.ToString());
                sb.Remove(0, sb.Length);
            }
            cbTriggerType.SelectedIndex = index;

            GlobalVariable.GetPrivateProfileString("FFTForm", "ControlPanel", "",
                sb, sb.Capacity, filePath);
            popManager.Text = sb.ToString();
            sb.Remove(0, sb.Length);
        }

        /// <summary>
        /// Walks the control tree recursively: a string Tag is the key for the control's Text, and
        /// a named control with a non-empty tool tip gets its tip from the key TS plus its name.
        /// Every key is read from GlobalVariable.LanguageFilePath.
        /// </summary>
        private void ControlOnLanguage(Control ctrlParent, StringBuilder sb)
        {
            string str;
            foreach (Control ctrl in ctrlParent.Controls)
            {
                str = ctrl.Tag as string;
                if (str != null)
                {
                    GlobalVariable.GetPrivateProfileString("FFTForm", str,
                        "", sb, sb.Capacity, GlobalVariable.LanguageFilePath);
                    ctrl.Text = sb.ToString();
                    sb.Remove(0, sb.Length);
                }

                str = toolTip1.GetToolTip(ctrl);
                if (str != null && str != "" && ctrl.Name != "")
                {
                    GlobalVariable.GetPrivateProfileString("FFTForm",
                        "TS" + ctrl.Name, "", sb, sb.Capacity, GlobalVariable.LanguageFilePath);
                    toolTip1.SetToolTip(ctrl, sb.ToString());
                    sb.Remove(0, sb.Length);
                }

                if (ctrl.Controls.Count != 0)
                {
                    ControlOnLanguage(ctrl, sb);
                }
            }
        }

        public void OnlineModeChanged(bool bOnline)
        {
            // Start and Stop follow the online state, so neither can be clicked while offline.
            btnStart.Enabled =
                btnStop.Enabled = bOnline;
        }

        public void ContinuingCommunicationFlagIsSet()
        {
            // Another part of the program starting continuous communication disables Start and
            // Stop, but only while this form is not capturing itself, so its own capture can still
            // be stopped.
            if (!bBtnStartPush)
            {
                btnStart.Enabled = btnStop.Enabled = false;
            }
        }

        public void ContinuingCommunicationFlagIsCleared()
        {
            // Re-enables both buttons without checking the online state.
            btnStart.Enabled = btnStop.Enabled = true;
        }

        private void tbHelp_Click(object sender, EventArgs e)
        {
            // The help file is resolved against the current working directory, and the topic is
            // given as a path inside that file.
            string chmFile = System.IO.Path.GetFullPath("SDA_help.chm");
            string strPage = Path.Combine("help", "servo_manual_control_fourier_transfer.htm");
            System.Windows.Forms.Help.ShowHelp(this, chmFile, HelpNavigator.Topic, strPage);
        }

        /// <summary>
        /// Besides the designer components, disposes the four button bitmaps and closes and deletes
        /// the temp file through DisposeFileIO, which tolerates having already run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                bmpStartPop.Dispose();
                bmpStartPush.Dispose();
                bmpStopPop.Dispose();
                bmpStopPush.Dispose();

                DisposeFileIO();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Built by InitializeComponent, then moved out of the form into popManager by the
        /// constructor.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Items are ordered none, current, speed; btnStart_Click and
        /// cbRetrieveItem1_SelectedIndexChanged depend on those indices.
        /// </summary>
        private System.Windows.Forms.ComboBox cbRetrieveItem1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// RetrieveData sends the selected index of this list as the trigger type digit.
        /// </summary>
        private System.Windows.Forms.ComboBox cbTriggerType;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Limited to -5000..5000 in the designer, which keeps the value within the four hex digits
        /// RetrieveData sends.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudTriggerValue;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rbRepeatCapture;
        private System.Windows.Forms.RadioButton rbSingleCapture;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStart;
        /// <summary>
        /// btnStart_Click reads this control's BackColor as the line colour of the item chosen on
        /// channel 1.
        /// </summary>
        private EUControl.ColorComboBox ccbLineColor1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbRetrieveItem2;
        private EUControl.ColorComboBox ccbLineColor2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        /// <summary>
        /// Checked by default, so spectra are shown first unless the user picks the raw trace.
        /// </summary>
        private System.Windows.Forms.RadioButton rbFFTData_current;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.RadioButton rbOriginData_current;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rbOriginData_speed;
        private System.Windows.Forms.RadioButton rbFFTData_speed;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.label8 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.rbOriginData_current = new System.Windows.Forms.RadioButton();
            this.rbFFTData_current = new System.Windows.Forms.RadioButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.rbOriginData_speed = new System.Windows.Forms.RadioButton();
            this.rbFFTData_speed = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.rbRepeatCapture = new System.Windows.Forms.RadioButton();
            this.rbSingleCapture = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.nudTriggerValue = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTriggerType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ckDB1 = new System.Windows.Forms.CheckBox();
            this.ccbLineColor1 = new EUControl.ColorComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbRetrieveItem1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ckDB2 = new System.Windows.Forms.CheckBox();
            this.ccbLineColor2 = new EUControl.ColorComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRetrieveItem2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTriggerValue)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip1
            // 
            this.tabStrip1.Size = new System.Drawing.Size(792, 24);
            // 
            // windowLatticeContainer
            // 
            this.windowLatticeContainer.Size = new System.Drawing.Size(792, 500);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(220, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 400);
            this.panel1.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.SteelBlue;
            this.groupBox2.Controls.Add(this.hScrollBar1);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.tabControl2);
            this.groupBox2.Location = new System.Drawing.Point(8, 252);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(251, 140);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "DisplaySetup";
            this.groupBox2.Text = "顯示設定";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(8, 121);
            this.hScrollBar1.Maximum = 9;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(234, 16);
            this.hScrollBar1.TabIndex = 3;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 101);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 12);
            this.label8.TabIndex = 2;
            this.label8.Tag = "TimeBar";
            this.label8.Text = "擷取數據:";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl2.HotTrack = true;
            this.tabControl2.Location = new System.Drawing.Point(8, 21);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(234, 77);
            this.tabControl2.TabIndex = 1;
            this.tabControl2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_DrawItem);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.LightSkyBlue;
            this.tabPage3.Controls.Add(this.rbOriginData_current);
            this.tabPage3.Controls.Add(this.rbFFTData_current);
            this.tabPage3.Location = new System.Drawing.Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(226, 52);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "電流";
            this.tabPage3.Tag = "Current";
            // 
            // rbOriginData_current
            // 
            this.rbOriginData_current.AutoSize = true;
            this.rbOriginData_current.Location = new System.Drawing.Point(8, 6);
            this.rbOriginData_current.Name = "rbOriginData_current";
            this.rbOriginData_current.Size = new System.Drawing.Size(107, 16);
            this.rbOriginData_current.TabIndex = 1;
            this.rbOriginData_current.TabStop = true;
            this.rbOriginData_current.Text = "顯示原始的資料";
            this.rbOriginData_current.UseVisualStyleBackColor = true;
            this.rbOriginData_current.Tag = "DisplayOriginData";
            this.rbOriginData_current.CheckedChanged += new System.EventHandler(this.rbOriginData_current_CheckedChanged);
            // 
            // rbFFTData_current
            // 
            this.rbFFTData_current.AutoSize = true;
            this.rbFFTData_current.Checked = true;
            this.rbFFTData_current.Location = new System.Drawing.Point(8, 28);
            this.rbFFTData_current.Name = "rbFFTData_current";
            this.rbFFTData_current.Size = new System.Drawing.Size(138, 16);
            this.rbFFTData_current.TabIndex = 0;
            this.rbFFTData_current.TabStop = true;
            this.rbFFTData_current.Text = "顯示FFT轉換後的資料";
            this.rbFFTData_current.UseVisualStyleBackColor = true;
            this.rbFFTData_current.Tag = "DisplayFFTData";
            this.rbFFTData_current.CheckedChanged += new System.EventHandler(this.rbFFTData_current_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.LightCyan;
            this.tabPage4.Controls.Add(this.rbOriginData_speed);
            this.tabPage4.Controls.Add(this.rbFFTData_speed);
            this.tabPage4.Location = new System.Drawing.Point(4, 21);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(226, 52);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "速度";
            this.tabPage4.Tag = "Speed";
            // 
            // rbOriginData_speed
            // 
            this.rbOriginData_speed.AutoSize = true;
            this.rbOriginData_speed.Location = new System.Drawing.Point(8, 6);
            this.rbOriginData_speed.Name = "rbOriginData_speed";
            this.rbOriginData_speed.Size = new System.Drawing.Size(107, 16);
            this.rbOriginData_speed.TabIndex = 4;
            this.rbOriginData_speed.TabStop = true;
            this.rbOriginData_speed.Text = "顯示原始的資料";
            this.rbOriginData_speed.UseVisualStyleBackColor = true;
            this.rbOriginData_speed.Tag = "DisplayOriginData";
            this.rbOriginData_speed.CheckedChanged += new System.EventHandler(this.rbOriginData_speed_CheckedChanged);
            // 
            // rbFFTData_speed
            // 
            this.rbFFTData_speed.AutoSize = true;
            this.rbFFTData_speed.Checked = true;
            this.rbFFTData_speed.Location = new System.Drawing.Point(8, 28);
            this.rbFFTData_speed.Name = "rbFFTData_speed";
            this.rbFFTData_speed.Size = new System.Drawing.Size(138, 16);
            this.rbFFTData_speed.TabIndex = 3;
            this.rbFFTData_speed.TabStop = true;
            this.rbFFTData_speed.Text = "顯示FFT轉換後的資料";
            this.rbFFTData_speed.UseVisualStyleBackColor = true;
            this.rbFFTData_speed.Tag = "DisplayFFTData";
            this.rbFFTData_speed.CheckedChanged += new System.EventHandler(this.rbFFTData_speed_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.SteelBlue;
            this.groupBox1.Controls.Add(this.btnStop);
            this.groupBox1.Controls.Add(this.btnStart);
            this.groupBox1.Controls.Add(this.rbRepeatCapture);
            this.groupBox1.Controls.Add(this.rbSingleCapture);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.nudTriggerValue);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbTriggerType);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Location = new System.Drawing.Point(8, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 239);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "ReadSetup";
            this.groupBox1.Text = "讀取設定";
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(202, 197);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 32);
            this.btnStop.TabIndex = 25;
            this.toolTip1.SetToolTip(this.btnStop, "停止擷取。");
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(172, 197);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(32, 32);
            this.btnStart.TabIndex = 24;
            this.toolTip1.SetToolTip(this.btnStart, "開始擷取。");
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // rbRepeatCapture
            // 
            this.rbRepeatCapture.AutoSize = true;
            this.rbRepeatCapture.Location = new System.Drawing.Point(20, 219);
            this.rbRepeatCapture.Name = "rbRepeatCapture";
            this.rbRepeatCapture.Size = new System.Drawing.Size(71, 16);
            this.rbRepeatCapture.TabIndex = 23;
            this.rbRepeatCapture.Text = "反覆擷取";
            this.rbRepeatCapture.UseVisualStyleBackColor = true;
            this.rbRepeatCapture.Tag = "RepeatCapture";
            // 
            // rbSingleCapture
            // 
            this.rbSingleCapture.AutoSize = true;
            this.rbSingleCapture.Checked = true;
            this.rbSingleCapture.Location = new System.Drawing.Point(20, 197);
            this.rbSingleCapture.Name = "rbSingleCapture";
            this.rbSingleCapture.Size = new System.Drawing.Size(71, 16);
            this.rbSingleCapture.TabIndex = 22;
            this.rbSingleCapture.TabStop = true;
            this.rbSingleCapture.Text = "單一擷取";
            this.rbSingleCapture.UseVisualStyleBackColor = true;
            this.rbSingleCapture.Tag = "SingleCapture";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(210, 167);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 12);
            this.label7.TabIndex = 21;
            this.label7.Text = "rpm";
            // 
            // nudTriggerValue
            // 
            this.nudTriggerValue.BackColor = System.Drawing.Color.Gainsboro;
            this.nudTriggerValue.Enabled = false;
            this.nudTriggerValue.Location = new System.Drawing.Point(127, 165);
            this.nudTriggerValue.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudTriggerValue.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nudTriggerValue.Name = "nudTriggerValue";
            this.nudTriggerValue.Size = new System.Drawing.Size(77, 22);
            this.nudTriggerValue.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(18, 167);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 12);
            this.label5.TabIndex = 19;
            this.label5.Tag = "TriggerValue";
            this.label5.Text = "觸發數值:";
            // 
            // cbTriggerType
            // 
            this.cbTriggerType.BackColor = System.Drawing.Color.Gainsboro;
            this.cbTriggerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTriggerType.FormattingEnabled = true;
            this.cbTriggerType.Items.AddRange(new object[] {
            "立即觸發",
            "上緣觸發",
            "下緣觸發"});
            this.cbTriggerType.Location = new System.Drawing.Point(127, 139);
            this.cbTriggerType.Name = "cbTriggerType";
            this.cbTriggerType.Size = new System.Drawing.Size(107, 20);
            this.cbTriggerType.TabIndex = 18;
            this.cbTriggerType.SelectedIndexChanged += new System.EventHandler(this.cbTriggerType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(18, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 12);
            this.label4.TabIndex = 17;
            this.label4.Tag = "TriggerMethod";
            this.label4.Text = "觸發條件:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(8, 21);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(234, 116);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.tabPage1.Controls.Add(this.ckDB1);
            this.tabPage1.Controls.Add(this.ccbLineColor1);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.cbRetrieveItem1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(226, 91);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "CH1";
            // 
            // ckDB1
            // 
            this.ckDB1.AutoSize = true;
            this.ckDB1.Location = new System.Drawing.Point(8, 69);
            this.ckDB1.Name = "ckDB1";
            this.ckDB1.Size = new System.Drawing.Size(88, 16);
            this.ckDB1.TabIndex = 15;
            this.ckDB1.Text = "以DB為單位";
            this.toolTip1.SetToolTip(this.ckDB1, "是否將經過快速傅立葉轉換後的資料轉成DB值。");
            this.ckDB1.UseVisualStyleBackColor = true;
            this.ckDB1.Tag = "DBUnit";
            // 
            // ccbLineColor1
            // 
            this.ccbLineColor1.BackColor = System.Drawing.Color.Firebrick;
            this.ccbLineColor1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbLineColor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ccbLineColor1.ForeColor = System.Drawing.SystemColors.Window;
            this.ccbLineColor1.FormattingEnabled = true;
            this.ccbLineColor1.Location = new System.Drawing.Point(115, 39);
            this.ccbLineColor1.Name = "ccbLineColor1";
            this.ccbLineColor1.Size = new System.Drawing.Size(107, 23);
            this.ccbLineColor1.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 12);
            this.label6.TabIndex = 13;
            this.label6.Tag = "SeriesColor";
            this.label6.Text = "線條顏色:";
            // 
            // cbRetrieveItem1
            // 
            this.cbRetrieveItem1.BackColor = System.Drawing.Color.Gainsboro;
            this.cbRetrieveItem1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRetrieveItem1.FormattingEnabled = true;
            this.cbRetrieveItem1.Items.AddRange(new object[] {
            "無",
            "電流",
            "速度"});
            this.cbRetrieveItem1.Location = new System.Drawing.Point(115, 13);
            this.cbRetrieveItem1.Name = "cbRetrieveItem1";
            this.cbRetrieveItem1.Size = new System.Drawing.Size(107, 20);
            this.cbRetrieveItem1.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 12);
            this.label3.TabIndex = 10;
            this.label3.Tag = "RetrieveItem";
            this.label3.Text = "擷取項目:";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.LightCyan;
            this.tabPage2.Controls.Add(this.ckDB2);
            this.tabPage2.Controls.Add(this.ccbLineColor2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.cbRetrieveItem2);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(226, 91);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "CH2";
            // 
            // ckDB2
            // 
            this.ckDB2.AutoSize = true;
            this.ckDB2.Location = new System.Drawing.Point(8, 69);
            this.ckDB2.Name = "ckDB2";
            this.ckDB2.Size = new System.Drawing.Size(88, 16);
            this.ckDB2.TabIndex = 19;
            this.ckDB2.Text = "以DB為單位";
            this.toolTip1.SetToolTip(this.ckDB2, "是否將經過快速傅立葉轉換後的資料轉成DB值。");
            this.ckDB2.UseVisualStyleBackColor = true;
            this.ckDB2.Tag = "DBUnit";
            // 
            // ccbLineColor2
            // 
            this.ccbLineColor2.BackColor = System.Drawing.Color.Indigo;
            this.ccbLineColor2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ccbLineColor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ccbLineColor2.FormattingEnabled = true;
            this.ccbLineColor2.Location = new System.Drawing.Point(115, 39);
            this.ccbLineColor2.Name = "ccbLineColor2";
            this.ccbLineColor2.Size = new System.Drawing.Size(107, 23);
            this.ccbLineColor2.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 12);
            this.label1.TabIndex = 17;
            this.label1.Tag = "SeriesColor";
            this.label1.Text = "線條顏色:";
            // 
            // cbRetrieveItem2
            // 
            this.cbRetrieveItem2.BackColor = System.Drawing.Color.Gainsboro;
            this.cbRetrieveItem2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRetrieveItem2.FormattingEnabled = true;
            this.cbRetrieveItem2.Items.AddRange(new object[] {
            "無",
            "電流",
            "速度"});
            this.cbRetrieveItem2.Location = new System.Drawing.Point(115, 13);
            this.cbRetrieveItem2.Name = "cbRetrieveItem2";
            this.cbRetrieveItem2.Size = new System.Drawing.Size(107, 20);
            this.cbRetrieveItem2.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 12);
            this.label2.TabIndex = 15;
            this.label2.Tag = "RetrieveItem";
            this.label2.Text = "擷取項目:";
            // 
            // timer1
            // 
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FFTForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.panel1);
            this.Name = "FFTForm";
            this.ShowIcon = false;
            this.Text = "快速傅立葉轉換";
            this.Controls.SetChildIndex(this.tabStrip1, 0);
            this.Controls.SetChildIndex(this.windowLatticeContainer, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTriggerValue)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
