/*
 * Captures one or two signal channels from the servo drive's DSP in a single run and plots them as
 * a figure. Start hands the current panel settings to RetrieveData, which runs asynchronously
 * through a delegate. RetrieveData performs one protocol step per call, and the `process` field
 * records which step comes next. timer1 polls the pending call, starts the next step while the
 * call succeeds and the data is incomplete, and builds the charts once `bRetrieveFinished` is set.
 * Initial must run after every finished, failed or stopped run so the next Start begins again at
 * step 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SDAPlotForm;
using SDAClass;
using CustomPopManager;
using System.Drawing;
using System.Text;
using System.Globalization;

namespace GalvoNor.FunctionDlg
{
	/// <summary>
	/// MotorResponseSingleForm 的摘要描述。
	/// </summary> 
	public class MotorResponseSingleForm : PlotForm, IFunctionForm
	{
        /// <summary>
        /// Number of samples read per channel when the servo type is SDA; any other servo type uses
        /// BUF_SIZE_SDB.
        /// </summary>
        private static readonly int BUF_SIZE_SDA = 512;
        private static readonly int BUF_SIZE_SDB = 256;

		private Bitmap bmpStartPush = null, bmpStartPop = null,
			bmpStopPush = null, bmpStopPop = null;
		private bool bBtnStartPush = false,		// 此值為true代表正在開始擷取
			bBtnStopPush = true;	// 此值為true代表目前沒有擷取
		/// <summary>
		/// Filled by every Communication call in RetrieveData and appended to the failure message
		/// in timer1_Tick.
		/// </summary>
		private string errMsg = "";

		/// <summary>
		/// Designer-language defaults; LanguageChanged overwrites them, and the chart and sampling
		/// label texts are built from them.
		/// </summary>
		private string
			strSampling = "取樣時間",
			strTime = "時間",
			strValue = "數值",
			strResponse = "響應圖";
		// 控制器面板
		PopManager popManager = null;

        // Declare a delegate used to get data
        private delegate bool RetrieveDataDelegate(int item1, int item2, int triggerType, int triggerValue, bool bDoubleBuffer, int sampling);
        // Object of the delegate declared
        RetrieveDataDelegate retrieveDataDelegate = null;
        // Use IAsyncResult to wait for the asynchronous operation to complete
        IAsyncResult asyncResult = null;

        /// <summary>
        /// Index of the next step RetrieveData will run (0 to 10); only RetrieveData advances it
        /// and Initial resets it to 0.
        /// </summary>
        private int process = 0;
        /// <summary>
        /// Set by RetrieveData when every selected channel buffer is full; timer1_Tick reads it to
        /// decide between plotting and starting another step.
        /// </summary>
        private bool bRetrieveFinished = false;
        /// <summary>
        /// Count of samples already stored in the channel buffer being read; it also selects the
        /// block code for the next read.
        /// </summary>
        private int readDataNum = 0;
        private int[] data_ch1 = null, data_ch2 = null;
        /// <summary>
        /// Row into DSPDefine.ChannelUserScales; set in step 0 from the drive's reply and used for
        /// plot scaling.
        /// </summary>
        private int indexDriverType = 0;

		public MotorResponseSingleForm()
		{
			InitializeComponent();
			this.Location = Point.Empty;
			this.Font = GlobalVariable.CurrentFont;
			panel1.Font = GlobalVariable.CurrentFont;
			// A setting that matches none of the three cases leaves label1 with its designer font.
			switch(GalvoNor.Properties.Settings.Default.CurrentFont)
			{
				case "Small":
					label1.Font = new Font("Arial", 14, FontStyle.Bold);
					break;
				case "Regular":
					label1.Font = new Font("Arial", 18, FontStyle.Bold);
					break;
				case "Big":
					label1.Font = new Font("Arial", 22, FontStyle.Bold);
					break;
			}
			bmpStartPop = GalvoNor.Properties.Resources.graphStartOff;
			bmpStartPush = GalvoNor.Properties.Resources.graphStartOn;
			bmpStopPop = GalvoNor.Properties.Resources.graphStopOff;
			bmpStopPush = GalvoNor.Properties.Resources.graphStopOn;

            // Created once and reused for every step, so a single asyncResult tracks the step in
            // flight.
            retrieveDataDelegate = new RetrieveDataDelegate(RetrieveData);

			btnStart.Image = bmpStartPop;
			btnStop.Image = bmpStopPush;

			cbRetrieveItem1.Items.AddRange(DSPDefine.ChannelRetrieveItems);
			cbRetrieveItem2.Items.AddRange(DSPDefine.ChannelRetrieveItems);

			cbRetrieveItem1.SelectedIndex = 0;    // 第一個項目
			cbRetrieveItem2.SelectedIndex = 0;    // 第一個項目
			cbTriggerType.SelectedIndex = 0;    // 第一個項目

			// 控制面板的顯示--start
			this.Controls.Remove(panel1);
			PopManager.PopManagerInformation popInfo = new PopManager.PopManagerInformation(this, panel1);
			popInfo.Text = "控制面板";
			popInfo.Image = GalvoNor.Properties.Resources.CalculatorHS;
			popManager = new PopManager(popInfo);
			popManager.ZorderControl = 0;
			popManager.ZorderPopPanel = 2;
			// 控制面板的顯示--end
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			// The track bar counts in 0.1 ms steps; for example, value 25 shows "2.5 ms".
			labSampling.Text = strSampling + " = " + (trackBar1.Value * 0.1).ToString("F1") + " ms";
		}

		private void btnIncreaseSampling_Click(object sender, EventArgs e)
		{
			// Bounds checks keep the value inside 1 to 1000, because the TrackBar setter rejects
			// values outside its range.
			if(trackBar1.Value < trackBar1.Maximum) trackBar1.Value += 1;
		}

		private void btnDecreaseSampling_Click(object sender, EventArgs e)
		{
			if(trackBar1.Value > trackBar1.Minimum) trackBar1.Value -= 1;
		}

		private void cbTriggerType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the first trigger type, which takes no trigger value, so the value box is
			// disabled for it.
			nudTriggerValue.Enabled = (cbTriggerType.SelectedIndex != 0);
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
            // Ignores a second press while a capture is already running.
            if (bBtnStartPush)
            {
                return;
            }
            // Index 0 of each retrieve-item list means no channel, so at least one channel must be
            // chosen.
            if (cbRetrieveItem1.SelectedIndex == 0 && cbRetrieveItem2.SelectedIndex == 0) // 通道1和通道2皆為none
            {
                MessageBox.Show(this,
                    GlobalVariable.MessageString[(int)GlobalVariable.MessageStringName.NoChSelected], GlobalVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
			// The inputs are locked because every later step in timer1_Tick reads these controls
			// again, and they must match what was sent to the drive.
			btnDecreaseSampling.Enabled = btnIncreaseSampling.Enabled = false;
			trackBar1.Enabled = false;
			panelCh1.Enabled = panelCh2.Enabled = false;
			cbTriggerType.Enabled = nudTriggerValue.Enabled = false;

			bBtnStartPush = true;
			btnStart.Image = bmpStartPush;
			bBtnStopPush = false;
			btnStop.Image = bmpStopPop;

			// Marks the shared link as busy for the main form until the run ends.
			GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
            // Runs step 0 on a thread-pool thread; the trailing nulls mean no callback, so timer1
            // detects completion by polling IsCompleted.
            asyncResult = retrieveDataDelegate.BeginInvoke(
                cbRetrieveItem1.SelectedIndex,
                cbRetrieveItem2.SelectedIndex,
                cbTriggerType.SelectedIndex,
                (int)nudTriggerValue.Value,
                ckDoubleBuffer.Checked,
                trackBar1.Value,
                null, null);
            timer1.Start();
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Stop does nothing while no capture is running.
			if(bBtnStopPush) return;

			btnDecreaseSampling.Enabled = btnIncreaseSampling.Enabled = true;
			trackBar1.Enabled = true;
			panelCh1.Enabled = panelCh2.Enabled = true;
			cbTriggerType.Enabled = nudTriggerValue.Enabled = true;

			bBtnStartPush = false;
			btnStart.Image = bmpStartPop;
			bBtnStopPush = true;
			btnStop.Image = bmpStartPush;

			// EndInvoke blocks until the step in flight returns, so a stop never leaves
			// RetrieveData running after Initial has reset its fields.
			if(asyncResult != null)
			{
				retrieveDataDelegate.EndInvoke(asyncResult);
				
				Initial();

				GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Without this check, EndInvoke would block the UI thread until the current step
			// finished.
			if(asyncResult.IsCompleted)
			{
				// A false result means the communication call for this step failed; a true result
				// can still leave `process` unchanged, and then the same step runs again.
				if(retrieveDataDelegate.EndInvoke(asyncResult))
				{
					if(bRetrieveFinished)
					{
						PointD[] pts;
						if(GlobalVariable.ServoType == ServoTypes.SDA)
						{
							pts = new PointD[BUF_SIZE_SDA];
						}
						else
						{
							pts = new PointD[BUF_SIZE_SDB];
						}

						double k, k2;
						string strDescriptionX;

						Figure figure = new Figure();
						Chart chart = new Chart();
						// Chooses the time unit from the total span; for example, with 512 samples
						// and track value 20 (2.0 ms), 512 × 2.0 = 1024 ms, so seconds are used
						// and k2 = 0.002. Value 19 gives 972.8 ms, so milliseconds are kept.
						if((pts.Length * trackBar1.Value * 0.1) >= 1000)
						{
							strDescriptionX = strTime + "(sec)";
							k2 = trackBar1.Value * 0.1 * 0.001;
						}
						else
						{
							strDescriptionX = strTime + "(ms)";
							k2 = trackBar1.Value * 0.1;
						}
						chart.DescriptionX = strDescriptionX;
						chart.DescriptionY = strValue;
						chart.Title = strResponse;

                        // 通道一必有資料
                        int[] tempChFocus;
                        int index;
                        string strLineName;
                        Color color;
                        // The first chart always holds a series; when channel 1 is none, channel
                        // 2's data and colour fill that first series.
                        if (cbRetrieveItem1.SelectedIndex == 0)
                        {
                            tempChFocus = data_ch2;
                            // Minus one skips the "none" entry, so index addresses ChannelQFormats
                            // and ChannelUserScales directly.
                            index = cbRetrieveItem2.SelectedIndex - 1;
                            strLineName = cbRetrieveItem2.Text;
                            color = ccbLineColor2.BackColor;
                        }
                        else
                        {
                            tempChFocus = data_ch1;
                            index = cbRetrieveItem1.SelectedIndex - 1;
                            strLineName = cbRetrieveItem1.Text;
                            color = ccbLineColor1.BackColor;
                        }

                        // Converts raw fixed-point values: a Q format of 15 gives 2^-15, which is
                        // then multiplied by the scale for this drive type and item.
                        k = Math.Pow(2.0, -DSPDefine.ChannelQFormats[index]) * DSPDefine.ChannelUserScales[indexDriverType, index];
                        for (int i = 0; i < pts.Length; ++i)
                        {
                            pts[i] = new PointD(i * k2, tempChFocus[i] * k);
                        }
                        Series series = new Series(pts);
                        series.LineName = strLineName;
                        series.LineColor = color;
                        chart.Add(series);
                        figure.Charts.Add(chart);

                        // The second series is drawn only when both channels were captured;
                        // otherwise channel 2 was already used above.
                        if (cbRetrieveItem1.SelectedIndex != 0 && cbRetrieveItem2.SelectedIndex != 0)
                        {
                            // Without merging, channel 2 gets its own chart with the same axis
                            // texts; with merging, it joins the first chart.
                            if (!ckMergeChannel.Checked)
                            {
                                chart = new Chart();
                                figure.Charts.Add(chart);
                                chart.DescriptionX = strDescriptionX;
                                chart.DescriptionY = strValue;
                                chart.Title = strResponse;
                            }
                            index = cbRetrieveItem2.SelectedIndex - 1;

                            k = Math.Pow(2.0, -DSPDefine.ChannelQFormats[index])
                                * DSPDefine.ChannelUserScales[indexDriverType, index];
                            for (int i = 0; i < pts.Length; ++i)
                            {
                                pts[i] = new PointD(i * k2, data_ch2[i] * k);
                            }
                            series = new Series(pts);
                            series.LineName = cbRetrieveItem2.Text;
                            series.LineColor = ccbLineColor2.BackColor;
                            chart.Add(series);
                        }

						AddFigure(figure);

                        // Cleared before btnStop_Click so that handler skips its EndInvoke on a
                        // result that has already been ended, and only resets the controls.
                        asyncResult = null;
						btnStop_Click(btnStop, EventArgs.Empty);
						Initial();
						popManager.Hide();

						GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
					}
					else
					{
						// Starts the next protocol step with the same, still locked, control
						// values; RetrieveData resumes from `process`.
						asyncResult = retrieveDataDelegate.BeginInvoke(
                            cbRetrieveItem1.SelectedIndex,
                            cbRetrieveItem2.SelectedIndex,
                            cbTriggerType.SelectedIndex,
                            (int)nudTriggerValue.Value,
                            ckDoubleBuffer.Checked,
                            trackBar1.Value,
                            null, null);
					}
				}
				else	// 通訊失敗
				{
					// Cleared before btnStop_Click for the same reason as above; Initial then
					// resets the step counter to 0.
					asyncResult = null;
					btnStop_Click(btnStop, EventArgs.Empty);
					Initial();
					MessageBox.Show(this,
						GlobalVariable.MessageString[(int)GlobalVariable.MessageStringName.DownloadFail] + " ==> " + errMsg,
						GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
				}
			}
		}

        /// <summary>
        /// Each call performs exactly one step and returns whether its communication call
        /// succeeded. Steps 1 to 5 and steps 7 and 9 advance `process` before sending. Step 0, step
        /// 6 and the block reads in steps 8 and 10 advance only after a valid reply, so a
        /// mismatched reply repeats the step. bDoubleBuffer is accepted from the caller but is not
        /// read in any step.
        /// </summary>
        private bool RetrieveData(int item1, int item2, int triggerType, int triggerValue, bool bDoubleBuffer, int sampling)
        {
            bool statusCommand = false;
            byte[] cmdData, returnData;

            switch (process)
            {
                case 0: // Get motor type
                    returnData = new byte[4];
                    statusCommand = Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2, 0x51, returnData, 0, 4, out errMsg);
                    if (statusCommand)
                    {
                        // The reply must be four ASCII characters of the form "00" followed by two
                        // hex digits; for example, "0003" parses to 3 and becomes index 2 after
                        // the decrement.
                        if (returnData[0] == '0'
                            && returnData[1] == '0'
                            && int.TryParse(Encoding.ASCII.GetString(returnData, 2, 2), NumberStyles.HexNumber, null, out indexDriverType))
                        {
                            --indexDriverType; // 初始史為motorNone
                            // Out-of-range types leave `process` at 0, so step 0 repeats on the
                            // next tick.
                            if (indexDriverType >= 0 && indexDriverType < DSPDefine.ChannelUserScales.GetLength(0))
                            {
                                process = 1; // Next step
                            }
                        }
                    }
                    break;
                case 1: // Send retrieve-item
                    cmdData = new byte[4];
                    // Each item index is sent as two uppercase hex characters; for example, item
                    // 10 becomes "0A".
                    String temp = item1.ToString("X2");
                    cmdData[0] = (byte)temp[0];
                    cmdData[1] = (byte)temp[1];
                    temp = item2.ToString("X2");
                    cmdData[2] = (byte)temp[0];
                    cmdData[3] = (byte)temp[1];

                    process = 2; // Next step
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 9, cmdData, 0, 4, out errMsg);
                    break;
                case 2: // Send trigger-type
                    cmdData = new byte[4];
                    // The payload is "00", then one hex digit for the trigger type, then "1"; for
                    // example, trigger type 2 sends "0021".
                    cmdData[0] = cmdData[1] = (byte)'0';
                    temp = triggerType.ToString("X1");
                    cmdData[2] = (byte)temp[0];
                    cmdData[3] = (byte)'1';

                    process = 3; // Next step
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x10, cmdData, 0, 4, out errMsg);
                    break;
                case 3: // Send sampling
                    cmdData = new byte[4];
                    // For example, track value 250 is sent as "00FA"; the maximum of 1000 fits in
                    // four digits as "03E8".
                    temp = sampling.ToString("X4");
                    for (int i = 0; i < 4; ++i)
                    {
                        cmdData[i] = (byte)temp[i];
                    }

                    process = 4; // Next step
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x11, cmdData, 0, 4, out errMsg);
                    break;
                case 4: // Send trigger-value    
                    cmdData = new byte[4];
                    temp = triggerValue.ToString("X4");
                    // For negative values X4 yields eight digits, so only the low four are kept;
                    // for example, -20 gives "FFFFFFEC", which becomes "FFEC", and 20 gives
                    // "0014".
                    temp = temp.Substring(temp.Length - 4, 4); // 取後4位
                    for (int i = 0; i < 4; ++i)
                    {
                        cmdData[i] = (byte)temp[i];
                    }

                    process = 5; // Next step
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x12, cmdData, 0, 4, out errMsg);
                    break;
                case 5: // Send Buffer, Channel and Trigger
                    cmdData = new byte[4];
                    cmdData[0] = cmdData[1] = cmdData[2] = (byte)'0';
                    cmdData[3] = (byte)'1';

                    process = 6; // Next step
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x13, cmdData, 0, 4, out errMsg);
                    break;
                case 6: // 等待DSP收到個命令
                    returnData = new byte[4];
                    // Polls the drive until it replies "0001"; any other reply leaves `process` at
                    // 6 so this step repeats.
                    statusCommand = Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2, 0x30, returnData, 0, 4, out errMsg);
                    if (statusCommand)
                    {
                        if (returnData[0] == '0'
                            && returnData[1] == '0'
                            && returnData[2] == '0'
                            && returnData[3] == '1')
                        {
                            process = 7; // Next step
                        }
                    }
                    break;
                case 7:
                    // When channel 1 is not selected, the flow jumps straight to the channel 2
                    // trigger.
                    if (item1 == 0) // 不擷取通道一
                    {
                        goto case 9;
                    }

                    cmdData = new byte[4];     // to trigger
                    // Payload "0000" starts the channel 1 transfer, and step 9 sends "1111" for
                    // channel 2.
                    cmdData[0] = cmdData[1] = cmdData[2] = cmdData[3] = (byte)'0';

                    process = 8; // Next step
                    if (GlobalVariable.ServoType == ServoTypes.SDA)
                    {
                        data_ch1 = new int[BUF_SIZE_SDA];
                    }
                    else
                    {
                        data_ch1 = new int[BUF_SIZE_SDB];
                    }
                    readDataNum = 0;

                    // Trigger DSP to get position group-1 data
                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x14, cmdData, 0, 4, out errMsg);
                    break;
                case 8:
                    int totalNum = data_ch1.Length - readDataNum;
                    // Data arrives in blocks of at most 14 samples of 8 hex characters each; the
                    // block code grows by one per 14 samples. For example, with 28 samples read,
                    // the code is 0xA1 + 2. A 512-sample buffer takes 36 full blocks plus one of 8
                    // samples; a 256-sample buffer takes 18 full blocks plus one of 4.
                    int number = totalNum > 14 ? 14 : totalNum;
                    returnData = new byte[number * 8];
                    statusCommand = Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2,
                        0xA1 + readDataNum / 14,
                        returnData, 0, returnData.Length, out errMsg);
                    if (statusCommand)
                    {
                        try
                        {
                            int index = 0, i = 0;
                            ushort byte1, byte2;
                            // The loop runs once per 8-character sample; with 112 bytes, index
                            // stops after 104, so all 14 samples are parsed.
                            while (index < returnData.Length - 4) // For LT
                            {
                                byte1 = ushort.Parse(Encoding.ASCII.GetString(returnData, index, 4), NumberStyles.HexNumber);
                                byte2 = ushort.Parse(Encoding.ASCII.GetString(returnData, index + 4, 4), NumberStyles.HexNumber);
                                // The first four hex characters are the low 16 bits and the next
                                // four the high 16 bits; for example, "12340001" gives 0x00011234.
                                // A high word of 0x8000 or more yields a negative int.
                                data_ch1[readDataNum + i] = (byte2 << 16) | byte1;
                                index += 8;
                                i++;
                            }
                            // This line is reached only if every sample parsed; a parse exception
                            // skips it, so the same block is read again on the next call.
                            readDataNum += number; // For LT
                            if (readDataNum == data_ch1.Length)
                            {
                                // The run ends here when channel 2 is not selected; otherwise
                                // channel 2 is read next.
                                if (item2 == 0) // 不擷取通道2
                                {
                                    bRetrieveFinished = true;
                                }
                                else
                                {
                                    process = 9; // Next, get channel 2 data
                                }
                            }
                        }
                        catch { }
                    }
                    break;
                case 9: // Get channel 2 data, the same as above
                    cmdData = new byte[4];
                    cmdData[0] = cmdData[1] = cmdData[2] = cmdData[3] = (byte)'1';

                    process = 10; // Next step
                    if (GlobalVariable.ServoType == ServoTypes.SDA)
                    {
                        data_ch2 = new int[BUF_SIZE_SDA];
                    }
                    else
                    {
                        data_ch2 = new int[BUF_SIZE_SDB];
                    }
                    readDataNum = 0;

                    statusCommand = Communication.PCtoDSP(Communication.Address.PCtoTmpDSP2, 0x14, cmdData, 0, 4, out errMsg);
                    break;
                case 10:
                    // This step mirrors step 8 for channel 2, with the same block size and block
                    // code rule.
                    totalNum = data_ch2.Length - readDataNum;
                    number = totalNum > 14 ? 14 : totalNum;
                    returnData = new byte[number * 8];
                    statusCommand = Communication.DSPtoPC(Communication.Address.TmpDSPtoPC2,
                        0xA1 + readDataNum / 14,
                        returnData, 0, returnData.Length, out errMsg);
                    if (statusCommand)
                    {
                        try
                        {
                            int index = 0, i = 0;
                            ushort byte1, byte2;
                            while (index < returnData.Length - 4) // For LT
                            {
                                byte1 = ushort.Parse(Encoding.ASCII.GetString(returnData, index, 4), NumberStyles.HexNumber);
                                byte2 = ushort.Parse(Encoding.ASCII.GetString(returnData, index + 4, 4), NumberStyles.HexNumber);
                                data_ch2[readDataNum + i] = (byte2 << 16) | byte1;
                                index += 8;
                                i++;
                            }
                            readDataNum += number; // For LT
                            if (readDataNum == data_ch2.Length)
                            {
                                bRetrieveFinished = true;
                            }
                        }
                        catch { }
                    }
                    break;
            }

            return statusCommand;
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			this.Location = Point.Empty;
			// 改變語言標籤
			if(GlobalVariable.CurrentLanguage != "zh-TW")
			{
				LanguageChanged(GlobalVariable.LanguageFilePath);
			}

			// Shows the control panel that the constructor removed from the form.
			popManager.Show();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed (e);

			// Waits for any step still in flight so the background call ends with the form.
			if(asyncResult != null)
			{
				retrieveDataDelegate.EndInvoke(asyncResult);
				
				Initial();

				GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
			}
		}

		/// <summary>
		/// Returns the form to its idle state: the buttons show as stopped, the step machine is
		/// back at step 0, the buffers are released and polling stops.
		/// </summary>
		private void Initial()
		{
			bBtnStartPush = false;
			bBtnStopPush = true;

			process = 0;
            asyncResult = null;
            bRetrieveFinished = false;
            readDataNum = 0;
            data_ch1 = null;
            data_ch2 = null;

			btnStart.Image = bmpStartPop;
			btnStop.Image = bmpStopPush;
			timer1.Stop();
		}

		/// <summary>
		/// 改變語言標題
		/// </summary>
		/// <param name="filePath">語言檔路徑</param>
		public void LanguageChanged(string filePath)
		{
			// One buffer is reused for every lookup and emptied after each read; its 256-character
			// capacity limits the length of each loaded string.
			StringBuilder  sb = new StringBuilder(256);
			base.LanguageChanged(filePath, "MotorResponseSingleForm");

			// 設定單位資訊
			SDAPlotForm.Component.PlotPanel.strMessageTitle = GlobalVariable.MessageBoxTitle;
            PlotForm.strMessageTitle = GlobalVariable.MessageBoxTitle;

            GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "MotorResponseSingleForm", "", sb, sb.Capacity, filePath);
            this.Text = sb.ToString();
			sb.Remove(0, sb.Length);

			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "ToolTipTitle", "", sb, sb.Capacity, filePath);
			toolTip1.ToolTipTitle = sb.ToString();
			sb.Remove(0, sb.Length);

			// 控制面板改變語言
			ControlOnLanguage(panel1, sb);

			// Retrieve items
			int i = 0;
			// Replaces retrieve-item names in place, by index, until the lookup for "RetrieveItem"
			// + i returns false.
			while(GlobalVariable.GetPrivateProfileString("ChannelRetrieveItem", "RetrieveItem" + i, "", sb, sb.Capacity, filePath))
			{
				cbRetrieveItem1.Items[i] = sb.ToString();
                cbRetrieveItem2.Items[i] = sb.ToString();
				sb.Remove(0, sb.Length);

				i++;
			}

			// 改變觸發類型
			int selectedIndex = cbTriggerType.SelectedIndex;
			cbTriggerType.Items.Clear();
			i = 0;
			while(GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "TriggerType" + i, "", sb, sb.Capacity, filePath))
			{
				cbTriggerType.Items.Add(sb.ToString());
				sb.Remove(0, sb.Length);

				i++;
			}
			cbTriggerType.SelectedIndex = selectedIndex;

			// 抓取字串
			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "strSampling", "", sb, sb.Capacity, filePath);
			strSampling = sb.ToString();
			sb.Remove(0, sb.Length);
			// Rebuilt here because the label text embeds strSampling, which has just changed.
			labSampling.Text = strSampling + " = " + (trackBar1.Value * 0.1).ToString("F1") + " ms";

			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "strTime", "", sb, sb.Capacity, filePath);
			strTime = sb.ToString();
			sb.Remove(0, sb.Length);

			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "strValue", "", sb, sb.Capacity, filePath);
			strValue = sb.ToString();
			sb.Remove(0, sb.Length);

			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "strResponse", "", sb, sb.Capacity, filePath);
			strResponse = sb.ToString();
			sb.Remove(0, sb.Length);

			// 改變控制面板的語言
			GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "ControlPanel", "", sb, sb.Capacity, filePath);
			popManager.Text = sb.ToString();
			sb.Remove(0, sb.Length);
            
		}

		/// <summary>
		/// Walks the control tree recursively. A control with a string Tag takes its text from the
		/// key of that name. A control with a non-empty tooltip and a name takes its tooltip from
		/// "TS" plus the control name.
		/// </summary>
		private void ControlOnLanguage(Control ctrlParent, StringBuilder sb)
		{
			foreach(Control ctrl in ctrlParent.Controls)
			{
				// 設定本身語言
				string tag = ctrl.Tag as string;
				if(tag != null)
				{
					GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", tag, "", sb, sb.Capacity, GlobalVariable.LanguageFilePath);
					ctrl.Text = sb.ToString();
					sb.Remove(0, sb.Length);
				}

				// 設定ToolTip的語言
				tag = toolTip1.GetToolTip(ctrl);
				if(tag != null && tag != "" && ctrl.Name != "")
				{
					GlobalVariable.GetPrivateProfileString("MotorResponseSingleForm", "TS" + ctrl.Name, "", sb, sb.Capacity, GlobalVariable.LanguageFilePath);
					toolTip1.SetToolTip(ctrl, sb.ToString());
					sb.Remove(0, sb.Length);
				}

				// 設定子控制項
				if(ctrl.Controls.Count != 0)
				{
					ControlOnLanguage(ctrl, sb);
				}
			}
		}

		/// <summary>
		/// 目前連線模式改變改變時通知控制項的方法
		/// </summary>
		/// <param name="bOnline">是否連線</param>
		public void OnlineModeChanged(bool bOnline)
		{
			// Both buttons follow the connection state; this does not stop a capture already
			// running.
			btnStart.Enabled = btnStop.Enabled = bOnline;
		}

		// 背景通訊正在使用時，通訊失效
		public void ContinuingCommunicationFlagIsSet()
		{
			// While this form's own capture is running, its buttons stay enabled so the capture
			// can still be stopped.
			if(!bBtnStartPush)
			{
				btnStart.Enabled = btnStop.Enabled = false;
			}
		}

		// 背景通訊沒有使用時，通訊失效
		public void ContinuingCommunicationFlagIsCleared()
		{
			// Re-enables both buttons once the shared link is free again.
			btnStart.Enabled = btnStop.Enabled = true;
		}

		#region Windows 表單設計工具產生的程式碼
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The four button bitmaps are disposed here, along with the designer components.
				bmpStartPop.Dispose();
				bmpStartPush.Dispose();
				bmpStopPop.Dispose();
				bmpStopPush.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotorResponseSingleForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.ckMergeChannel = new System.Windows.Forms.CheckBox();
			this.panelCh2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.ccbLineColor2 = new EUControl.ColorComboBox();
			this.cbRetrieveItem2 = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.nudTriggerValue = new System.Windows.Forms.NumericUpDown();
			this.cbTriggerType = new System.Windows.Forms.ComboBox();
			this.ckDoubleBuffer = new System.Windows.Forms.CheckBox();
			this.panelCh1 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.ccbLineColor1 = new EUControl.ColorComboBox();
			this.cbRetrieveItem1 = new System.Windows.Forms.ComboBox();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.labSampling = new System.Windows.Forms.Label();
			this.btnDecreaseSampling = new System.Windows.Forms.Button();
			this.btnIncreaseSampling = new System.Windows.Forms.Button();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.windowLatticeContainer.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelCh2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTriggerValue)).BeginInit();
			this.panelCh1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabStrip1
			// 
			this.tabStrip1.Size = new System.Drawing.Size(492, 24);
			// 
			// windowLatticeContainer
			// 
			this.windowLatticeContainer.Controls.Add(this.panel1);
			this.windowLatticeContainer.Size = new System.Drawing.Size(492, 493);
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(45)))), ((int)(((byte)(60)))));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.ckMergeChannel);
			this.panel1.Controls.Add(this.panelCh2);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.nudTriggerValue);
			this.panel1.Controls.Add(this.cbTriggerType);
			this.panel1.Controls.Add(this.ckDoubleBuffer);
			this.panel1.Controls.Add(this.panelCh1);
			this.panel1.Controls.Add(this.btnStop);
			this.panel1.Controls.Add(this.btnStart);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.btnDecreaseSampling);
			this.panel1.Controls.Add(this.btnIncreaseSampling);
			this.panel1.Controls.Add(this.trackBar1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(12, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(377, 374);
			this.panel1.TabIndex = 1;
			// 
			// ckMergeChannel
			// 
			this.ckMergeChannel.AutoSize = true;
			this.ckMergeChannel.ForeColor = System.Drawing.Color.White;
			this.ckMergeChannel.Location = new System.Drawing.Point(15, 110);
			this.ckMergeChannel.Name = "ckMergeChannel";
			this.ckMergeChannel.Size = new System.Drawing.Size(72, 16);
			this.ckMergeChannel.TabIndex = 13;
			this.ckMergeChannel.Tag = "MergeChannel";
			this.ckMergeChannel.Text = "合併通道";
			this.ckMergeChannel.UseVisualStyleBackColor = true;
			// 
			// panelCh2
			// 
			this.panelCh2.BackColor = System.Drawing.Color.Gray;
			this.panelCh2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelCh2.Controls.Add(this.label2);
			this.panelCh2.Controls.Add(this.label8);
			this.panelCh2.Controls.Add(this.ccbLineColor2);
			this.panelCh2.Controls.Add(this.cbRetrieveItem2);
			this.panelCh2.Location = new System.Drawing.Point(15, 198);
			this.panelCh2.Name = "panelCh2";
			this.panelCh2.Size = new System.Drawing.Size(342, 67);
			this.panelCh2.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 11);
			this.label2.TabIndex = 2;
			this.label2.Tag = "SeriesColor";
			this.label2.Text = "線條顏色:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(3, 11);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(77, 17);
			this.label8.TabIndex = 0;
			this.label8.Tag = "RetrieveItem";
			this.label8.Text = "擷取項目:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ccbLineColor2
			// 
			this.ccbLineColor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(80)))));
			this.ccbLineColor2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ccbLineColor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccbLineColor2.FormattingEnabled = true;
			this.ccbLineColor2.Location = new System.Drawing.Point(86, 34);
			this.ccbLineColor2.Name = "ccbLineColor2";
			this.ccbLineColor2.Size = new System.Drawing.Size(119, 23);
			this.ccbLineColor2.TabIndex = 3;
			// 
			// cbRetrieveItem2
			// 
			this.cbRetrieveItem2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRetrieveItem2.FormattingEnabled = true;
			this.cbRetrieveItem2.Location = new System.Drawing.Point(86, 8);
			this.cbRetrieveItem2.Name = "cbRetrieveItem2";
			this.cbRetrieveItem2.Size = new System.Drawing.Size(235, 20);
			this.cbRetrieveItem2.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(224, 320);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 12);
			this.label7.TabIndex = 12;
			this.label7.Text = "rpm";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(31, 320);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 12);
			this.label5.TabIndex = 10;
			this.label5.Tag = "TriggerValue";
			this.label5.Text = "觸發數值:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(31, 294);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 12);
			this.label4.TabIndex = 8;
			this.label4.Tag = "TriggerMethod";
			this.label4.Text = "觸發條件:";
			// 
			// nudTriggerValue
			// 
			this.nudTriggerValue.BackColor = System.Drawing.Color.LightGray;
			this.nudTriggerValue.Enabled = false;
			this.nudTriggerValue.Location = new System.Drawing.Point(129, 318);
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
			this.nudTriggerValue.Size = new System.Drawing.Size(89, 22);
			this.nudTriggerValue.TabIndex = 11;
			this.nudTriggerValue.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// cbTriggerType
			// 
			this.cbTriggerType.BackColor = System.Drawing.Color.LightGray;
			this.cbTriggerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTriggerType.FormattingEnabled = true;
			this.cbTriggerType.Items.AddRange(new object[] {
            "立即觸發",
            "上緣觸發",
            "下緣觸發"});
			this.cbTriggerType.Location = new System.Drawing.Point(129, 291);
			this.cbTriggerType.Name = "cbTriggerType";
			this.cbTriggerType.Size = new System.Drawing.Size(119, 20);
			this.cbTriggerType.TabIndex = 9;
			this.cbTriggerType.SelectedIndexChanged += new System.EventHandler(this.cbTriggerType_SelectedIndexChanged);
			// 
			// ckDoubleBuffer
			// 
			this.ckDoubleBuffer.AutoSize = true;
			this.ckDoubleBuffer.ForeColor = System.Drawing.Color.White;
			this.ckDoubleBuffer.Location = new System.Drawing.Point(15, 271);
			this.ckDoubleBuffer.Name = "ckDoubleBuffer";
			this.ckDoubleBuffer.Size = new System.Drawing.Size(108, 16);
			this.ckDoubleBuffer.TabIndex = 7;
			this.ckDoubleBuffer.Tag = "DoubleBuffer";
			this.ckDoubleBuffer.Text = "擷取雙倍資料量";
			this.toolTip1.SetToolTip(this.ckDoubleBuffer, "是否要將擷取的資料量變為雙倍。");
			this.ckDoubleBuffer.UseVisualStyleBackColor = true;
			this.ckDoubleBuffer.Visible = false;
			// 
			// panelCh1
			// 
			this.panelCh1.BackColor = System.Drawing.Color.LightGray;
			this.panelCh1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelCh1.Controls.Add(this.label6);
			this.panelCh1.Controls.Add(this.label3);
			this.panelCh1.Controls.Add(this.ccbLineColor1);
			this.panelCh1.Controls.Add(this.cbRetrieveItem1);
			this.panelCh1.Location = new System.Drawing.Point(15, 132);
			this.panelCh1.Name = "panelCh1";
			this.panelCh1.Size = new System.Drawing.Size(342, 70);
			this.panelCh1.TabIndex = 5;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(3, 38);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 20);
			this.label6.TabIndex = 2;
			this.label6.Tag = "SeriesColor";
			this.label6.Text = "線條顏色:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 17);
			this.label3.TabIndex = 0;
			this.label3.Tag = "RetrieveItem";
			this.label3.Text = "擷取項目:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ccbLineColor1
			// 
			this.ccbLineColor1.BackColor = System.Drawing.Color.Red;
			this.ccbLineColor1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ccbLineColor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ccbLineColor1.FormattingEnabled = true;
			this.ccbLineColor1.Location = new System.Drawing.Point(86, 35);
			this.ccbLineColor1.Name = "ccbLineColor1";
			this.ccbLineColor1.Size = new System.Drawing.Size(119, 23);
			this.ccbLineColor1.TabIndex = 3;
			// 
			// cbRetrieveItem1
			// 
			this.cbRetrieveItem1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRetrieveItem1.FormattingEnabled = true;
			this.cbRetrieveItem1.Location = new System.Drawing.Point(86, 9);
			this.cbRetrieveItem1.Name = "cbRetrieveItem1";
			this.cbRetrieveItem1.Size = new System.Drawing.Size(235, 20);
			this.cbRetrieveItem1.TabIndex = 1;
			// 
			// btnStop
			// 
			this.btnStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(60)))), ((int)(((byte)(100)))));
			this.btnStop.Location = new System.Drawing.Point(186, 94);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(32, 32);
			this.btnStop.TabIndex = 4;
			this.toolTip1.SetToolTip(this.btnStop, "停止擷取。");
			this.btnStop.UseVisualStyleBackColor = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnStart
			// 
			this.btnStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(60)))), ((int)(((byte)(100)))));
			this.btnStart.Location = new System.Drawing.Point(155, 94);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(32, 32);
			this.btnStart.TabIndex = 3;
			this.toolTip1.SetToolTip(this.btnStart, "開始擷取。");
			this.btnStart.UseVisualStyleBackColor = false;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.labSampling);
			this.panel3.Location = new System.Drawing.Point(99, 68);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(176, 23);
			this.panel3.TabIndex = 4;
			// 
			// labSampling
			// 
			this.labSampling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labSampling.ForeColor = System.Drawing.Color.White;
			this.labSampling.Location = new System.Drawing.Point(0, 0);
			this.labSampling.Name = "labSampling";
			this.labSampling.Size = new System.Drawing.Size(176, 23);
			this.labSampling.TabIndex = 0;
			this.labSampling.Text = "取樣時間 = 0.1 ms";
			this.labSampling.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnDecreaseSampling
			// 
			this.btnDecreaseSampling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(60)))), ((int)(((byte)(100)))));
			this.btnDecreaseSampling.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDecreaseSampling.BackgroundImage")));
			this.btnDecreaseSampling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnDecreaseSampling.Location = new System.Drawing.Point(73, 39);
			this.btnDecreaseSampling.Name = "btnDecreaseSampling";
			this.btnDecreaseSampling.Size = new System.Drawing.Size(24, 23);
			this.btnDecreaseSampling.TabIndex = 0;
			this.toolTip1.SetToolTip(this.btnDecreaseSampling, "減少取樣時間。");
			this.btnDecreaseSampling.UseVisualStyleBackColor = false;
			this.btnDecreaseSampling.Click += new System.EventHandler(this.btnDecreaseSampling_Click);
			// 
			// btnIncreaseSampling
			// 
			this.btnIncreaseSampling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(60)))), ((int)(((byte)(100)))));
			this.btnIncreaseSampling.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnIncreaseSampling.BackgroundImage")));
			this.btnIncreaseSampling.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnIncreaseSampling.Location = new System.Drawing.Point(275, 39);
			this.btnIncreaseSampling.Name = "btnIncreaseSampling";
			this.btnIncreaseSampling.Size = new System.Drawing.Size(24, 23);
			this.btnIncreaseSampling.TabIndex = 2;
			this.toolTip1.SetToolTip(this.btnIncreaseSampling, "增加取樣時間。");
			this.btnIncreaseSampling.UseVisualStyleBackColor = false;
			this.btnIncreaseSampling.Click += new System.EventHandler(this.btnIncreaseSampling_Click);
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(99, 37);
			this.trackBar1.Maximum = 1000;
			this.trackBar1.Minimum = 1;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(176, 45);
			this.trackBar1.TabIndex = 1;
			this.trackBar1.TickFrequency = 50;
			this.trackBar1.Value = 1;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(99, 4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(176, 32);
			this.panel2.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(40)))), ((int)(((byte)(64)))));
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(176, 32);
			this.label1.TabIndex = 0;
			this.label1.Tag = "ControlPanel";
			this.label1.Text = "控制面板";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// toolTip1
			// 
			this.toolTip1.IsBalloon = true;
			this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip1.ToolTipTitle = "提示文字";
			// 
			// timer1
			// 
			this.timer1.Interval = 1;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MotorResponseSingleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(492, 566);
			this.Name = "MotorResponseSingleForm";
			this.ShowIcon = false;
			this.Text = "馬達響應圖(單一擷取)";
			this.windowLatticeContainer.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelCh2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudTriggerValue)).EndInit();
			this.panelCh1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnIncreaseSampling;
		/// <summary>
		/// Range 1 to 1000 in 0.1 ms units, so sampling runs from 0.1 to 100.0 ms.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Button btnDecreaseSampling;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label labSampling;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Panel panelCh1;
		private System.Windows.Forms.ComboBox cbRetrieveItem1;
		private EUControl.ColorComboBox ccbLineColor1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Its 1 ms interval drives the polling loop in timer1_Tick; Start starts it and Initial
		/// stops it.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.CheckBox ckDoubleBuffer;
		private System.Windows.Forms.Panel panelCh2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private EUControl.ColorComboBox ccbLineColor2;
		private System.Windows.Forms.ComboBox cbRetrieveItem2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Limited to -5000 through 5000, so step 4's four-hex-digit payload always holds the
		/// value.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nudTriggerValue;
		private System.Windows.Forms.ComboBox cbTriggerType;
		private System.Windows.Forms.CheckBox ckMergeChannel;
	}
}
