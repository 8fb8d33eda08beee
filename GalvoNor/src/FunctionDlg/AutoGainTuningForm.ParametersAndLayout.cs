/*
 * Part of the auto gain tuning screen: it builds the layout and handles drive traffic for
 * two-point positioning, uploading and writing gains and filters, and the tuning-mode work area.
 * While the timer runs, timer1 fires every 200 ms, and once the previous call has finished it
 * starts ReadDSPState on a worker thread. That worker sends the next positioning command, reads
 * servo status, position and the estimated inertia ratio, then queues the display update onto the
 * UI thread. The flags bStartup, bPositioning, bPositionFinished and bPosiiton1 are shared by the
 * tick handler and the worker, and together they form a cycle: command sent, target reached,
 * pause, switch point. Handlers that talk to the drive first wait for any in-flight read, so their
 * requests do not interleave with it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 自動增益調整操作畫面: 元件配置、常數與其餘的事件處理函式。
    /// </summary>
    internal partial class AutoGainTuningForm : FunctionForm
    {
        #region 列舉與常數
        /// <summary>
        /// 試運轉方式(PA02)。
        /// </summary>
        private enum TunningModes { Manual, Auto, SemiAuto }
        /// <summary>
        /// 伺服狀態。
        /// </summary>
        private enum ServoStatus { Off, On }

        /// <summary>
        /// 調整模式標籤的底色。
        /// </summary>
        private static readonly Color COLOR_TUNNING_MODE = Color.LightSkyBlue;
        /// <summary>
        /// 伺服狀態標籤的底色。
        /// </summary>
        private static readonly Color COLOR_SERVO_STATUS = Color.LightGreen;
        /// <summary>
        /// 自動/手動切換按鈕的底色。
        /// </summary>
        private static readonly Color COLOR_AUTO_MANUAL_SWITCH = Color.Khaki;
        /// <summary>
        /// 可寫入時寫入按鈕的底色。
        /// </summary>
        private static readonly Color COLOR_WRITE_BUTTON = Color.Orange;
        /// <summary>
        /// 不可操作時的底色。
        /// </summary>
        private static readonly Color COLOR_DISABLE = Color.LightGray;

        /// <summary>
        /// PA02(自動調階模式)的位址，高位元組為群組，低位元組為編號。
        /// </summary>
        private const short ADDRESS_PA02 = 0x0301;
        /// <summary>
        /// PA03(自動調階應答性)的位址。
        /// </summary>
        private const short ADDRESS_PA03 = 0x0302;
        /// <summary>
        /// PB06(負載慣量比)的位址，PB07~PB09接續其後。
        /// </summary>
        private const short ADDRESS_PB06 = 0x0332;
        /// <summary>
        /// 伺服狀態的位址。
        /// </summary>
        private const short ADDRESS_SERVO_STATUS = 0x0200;

        /// <summary>
        /// 手動模式的文字。
        /// </summary>
        private string TUNNING_MODE_MANUAL = "手動模式";
        /// <summary>
        /// 自動模式的文字。
        /// </summary>
        private string TUNNING_MODE_AUTO = "自動模式";
        /// <summary>
        /// 半自動模式的文字。
        /// </summary>
        private string TUNNING_MODE_SEMI_AUTO = "半自動模式";
        /// <summary>
        /// 伺服啟動的文字。
        /// </summary>
        private string SERVO_STATUS_ON = "伺服啟動";
        /// <summary>
        /// 伺服關閉的文字。
        /// </summary>
        private string SERVO_STATUS_OFF = "伺服關閉";
        #endregion

        /// <summary>
        /// 讀取驅動器的狀態(伺服狀態、目前位置、估測的慣量比)並顯示；二點定位中，送出下一個定位點的定位命令。
        /// 由timer1以非同步方式(startCommunicationDelegate)執行。
        /// </summary>
        private void ReadDSPState()
        {
            string strErrMsg = string.Empty;
            // One 4-byte buffer is reused for both position reads; each value comes back as four
            // ASCII hex characters.
            byte[] buffer = new byte[4];
            // A command is sent only while positioning is running and no move is pending;
            // bPositioning stays set until timer1_Tick sees the target reached.
            if (this.bStartup && !this.bPositioning)
            {
                #region 送出定位命令(PB31=07H:定位點1，09H:定位點2)
                // After arriving at a point, the worker sleeps here for the dwell time, off the UI
                // thread, before commanding the other point. The flag is cleared so the pause
                // happens once per arrival.
                if (this.bPositionFinished)
                {
                    Thread.Sleep(this.sleepTime);
                    this.bPositionFinished = false;
                } // end of if
                byte[] servoBuf = Encoding.ASCII.GetBytes(this.bPosiiton1 ? "0007" : "0009");
                // bPositioning is set only when the send succeeds, so a failed send is tried again
                // on the next tick.
                if (Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out strErrMsg))
                {
                    this.bPositioning = true;
                } // end of if
                #endregion
            } // end of if
            // These reads run on every tick, whether or not positioning is running.
            short status = this.getServoParameter(AutoGainTuningForm.ADDRESS_SERVO_STATUS);
            short inertiaRatio = this.getServoParameter(AutoGainTuningForm.ADDRESS_PB06);
            short pulse = 0;
            short rotation = 0;
            // Rotation is read only when the pulse read succeeded; otherwise both stay 0.
            if (Communication.DSPtoPC(0x07, 0x48, buffer, 0, 4, out strErrMsg))
            {
                // The value is parsed as a 16-bit hex number, so "00FF" gives 255 and "FFFF" gives
                // -1.
                pulse = short.Parse(Encoding.ASCII.GetString(buffer), NumberStyles.HexNumber);
                if (Communication.DSPtoPC(0x07, 0x49, buffer, 0, 4, out strErrMsg))
                {
                    rotation = short.Parse(Encoding.ASCII.GetString(buffer), NumberStyles.HexNumber);
                } // end of if
            } // end of if
            // The form may already be closing while this worker runs; with no handle, BeginInvoke
            // cannot be used, so the update is dropped.
            if (!this.IsHandleCreated)
            {
                return;
            } // end of if
            // Controls are touched only on the UI thread, and BeginInvoke queues the update
            // without blocking the worker.
            this.BeginInvoke((MethodInvoker)delegate
            {
                this.labAlarm.Text = strErrMsg;
                this.setServoStatusDisplay(status);
                // Positions are shown only when no error text is left, so after a failed read the
                // last shown values stay.
                if (strErrMsg == string.Empty)
                {
                    this.labCurrentPositionPulse.Text = pulse.ToString();
                    this.labCurrentPositionRotation.Text = rotation.ToString();
                } // end of if
                // A negative value marks a failed read and leaves the box unchanged; otherwise the
                // value is divided by 10, so 45 shows as 4.5.
                if (inertiaRatio >= 0)
                {
                    this.tbEstInertiaRatio.Text = (inertiaRatio / 10.0).ToString("0.0");
                } // end of if
            });
        }

        /// <summary>
        /// timer1的事件處理函式。前一次的讀取完成後，檢查二點定位是否已到達定位點，再啟動下一次的讀取。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The tick is skipped when ticks are stopped globally or the last read is still
            // running, so at most one ReadDSPState is in flight.
            if (GlobalVariable.IsStopTickEvent || (this.asyncResult != null && !this.asyncResult.IsCompleted))
            {
                return;
            } // end of if
            if (this.asyncResult != null)
            {
                // EndInvoke finishes the completed call and rethrows any exception it raised.
                this.startCommunicationDelegate.EndInvoke(this.asyncResult);
            } // end of if
            if (this.bStartup && this.bPositioning)
            {
                // The target is whichever point is being approached. Arrival is detected by an
                // exact text match with the current-position labels that ReadDSPState updates.
                Label rotation = this.bPosiiton1 ? this.labPositionRotation1 : this.labPositionRotation2;
                Label pulse = this.bPosiiton1 ? this.labPositionPulse1 : this.labPositionPulse2;
                if (this.labCurrentPositionRotation.Text == rotation.Text && this.labCurrentPositionPulse.Text == pulse.Text)
                { // 到達定位點，停頓後換另一個定位點
                    // Switching the point and setting bPositionFinished makes the next read pause
                    // for the dwell time, then send the other point's command.
                    this.bPosiiton1 = !this.bPosiiton1;
                    this.bPositionFinished = true;
                    this.bPositioning = false;
                } // end of if
            } // end of if
            // Starts the next read on a thread-pool thread; the result is kept so the other
            // handlers can wait for it.
            this.asyncResult = this.startCommunicationDelegate.BeginInvoke(null, null);
        }

        /// <summary>
        /// 自動/手動切換下拉選單的選擇改變事件處理函式。將選擇的模式寫入PA02，再由驅動器讀回並更新工作區域。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void comboAutoManualSwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.comboAutoManualSwitch.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen, and then nothing is written.
            if (selectedIndex < 0)
            {
                return;
            } // end of if
            // 0:手動(PA02=0)，1:自動(PA02=2)，2:半自動(PA02=3)
            this.setServoParameter(AutoGainTuningForm.ADDRESS_PA02, (short)(selectedIndex == 0 ? 0 : selectedIndex + 1));
            // PA02 is read back and used to rebuild the list and the work area, so the screen
            // shows what the drive holds rather than what was selected.
            short pa02 = this.getServoParameter(AutoGainTuningForm.ADDRESS_PA02);
            this.initializeComboAutoManaulSwitch(pa02);
            this.updateWorkArea(pa02);
        }

        /// <summary>
        /// 關閉自動偵測功能後的處理: 停止讀取驅動器狀態，關閉伺服，回復操作區的狀態。
        /// </summary>
        private void CloseAutoDectect()
        {
            // The timer is stopped first so no new read starts. The in-flight read is then
            // awaited, so the servo-off command cannot overlap it.
            this.timer1.Stop();
            if (this.asyncResult != null && !this.asyncResult.IsCompleted)
            {
                this.asyncResult.AsyncWaitHandle.WaitOne();
            } // end of if
            string strErrMsg;
            // Here the button caption is the only record of whether the servo is on; it reads
            // strServoOff while the servo is running.
            if (this.btnServoOn.Text == this.strServoOff)
            { // 伺服啟動中時，關閉伺服(PB31=00H)
                byte[] servoBuf = Encoding.ASCII.GetBytes("0000");
                // A failed servo-off is reported, but the rest of the reset still runs.
                if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out strErrMsg))
                {
                    this.ConnectingFailed(strErrMsg);
                } // end of if
            } // end of if
            this.bAutoDectect = false;
            this.bJogging = false;
            this.InitialPositionParameter();
            this.btnServoOn.Text = this.strServoOn;
            this.btnServoOn.Image = this.bmpStart;
            this.btnStartPosition.Text = this.strStartup;
            this.btnStartPosition.Image = this.bmpStart;
            // Servo, jog and start stay disabled until auto detect is enabled again, while the
            // setup inputs become editable.
            this.btnServoOn.Enabled = this.btnForwardJog.Enabled = this.btnReverseJog.Enabled = this.btnStartPosition.Enabled = false;
            this.btnPosition1.Enabled = this.btnPosition2.Enabled = this.ntbTimeCycle.Enabled = true;
            this.btnDownload.Enabled = true;
            this.ntbAccTime.Enabled = this.ntbDecTime.Enabled = this.ntbSCurveTime.Enabled = this.ntbJogSpeed.Enabled = true;
            this.panelAutoDetect.Enabled = false;
            this.labPromptMsg.Text = string.Empty;
            GlobalVariable.MainForm.ContinuingCommunicationFlag = false;
        }

        /// <summary>
        /// 上傳按鈕的事件處理函式。由驅動器讀取增益與濾波器參數，顯示為驅動器的值與調整值。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Waits for any in-flight timer read so these parameter reads do not interleave with
            // it.
            if (this.asyncResult != null && !this.asyncResult.IsCompleted)
            {
                this.asyncResult.AsyncWaitHandle.WaitOne();
            } // end of if
            for (int index = 0; index < this.gainParametercommand.Length; index++)
            {
                // Each address is 0x0300 plus the entry in gainParametercommand, and a negative
                // result is treated as a failed read.
                short value = this.getServoParameter((short)(0x0300 + this.gainParametercommand[index]));
                if (value < 0)
                {
                    // Stops at the first failure; the entries already read stay updated.
                    this.ConnectingFailed(this.errMsg);
                    return;
                } // end of if
                this.showParameter[index] = value.ToString();
                // The value read is copied into both the driver column and the adjustment box.
                this.labDriverValues[index].Text = this.ntbComputeResults[index].Text = this.showParameter[index];
            } // end of for
        }

        /// <summary>
        /// 增益的寫入驅動器按鈕的事件處理函式。將有輸入的增益調整值(PB06、PB07、PB05、PB08、PB09、PB03)寫入驅動器後再上傳。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void btnWriteToDriver_Gain_Click(object sender, EventArgs e)
        {
            this.writeComputeResults(0, 6);
        }

        /// <summary>
        /// 濾波器的寫入驅動器按鈕的事件處理函式。將有輸入的濾波器調整值(PB01、PB02、PB21、PB22)寫入驅動器後再上傳。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void btnWriteToDriver_Notch_Click(object sender, EventArgs e)
        {
            this.writeComputeResults(6, this.ntbComputeResults.Length);
        }

        /// <summary>
        /// 將調整值 ntbComputeResults[first] ~ ntbComputeResults[end - 1] 中有輸入者寫入驅動器後再上傳。
        /// </summary>
        /// <param name="first">第一個調整值的索引。</param>
        /// <param name="end">最後一個調整值的下一個索引。</param>
        private void writeComputeResults(int first, int end)
        {
            if (this.asyncResult != null && !this.asyncResult.IsCompleted)
            {
                this.asyncResult.AsyncWaitHandle.WaitOne();
            } // end of if
            // first is inclusive and end is exclusive. The gain button passes 0 and 6 (indexes 0
            // to 5), and the filter button passes 6 and the length of ntbComputeResults.
            for (int index = first; index < end; index++)
            {
                long value;
                // Blank or non-numeric boxes are skipped, so only entered values are written.
                if (long.TryParse(this.ntbComputeResults[index].Text, out value))
                {
                    this.setServoParameter((short)(0x0300 + this.gainParametercommand[index]), (short)value);
                    // The first write that leaves errMsg set ends the method, skipping the
                    // remaining writes and the upload.
                    if (!string.IsNullOrEmpty(this.errMsg))
                    {
                        return;
                    } // end of if
                } // end of if
            } // end of for
            // Uploading afterwards refills both columns with the values the drive now holds.
            this.btnUpload_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// 初始化二點定位的狀態。
        /// </summary>
        private void InitialPositionParameter()
        {
            // With bPosiiton1 true, the first command after a start goes to point 1.
            this.bStartup = false;
            this.bPositioning = false;
            this.bPositionFinished = false;
            this.bPosiiton1 = true;
        }

        /// <summary>
        /// 啟動或停止二點定位。啟動時依停頓時間在定位點1與定位點2之間來回定位，停止時輸出停止的訊號(PB31=01H)。
        /// </summary>
        private void btnStartPositionDoClick()
        {
            // Waits for the in-flight read so the state changes below do not race with the worker.
            if (this.asyncResult != null && !this.asyncResult.IsCompleted)
            {
                this.asyncResult.AsyncWaitHandle.WaitOne();
            } // end of if
            if (!this.bStartup)
            {
                // The dwell time is taken once at start, and ntbTimeCycle is disabled below so it
                // cannot change while running.
                this.sleepTime = int.Parse(this.ntbTimeCycle.Text);
                this.InitialPositionParameter();
                this.bStartup = true;
                this.btnStartPosition.Text = this.strStop;
                this.btnStartPosition.Image = this.bmpStop;
                this.btnPosition1.Enabled = this.btnPosition2.Enabled = this.ntbTimeCycle.Enabled = false;
                this.btnForwardJog.Enabled = this.btnReverseJog.Enabled = this.btnServoOn.Enabled = false;
                // The first positioning command is sent by the read that the next tick starts.
                this.timer1.Start();
            }
            else
            {
                string strErrMsg;
                byte[] servoBuf = Encoding.ASCII.GetBytes("0001");
                // If the stop command fails, the method returns with positioning still marked as
                // running. timer1 is not stopped in this branch, so status reads continue after
                // positioning stops.
                if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out strErrMsg))
                {
                    this.ConnectingFailed(strErrMsg);
                    return;
                } // end of if
                this.InitialPositionParameter();
                this.btnStartPosition.Text = this.strStartup;
                this.btnStartPosition.Image = this.bmpStart;
                this.btnPosition1.Enabled = this.btnPosition2.Enabled = this.ntbTimeCycle.Enabled = true;
                this.btnForwardJog.Enabled = this.btnReverseJog.Enabled = this.btnServoOn.Enabled = true;
            } // end of if
        }

        /// <summary>
        /// PA03寫入按鈕的事件處理函式。將選擇的PA03寫入驅動器，再讀回並更新工作區域。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void comPa03_Click(object sender, EventArgs e)
        {
            // Nothing is written when no item is chosen.
            if (this.comboPa03.SelectedItem == null)
            {
                return;
            } // end of if
            // The list items are hex strings, so "000A" writes 10 and "0018" writes 24.
            this.setServoParameter(AutoGainTuningForm.ADDRESS_PA03, short.Parse((string)this.comboPa03.SelectedItem, NumberStyles.HexNumber));
            this.updateWorkArea(this.getServoParameter(AutoGainTuningForm.ADDRESS_PA02));
        }

        /// <summary>
        /// PB06寫入按鈕的事件處理函式。將輸入的PB06寫入驅動器，再讀回並更新工作區域。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void comPb06_Click(object sender, EventArgs e)
        {
            short pb06;
            // Invalid input shows a warning and nothing is written.
            if (!this.readInput(this.texPb06Input, out pb06))
            {
                return;
            } // end of if
            this.setServoParameter(AutoGainTuningForm.ADDRESS_PB06, pb06);
            this.updateWorkArea(this.getServoParameter(AutoGainTuningForm.ADDRESS_PA02));
        }

        /// <summary>
        /// PB07~PB09寫入按鈕的事件處理函式。將輸入的PB07~PB09寫入驅動器，再讀回並更新工作區域。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void comPbs_Click(object sender, EventArgs e)
        {
            TextBox[] inputs = new TextBox[] { this.texPb07Input, this.texPb08Input, this.texPb09Input };
            short[] values = new short[inputs.Length];
            // All three boxes are checked before any write, so one bad box stops a partial write.
            for (int index = 0; index < inputs.Length; index++)
            {
                if (!this.readInput(inputs[index], out values[index]))
                {
                    return;
                } // end of if
            } // end of for
            this.writePb07ToPb09(values);
        }

        /// <summary>
        /// 讀取輸入盒的數值。尚未輸入或不是數字時提示使用者，並移到該輸入盒。
        /// </summary>
        /// <param name="input">輸入盒。</param>
        /// <param name="value">輸入的數值。</param>
        /// <returns>是否為數字。</returns>
        private bool readInput(TextBox input, out short value)
        {
            // TryParse fails for empty text, non-numbers, and values outside -32768..32767. value
            // is then 0, and the user is warned and taken to that box.
            if (short.TryParse(input.Text, out value))
            {
                return true;
            } // end of if
            MessageBox.Show(this, GlobalVariable.MessageString[51], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            input.Focus();
            return false;
        }

        /// <summary>
        /// 預設值按鈕的事件處理函式。將PB07~PB09的出廠預設值寫入驅動器，再讀回並更新工作區域。
        /// </summary>
        /// <param name="sender">觸發此事件的物件。</param>
        /// <param name="e">傳遞e參數的相關資訊。</param>
        private void comDefault_Click(object sender, EventArgs e)
        {
            // The three defaults are in PB07, PB08, PB09 order; one set is used for SDA and the
            // other for every other ServoType.
            this.writePb07ToPb09((GlobalVariable.ServoType == ServoTypes.SDA) ? new short[] { 23, 136, 46 } : new short[] { 35, 817, 48 });
        }

        /// <summary>
        /// 將PB07~PB09的值寫入驅動器，再讀回並更新工作區域。
        /// </summary>
        /// <param name="values">PB07、PB08、PB09的值。</param>
        private void writePb07ToPb09(short[] values)
        {
            for (int index = 0; index < values.Length; index++)
            {
                // The addresses follow PB06: index 0 goes to 0x0333 (PB07), 1 to 0x0334, and 2 to
                // 0x0335 (PB09).
                this.setServoParameter((short)(AutoGainTuningForm.ADDRESS_PB06 + 1 + index), values[index]);
                // Stops at the first failed write, and the work area is then not refreshed.
                if (!string.IsNullOrEmpty(this.errMsg))
                {
                    return;
                } // end of if
            } // end of for
            this.updateWorkArea(this.getServoParameter(AutoGainTuningForm.ADDRESS_PA02));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// 建立並配置畫面上的元件。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelBase = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckAutoDetect = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRigidHolding = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ntbBandwidth = new EUControl.NumericalTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ftbInertiaRatio = new EUControl.FloatNumericalTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCompute = new System.Windows.Forms.Button();
            this.panelAutoDetect = new System.Windows.Forms.Panel();
            this.gbControlParameter = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel37 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.ntbAccTime = new EUControl.NumericalTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel36 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.ntbDecTime = new EUControl.NumericalTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panel35 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.ntbSCurveTime = new EUControl.NumericalTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panel34 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.ntbJogSpeed = new EUControl.NumericalTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.cbRespond = new System.Windows.Forms.ComboBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnServoOn = new System.Windows.Forms.Button();
            this.labAlarm = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnForwardJog = new System.Windows.Forms.Button();
            this.btnReverseJog = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnPosition1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labPositionRotation1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labPositionPulse1 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnPosition2 = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labPositionRotation2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labPositionPulse2 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.labCurrentPositionRotation = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.labCurrentPositionPulse = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.ntbTimeCycle = new EUControl.NumericalTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.btnStartPosition = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.tbEstInertiaRatio = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel18 = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.panel20 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.panel22 = new System.Windows.Forms.Panel();
            this.labPB06 = new System.Windows.Forms.Label();
            this.ntbPB06 = new EUControl.NumericalTextBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.panel23 = new System.Windows.Forms.Panel();
            this.labPB07 = new System.Windows.Forms.Label();
            this.ntbPB07 = new EUControl.NumericalTextBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.panel24 = new System.Windows.Forms.Panel();
            this.labPB05 = new System.Windows.Forms.Label();
            this.ntbPB05 = new EUControl.NumericalTextBox();
            this.panel15 = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.panel25 = new System.Windows.Forms.Panel();
            this.labPB08 = new System.Windows.Forms.Label();
            this.ntbPB08 = new EUControl.NumericalTextBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.panel26 = new System.Windows.Forms.Panel();
            this.labPB09 = new System.Windows.Forms.Label();
            this.ntbPB09 = new EUControl.NumericalTextBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.panel27 = new System.Windows.Forms.Panel();
            this.labPB03 = new System.Windows.Forms.Label();
            this.ntbPB03 = new EUControl.NumericalTextBox();
            this.panel21 = new System.Windows.Forms.Panel();
            this.panel19 = new System.Windows.Forms.Panel();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnWriteToDriver_Gain = new System.Windows.Forms.Button();
            this.panel28 = new System.Windows.Forms.Panel();
            this.labPromptMsg = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.panel29 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.tbEstBandwidth = new System.Windows.Forms.TextBox();
            this.panel39 = new System.Windows.Forms.Panel();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.panel30 = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.panel40 = new System.Windows.Forms.Panel();
            this.labPB01 = new System.Windows.Forms.Label();
            this.ntbPB01 = new EUControl.NumericalTextBox();
            this.panel31 = new System.Windows.Forms.Panel();
            this.label31 = new System.Windows.Forms.Label();
            this.panel41 = new System.Windows.Forms.Panel();
            this.labPB02 = new System.Windows.Forms.Label();
            this.ntbPB02 = new EUControl.NumericalTextBox();
            this.panel32 = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.panel42 = new System.Windows.Forms.Panel();
            this.labPB21 = new System.Windows.Forms.Label();
            this.ntbPB21 = new EUControl.NumericalTextBox();
            this.panel33 = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.panel43 = new System.Windows.Forms.Panel();
            this.labPB22 = new System.Windows.Forms.Label();
            this.ntbPB22 = new EUControl.NumericalTextBox();
            this.panel49 = new System.Windows.Forms.Panel();
            this.btnWriteToDriver_Notch = new System.Windows.Forms.Button();
            this.panelActivate = new System.Windows.Forms.Panel();
            this.panel44 = new System.Windows.Forms.Panel();
            this.chkActivate = new System.Windows.Forms.CheckBox();
            this.panelWorkArea = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labTunningMode = new System.Windows.Forms.Label();
            this.comAutoManualSwitch = new System.Windows.Forms.Button();
            this.comboAutoManualSwitch = new System.Windows.Forms.ComboBox();
            this.labServoStatus = new System.Windows.Forms.Label();
            this.panelPa03 = new System.Windows.Forms.Panel();
            this.panel46 = new System.Windows.Forms.Panel();
            this.captionPa03 = new System.Windows.Forms.Label();
            this.panel38 = new System.Windows.Forms.Panel();
            this.texPa03Input = new System.Windows.Forms.Label();
            this.comboPa03 = new System.Windows.Forms.ComboBox();
            this.panel48 = new System.Windows.Forms.Panel();
            this.comPa03 = new System.Windows.Forms.Button();
            this.panelPb06 = new System.Windows.Forms.Panel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.panel53 = new System.Windows.Forms.Panel();
            this.captionPb06 = new System.Windows.Forms.Label();
            this.panel52 = new System.Windows.Forms.Panel();
            this.dspPb06 = new System.Windows.Forms.Label();
            this.texPb06Input = new EUControl.NumericalTextBox();
            this.panel51 = new System.Windows.Forms.Panel();
            this.comPb06 = new System.Windows.Forms.Button();
            this.panelPbs = new System.Windows.Forms.Panel();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.panel55 = new System.Windows.Forms.Panel();
            this.panel56 = new System.Windows.Forms.Panel();
            this.captionPb07 = new System.Windows.Forms.Label();
            this.panel57 = new System.Windows.Forms.Panel();
            this.dspPb07 = new System.Windows.Forms.Label();
            this.texPb07Input = new EUControl.NumericalTextBox();
            this.panel58 = new System.Windows.Forms.Panel();
            this.panel60 = new System.Windows.Forms.Panel();
            this.captionPb08 = new System.Windows.Forms.Label();
            this.panel59 = new System.Windows.Forms.Panel();
            this.dspPb08 = new System.Windows.Forms.Label();
            this.texPb08Input = new EUControl.NumericalTextBox();
            this.panel61 = new System.Windows.Forms.Panel();
            this.panel63 = new System.Windows.Forms.Panel();
            this.captionPb09 = new System.Windows.Forms.Label();
            this.panel62 = new System.Windows.Forms.Panel();
            this.dspPb09 = new System.Windows.Forms.Label();
            this.texPb09Input = new EUControl.NumericalTextBox();
            this.panel64 = new System.Windows.Forms.Panel();
            this.panel65 = new System.Windows.Forms.Panel();
            this.comPbs = new System.Windows.Forms.Button();
            this.panel66 = new System.Windows.Forms.Panel();
            this.label47 = new System.Windows.Forms.Label();
            this.panel67 = new System.Windows.Forms.Panel();
            this.panel68 = new System.Windows.Forms.Panel();
            this.comDefault = new System.Windows.Forms.Button();
            this.panel69 = new System.Windows.Forms.Panel();
            this.label49 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerServoStatus = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // panelBase: 上(自動偵測)、中(增益與濾波器)、下(調整模式)三個區域
            // 
            this.panelBase.AutoScroll = true;
            this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBase.Controls.AddRange(new System.Windows.Forms.Control[] { this.panelTop, this.panelCenter, this.panelBottom });
            this.panelTop.SetBounds(0, 0, 990, 330);
            this.panelTop.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.panelAutoDetect });
            this.panelCenter.SetBounds(0, 330, 990, 276);
            this.panelCenter.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox6, this.groupBox3, this.groupBox7 });
            this.panelBottom.SetBounds(0, 606, 990, 180);
            this.panelBottom.Controls.AddRange(new System.Windows.Forms.Control[] { this.panelActivate, this.panelWorkArea });
            // 
            // groupBox1: 自動偵測
            // 
            this.groupBox1.SetBounds(4, 4, 240, 322);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "自動偵測";
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.ckAutoDetect, this.label1, this.cbRigidHolding, this.label2, this.ntbBandwidth, this.label3, this.label4, this.ftbInertiaRatio, this.label5, this.btnCompute });
            this.ckAutoDetect.SetBounds(12, 22, 200, 24);
            this.ckAutoDetect.Name = "ckAutoDetect";
            this.ckAutoDetect.Text = "啟動自動偵測";
            this.ckAutoDetect.CheckedChanged += new System.EventHandler(this.ckAutoDetect_CheckedChanged);
            this.label1.SetBounds(12, 58, 84, 20);
            this.label1.Name = "label1";
            this.label1.Text = "剛性保持";
            this.cbRigidHolding.SetBounds(100, 56, 100, 21);
            this.cbRigidHolding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRigidHolding.Items.AddRange(new object[] { "低", "中", "高" });
            this.label2.SetBounds(12, 90, 84, 20);
            this.label2.Name = "label2";
            this.label2.Text = "頻寬";
            this.ntbBandwidth.SetBounds(100, 88, 70, 21);
            this.ntbBandwidth.MinValue = 1;
            this.ntbBandwidth.MaxValue = 1000;
            this.ntbBandwidth.Text = "100";
            this.ntbBandwidth.Leave += new System.EventHandler(this.ntbBandwidth_Leave);
            this.ntbBandwidth.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label3.SetBounds(174, 90, 50, 20);
            this.label3.Text = "Hz";
            this.label4.SetBounds(12, 122, 84, 20);
            this.label4.Name = "label4";
            this.label4.Text = "慣量比";
            this.ftbInertiaRatio.SetBounds(100, 120, 70, 21);
            this.ftbInertiaRatio.Text = "4";
            this.ftbInertiaRatio.Leave += new System.EventHandler(this.ftbInertiaRatio_Leave);
            this.label5.SetBounds(174, 122, 50, 20);
            this.label5.Name = "label5";
            this.label5.Text = "倍";
            this.btnCompute.SetBounds(100, 156, 100, 28);
            this.btnCompute.Name = "btnCompute";
            this.btnCompute.Text = "計算";
            // 
            // panelAutoDetect: 自動偵測中才可操作的運轉參數、JOG與二點定位
            // 
            this.panelAutoDetect.SetBounds(250, 4, 735, 322);
            this.panelAutoDetect.Enabled = false;
            this.panelAutoDetect.Controls.AddRange(new System.Windows.Forms.Control[] { this.gbControlParameter, this.groupBox4, this.groupBox5 });
            this.gbControlParameter.SetBounds(0, 0, 300, 322);
            this.gbControlParameter.Name = "gbControlParameter";
            this.gbControlParameter.Text = "運轉參數";
            this.gbControlParameter.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox8, this.label36, this.cbRespond, this.btnDownload, this.btnServoOn, this.labAlarm });
            this.groupBox8.SetBounds(8, 18, 284, 170);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Text = "加減速與JOG";
            this.groupBox8.Controls.Add(this.tableLayoutPanel1);
            this.tableLayoutPanel1.SetBounds(6, 18, 272, 146);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Controls.Add(this.panel37, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel36, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel35, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel34, 0, 3);
            this.panel37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel37.Controls.AddRange(new System.Windows.Forms.Control[] { this.label8, this.ntbAccTime, this.label9 });
            this.label8.SetBounds(0, 8, 100, 20);
            this.label8.Name = "label8";
            this.label8.Text = "加速時間";
            this.ntbAccTime.SetBounds(104, 6, 90, 21);
            this.ntbAccTime.MaxValue = 20000;
            this.ntbAccTime.Text = "200";
            this.ntbAccTime.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label9.SetBounds(216, 8, 50, 20);
            this.label9.Text = "ms";
            this.panel36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel36.Controls.AddRange(new System.Windows.Forms.Control[] { this.label10, this.ntbDecTime, this.label11 });
            this.label10.SetBounds(0, 8, 100, 20);
            this.label10.Name = "label10";
            this.label10.Text = "減速時間";
            this.ntbDecTime.SetBounds(104, 6, 90, 21);
            this.ntbDecTime.MaxValue = 20000;
            this.ntbDecTime.Text = "200";
            this.ntbDecTime.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label11.SetBounds(216, 8, 50, 20);
            this.label11.Text = "ms";
            this.panel35.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel35.Controls.AddRange(new System.Windows.Forms.Control[] { this.label12, this.ntbSCurveTime, this.label13 });
            this.label12.SetBounds(0, 8, 100, 20);
            this.label12.Name = "label12";
            this.label12.Text = "S曲線時間";
            this.ntbSCurveTime.SetBounds(104, 6, 90, 21);
            this.ntbSCurveTime.MaxValue = 10000;
            this.ntbSCurveTime.Text = "0";
            this.ntbSCurveTime.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label13.SetBounds(216, 8, 50, 20);
            this.label13.Text = "ms";
            this.panel34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel34.Controls.AddRange(new System.Windows.Forms.Control[] { this.label14, this.ntbJogSpeed, this.label15 });
            this.label14.SetBounds(0, 8, 100, 20);
            this.label14.Name = "label14";
            this.label14.Text = "JOG速度";
            this.ntbJogSpeed.SetBounds(104, 6, 90, 21);
            this.ntbJogSpeed.MaxValue = 4500;
            this.ntbJogSpeed.Text = "300";
            this.ntbJogSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label15.SetBounds(216, 8, 50, 20);
            this.label15.Text = "rpm";
            this.label36.SetBounds(16, 200, 96, 20);
            this.label36.Name = "label36";
            this.label36.Text = "響應等級";
            this.cbRespond.SetBounds(116, 198, 80, 21);
            this.cbRespond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRespond.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" });
            this.cbRespond.SelectedIndex = 4;
            this.btnDownload.SetBounds(16, 232, 120, 32);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Text = "下載";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.btnServoOn.SetBounds(148, 232, 140, 32);
            this.btnServoOn.Enabled = false;
            this.btnServoOn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnServoOn.Text = "啟動伺服";
            this.btnServoOn.Click += new System.EventHandler(this.btnServoOn_Click);
            this.labAlarm.SetBounds(16, 270, 272, 44);
            this.labAlarm.ForeColor = System.Drawing.Color.Red;
            this.groupBox4.SetBounds(306, 0, 425, 64);
            this.groupBox4.Text = "JOG";
            this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnForwardJog, this.btnReverseJog });
            this.btnForwardJog.SetBounds(16, 22, 150, 32);
            this.btnForwardJog.Enabled = false;
            this.btnForwardJog.Name = "btnForwardJog";
            this.btnForwardJog.Text = "正轉JOG";
            this.btnForwardJog.Click += new System.EventHandler(this.btnForwardJog_Click);
            this.btnForwardJog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnForwardJog_MouseDown);
            this.btnForwardJog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJog_MouseUp);
            this.btnForwardJog.MouseCaptureChanged += new System.EventHandler(this.btnJog_MouseCaptureChanged);
            this.btnReverseJog.SetBounds(180, 22, 150, 32);
            this.btnReverseJog.Enabled = false;
            this.btnReverseJog.Name = "btnReverseJog";
            this.btnReverseJog.Text = "反轉JOG";
            this.btnReverseJog.Click += new System.EventHandler(this.btnReverseJog_Click);
            this.btnReverseJog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnReverseJog_MouseDown);
            this.btnReverseJog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnJog_MouseUp);
            this.btnReverseJog.MouseCaptureChanged += new System.EventHandler(this.btnJog_MouseCaptureChanged);
            // 
            // groupBox5: 二點定位
            // 
            this.groupBox5.SetBounds(306, 68, 425, 254);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Text = "二點定位";
            this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] { this.label16, this.label17, this.panel6, this.panel7, this.panel8, this.panel1 });
            this.label16.SetBounds(112, 20, 100, 18);
            this.label16.Name = "label16";
            this.label16.Text = "圈數";
            this.label17.SetBounds(222, 20, 100, 18);
            this.label17.Name = "label17";
            this.label17.Text = "脈波數";
            this.panel6.SetBounds(8, 40, 410, 32);
            this.panel6.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnPosition1, this.panel2, this.panel3 });
            this.btnPosition1.SetBounds(0, 1, 96, 30);
            this.btnPosition1.Name = "btnPosition1";
            this.btnPosition1.Text = "定位點1";
            this.btnPosition1.Click += new System.EventHandler(this.btnPosition1_Click);
            this.panel2.SetBounds(104, 4, 100, 24);
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.labPositionRotation1);
            this.labPositionRotation1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPositionRotation1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPositionRotation1.Text = "0";
            this.panel3.SetBounds(214, 4, 100, 24);
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labPositionPulse1);
            this.labPositionPulse1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPositionPulse1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPositionPulse1.Text = "0";
            this.panel7.SetBounds(8, 76, 410, 32);
            this.panel7.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnPosition2, this.panel4, this.panel5 });
            this.btnPosition2.SetBounds(0, 1, 96, 30);
            this.btnPosition2.Name = "btnPosition2";
            this.btnPosition2.Text = "定位點2";
            this.btnPosition2.Click += new System.EventHandler(this.btnPosition2_Click);
            this.panel4.SetBounds(104, 4, 100, 24);
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.labPositionRotation2);
            this.labPositionRotation2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPositionRotation2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPositionRotation2.Text = "0";
            this.panel5.SetBounds(214, 4, 100, 24);
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.labPositionPulse2);
            this.labPositionPulse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPositionPulse2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPositionPulse2.Text = "0";
            this.panel8.SetBounds(8, 112, 410, 32);
            this.panel8.Controls.AddRange(new System.Windows.Forms.Control[] { this.label24, this.panel9, this.panel10 });
            this.label24.SetBounds(0, 8, 100, 20);
            this.label24.Name = "label24";
            this.label24.Text = "目前位置";
            this.panel9.SetBounds(104, 4, 100, 24);
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel9.Controls.Add(this.labCurrentPositionRotation);
            this.labCurrentPositionRotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labCurrentPositionRotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labCurrentPositionRotation.Text = "0";
            this.panel10.SetBounds(214, 4, 100, 24);
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel10.Controls.Add(this.labCurrentPositionPulse);
            this.labCurrentPositionPulse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labCurrentPositionPulse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labCurrentPositionPulse.Text = "0";
            this.panel1.SetBounds(8, 156, 410, 40);
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label22, this.ntbTimeCycle, this.label23, this.btnStartPosition });
            this.label22.SetBounds(0, 10, 100, 20);
            this.label22.Name = "label22";
            this.label22.Text = "停頓時間";
            this.ntbTimeCycle.SetBounds(104, 8, 100, 21);
            this.ntbTimeCycle.MaxValue = 10000;
            this.ntbTimeCycle.Text = "500";
            this.ntbTimeCycle.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.label23.SetBounds(208, 10, 40, 20);
            this.label23.Text = "ms";
            this.btnStartPosition.SetBounds(256, 2, 150, 36);
            this.btnStartPosition.Enabled = false;
            this.btnStartPosition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartPosition.Text = "啟動(&S)";
            this.btnStartPosition.Click += new System.EventHandler(this.btnStartPosition_Click);
            // 
            // groupBox6: 慣量估測
            // 
            this.groupBox6.SetBounds(4, 0, 240, 272);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "慣量估測";
            this.groupBox6.Controls.Add(this.panel11);
            this.panel11.SetBounds(12, 24, 216, 52);
            this.panel11.Controls.AddRange(new System.Windows.Forms.Control[] { this.label27, this.tbEstInertiaRatio });
            this.label27.SetBounds(0, 0, 216, 20);
            this.label27.Name = "label27";
            this.label27.Text = "估測的慣量比";
            this.tbEstInertiaRatio.SetBounds(0, 24, 120, 21);
            this.tbEstInertiaRatio.ReadOnly = true;
            // 
            // groupBox3: 增益(驅動器的值與調整值)
            // 
            this.groupBox3.SetBounds(250, 0, 400, 272);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "增益";
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel18, this.panel20, this.panel12, this.panel13, this.panel14, this.panel15, this.panel16, this.panel17, this.panel21, this.panel19, this.panel28 });
            this.panel18.SetBounds(8, 16, 384, 20);
            this.panel18.Controls.AddRange(new System.Windows.Forms.Control[] { this.label25, this.label26, this.label28 });
            this.label25.SetBounds(0, 2, 150, 18);
            this.label25.Name = "label25";
            this.label25.Text = "參數";
            this.label26.SetBounds(156, 2, 100, 18);
            this.label26.Name = "label26";
            this.label26.Text = "驅動器";
            this.label28.SetBounds(266, 2, 100, 18);
            this.label28.Name = "label28";
            this.label28.Text = "調整值";
            this.panel20.SetBounds(8, 37, 384, 2);
            this.panel20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel12.SetBounds(8, 40, 384, 26);
            this.panel12.Controls.AddRange(new System.Windows.Forms.Control[] { this.label6, this.panel22, this.ntbPB06 });
            this.label6.SetBounds(0, 4, 150, 20);
            this.label6.Name = "label6";
            this.label6.Text = "PB06 負載慣量比";
            this.panel22.SetBounds(156, 1, 100, 23);
            this.panel22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel22.Controls.Add(this.labPB06);
            this.labPB06.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB06.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB06.SetBounds(266, 1, 100, 21);
            this.ntbPB06.MaxValue = 1200;
            this.ntbPB06.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel13.SetBounds(8, 66, 384, 26);
            this.panel13.Controls.AddRange(new System.Windows.Forms.Control[] { this.label7, this.panel23, this.ntbPB07 });
            this.label7.SetBounds(0, 4, 150, 20);
            this.label7.Name = "label7";
            this.label7.Text = "PB07 位置迴路增益";
            this.panel23.SetBounds(156, 1, 100, 23);
            this.panel23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel23.Controls.Add(this.labPB07);
            this.labPB07.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB07.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB07.SetBounds(266, 1, 100, 21);
            this.ntbPB07.MinValue = 4;
            this.ntbPB07.MaxValue = 1024;
            this.ntbPB07.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel14.SetBounds(8, 92, 384, 26);
            this.panel14.Controls.AddRange(new System.Windows.Forms.Control[] { this.label18, this.panel24, this.ntbPB05 });
            this.label18.SetBounds(0, 4, 150, 20);
            this.label18.Name = "label18";
            this.label18.Text = "PB05 位置前饋增益";
            this.panel24.SetBounds(156, 1, 100, 23);
            this.panel24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel24.Controls.Add(this.labPB05);
            this.labPB05.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB05.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB05.SetBounds(266, 1, 100, 21);
            this.ntbPB05.MaxValue = 20000;
            this.ntbPB05.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel15.SetBounds(8, 118, 384, 26);
            this.panel15.Controls.AddRange(new System.Windows.Forms.Control[] { this.label19, this.panel25, this.ntbPB08 });
            this.label19.SetBounds(0, 4, 150, 20);
            this.label19.Name = "label19";
            this.label19.Text = "PB08 速度迴路增益";
            this.panel25.SetBounds(156, 1, 100, 23);
            this.panel25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel25.Controls.Add(this.labPB08);
            this.labPB08.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB08.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB08.SetBounds(266, 1, 100, 21);
            this.ntbPB08.MinValue = 40;
            this.ntbPB08.MaxValue = 4096;
            this.ntbPB08.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel16.SetBounds(8, 144, 384, 26);
            this.panel16.Controls.AddRange(new System.Windows.Forms.Control[] { this.label20, this.panel26, this.ntbPB09 });
            this.label20.SetBounds(0, 4, 150, 20);
            this.label20.Name = "label20";
            this.label20.Text = "PB09 速度積分增益";
            this.panel26.SetBounds(156, 1, 100, 23);
            this.panel26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel26.Controls.Add(this.labPB09);
            this.labPB09.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB09.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB09.SetBounds(266, 1, 100, 21);
            this.ntbPB09.MinValue = 1;
            this.ntbPB09.MaxValue = 1000;
            this.ntbPB09.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel17.SetBounds(8, 170, 384, 26);
            this.panel17.Controls.AddRange(new System.Windows.Forms.Control[] { this.label21, this.panel27, this.ntbPB03 });
            this.label21.SetBounds(0, 4, 150, 20);
            this.label21.Name = "label21";
            this.label21.Text = "PB03 共振抑制低通濾波";
            this.panel27.SetBounds(156, 1, 100, 23);
            this.panel27.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel27.Controls.Add(this.labPB03);
            this.labPB03.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB03.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB03.SetBounds(266, 1, 100, 21);
            this.ntbPB03.MaxValue = 10000;
            this.ntbPB03.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel21.SetBounds(8, 198, 384, 2);
            this.panel21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel19.SetBounds(8, 204, 384, 32);
            this.panel19.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnUpload, this.btnWriteToDriver_Gain });
            this.btnUpload.SetBounds(156, 0, 100, 30);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Text = "上傳";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            this.btnWriteToDriver_Gain.SetBounds(266, 0, 110, 30);
            this.btnWriteToDriver_Gain.Name = "btnWriteToDriver_Gain";
            this.btnWriteToDriver_Gain.Text = "寫入驅動器";
            this.btnWriteToDriver_Gain.Click += new System.EventHandler(this.btnWriteToDriver_Gain_Click);
            this.panel28.SetBounds(8, 240, 384, 26);
            this.panel28.Controls.Add(this.labPromptMsg);
            this.labPromptMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPromptMsg.ForeColor = System.Drawing.Color.Red;
            // 
            // groupBox7: 機械共振抑制濾波器
            // 
            this.groupBox7.SetBounds(656, 0, 330, 272);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "共振抑制濾波器";
            this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel29, this.panel39, this.panel30, this.panel31, this.panel32, this.panel33, this.panel49 });
            this.panel29.SetBounds(8, 18, 314, 26);
            this.panel29.Controls.AddRange(new System.Windows.Forms.Control[] { this.label29, this.tbEstBandwidth });
            this.label29.SetBounds(0, 4, 120, 20);
            this.label29.Name = "label29";
            this.label29.Text = "估測的頻寬";
            this.tbEstBandwidth.SetBounds(126, 2, 90, 21);
            this.tbEstBandwidth.ReadOnly = true;
            this.panel39.SetBounds(8, 50, 314, 20);
            this.panel39.Controls.AddRange(new System.Windows.Forms.Control[] { this.label34, this.label35 });
            this.label34.SetBounds(126, 2, 90, 18);
            this.label34.Name = "label34";
            this.label34.Text = "驅動器";
            this.label35.SetBounds(222, 2, 90, 18);
            this.label35.Name = "label35";
            this.label35.Text = "調整值";
            this.panel30.SetBounds(8, 72, 314, 26);
            this.panel30.Controls.AddRange(new System.Windows.Forms.Control[] { this.label30, this.panel40, this.ntbPB01 });
            this.label30.SetBounds(0, 4, 120, 20);
            this.label30.Name = "label30";
            this.label30.Text = "PB01 濾波器1頻率";
            this.panel40.SetBounds(126, 1, 90, 23);
            this.panel40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel40.Controls.Add(this.labPB01);
            this.labPB01.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB01.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB01.SetBounds(222, 1, 90, 21);
            this.ntbPB01.MinValue = 50;
            this.ntbPB01.MaxValue = 1000;
            this.ntbPB01.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel31.SetBounds(8, 98, 314, 26);
            this.panel31.Controls.AddRange(new System.Windows.Forms.Control[] { this.label31, this.panel41, this.ntbPB02 });
            this.label31.SetBounds(0, 4, 120, 20);
            this.label31.Name = "label31";
            this.label31.Text = "PB02 濾波器1衰減率";
            this.panel41.SetBounds(126, 1, 90, 23);
            this.panel41.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel41.Controls.Add(this.labPB02);
            this.labPB02.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB02.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB02.SetBounds(222, 1, 90, 21);
            this.ntbPB02.MaxValue = 32;
            this.ntbPB02.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel32.SetBounds(8, 124, 314, 26);
            this.panel32.Controls.AddRange(new System.Windows.Forms.Control[] { this.label32, this.panel42, this.ntbPB21 });
            this.label32.SetBounds(0, 4, 120, 20);
            this.label32.Name = "label32";
            this.label32.Text = "PB21 濾波器2頻率";
            this.panel42.SetBounds(126, 1, 90, 23);
            this.panel42.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel42.Controls.Add(this.labPB21);
            this.labPB21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB21.SetBounds(222, 1, 90, 21);
            this.ntbPB21.MinValue = 50;
            this.ntbPB21.MaxValue = 1000;
            this.ntbPB21.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel33.SetBounds(8, 150, 314, 26);
            this.panel33.Controls.AddRange(new System.Windows.Forms.Control[] { this.label33, this.panel43, this.ntbPB22 });
            this.label33.SetBounds(0, 4, 120, 20);
            this.label33.Name = "label33";
            this.label33.Text = "PB22 濾波器2衰減率";
            this.panel43.SetBounds(126, 1, 90, 23);
            this.panel43.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel43.Controls.Add(this.labPB22);
            this.labPB22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labPB22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ntbPB22.SetBounds(222, 1, 90, 21);
            this.ntbPB22.MaxValue = 32;
            this.ntbPB22.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel49.SetBounds(8, 204, 314, 32);
            this.panel49.Controls.Add(this.btnWriteToDriver_Notch);
            this.btnWriteToDriver_Notch.SetBounds(202, 0, 110, 30);
            this.btnWriteToDriver_Notch.Name = "btnWriteToDriver_Notch";
            this.btnWriteToDriver_Notch.Text = "寫入驅動器";
            this.btnWriteToDriver_Notch.Click += new System.EventHandler(this.btnWriteToDriver_Notch_Click);
            // 
            // panelActivate、panelWorkArea: 調整模式(PA02)、PA03、PB06~PB09
            // 
            this.panelActivate.SetBounds(4, 0, 140, 176);
            this.panelActivate.Controls.Add(this.panel44);
            this.panel44.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel44.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel44.Controls.Add(this.chkActivate);
            this.chkActivate.SetBounds(8, 8, 124, 40);
            this.chkActivate.Checked = true;
            this.chkActivate.Name = "chkActivate";
            this.chkActivate.Text = "調整模式設定";
            this.panelWorkArea.SetBounds(150, 0, 836, 176);
            this.panelWorkArea.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox2, this.panelPa03, this.panelPb06, this.panelPbs });
            this.groupBox2.SetBounds(0, 0, 240, 176);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "調整模式";
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.labTunningMode, this.comAutoManualSwitch, this.comboAutoManualSwitch, this.labServoStatus });
            this.labTunningMode.SetBounds(10, 20, 220, 28);
            this.labTunningMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.comAutoManualSwitch.SetBounds(10, 54, 220, 28);
            this.comAutoManualSwitch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comAutoManualSwitch.Name = "comAutoManualSwitch";
            this.comAutoManualSwitch.Text = "自動/手動切換";
            this.comboAutoManualSwitch.SetBounds(10, 86, 220, 21);
            this.comboAutoManualSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAutoManualSwitch.SelectedIndexChanged += new System.EventHandler(this.comboAutoManualSwitch_SelectedIndexChanged);
            this.labServoStatus.SetBounds(10, 120, 220, 28);
            this.labServoStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.panelPa03.SetBounds(246, 6, 190, 170);
            this.panelPa03.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPa03.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel46, this.panel38, this.panel48 });
            this.panel46.SetBounds(4, 4, 180, 28);
            this.panel46.Controls.Add(this.captionPa03);
            this.captionPa03.Dock = System.Windows.Forms.DockStyle.Fill;
            this.captionPa03.Name = "captionPa03";
            this.captionPa03.Text = "PA03 自動調階應答性";
            this.panel38.SetBounds(4, 40, 180, 60);
            this.panel38.Controls.AddRange(new System.Windows.Forms.Control[] { this.texPa03Input, this.comboPa03 });
            this.texPa03Input.SetBounds(0, 4, 80, 20);
            this.texPa03Input.Name = "texPa03Input";
            this.texPa03Input.Text = "設定值";
            this.comboPa03.SetBounds(84, 2, 90, 21);
            this.comboPa03.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPa03.Items.AddRange(new object[] { "0001", "0002", "0003", "0004", "0005", "0006", "0007", "0008", "0009", "000A", "000B", "000C", "000D", "000E", "000F", "0010", "0011", "0012", "0013", "0014", "0015", "0016", "0017", "0018" });
            this.panel48.SetBounds(4, 126, 180, 36);
            this.panel48.Controls.Add(this.comPa03);
            this.comPa03.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comPa03.Name = "comPa03";
            this.comPa03.Text = "寫入PA03";
            this.comPa03.Click += new System.EventHandler(this.comPa03_Click);
            this.panelPb06.SetBounds(442, 0, 170, 176);
            this.panelPb06.Controls.Add(this.groupBox9);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Text = "PB06";
            this.groupBox9.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel53, this.panel52, this.texPb06Input, this.panel51 });
            this.panel53.SetBounds(6, 18, 158, 24);
            this.panel53.Controls.Add(this.captionPb06);
            this.captionPb06.Dock = System.Windows.Forms.DockStyle.Fill;
            this.captionPb06.Name = "captionPb06";
            this.captionPb06.Text = "負載慣量比";
            this.panel52.SetBounds(6, 46, 158, 24);
            this.panel52.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel52.Controls.Add(this.dspPb06);
            this.dspPb06.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspPb06.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.texPb06Input.SetBounds(6, 76, 158, 21);
            this.texPb06Input.MaxValue = 1200;
            this.texPb06Input.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel51.SetBounds(6, 132, 158, 36);
            this.panel51.Controls.Add(this.comPb06);
            this.comPb06.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comPb06.Name = "comPb06";
            this.comPb06.Text = "寫入PB06";
            this.comPb06.Click += new System.EventHandler(this.comPb06_Click);
            this.panelPbs.SetBounds(616, 0, 220, 176);
            this.panelPbs.Controls.Add(this.groupBox10);
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox10.Text = "PB07~PB09";
            this.groupBox10.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel55, this.panel58, this.panel61, this.panel64, this.panel67 });
            this.panel55.SetBounds(6, 16, 208, 24);
            this.panel55.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel56, this.panel57, this.texPb07Input });
            this.panel56.SetBounds(0, 0, 50, 24);
            this.panel56.Controls.Add(this.captionPb07);
            this.captionPb07.Dock = System.Windows.Forms.DockStyle.Fill;
            this.captionPb07.Text = "PB07";
            this.panel57.SetBounds(54, 0, 70, 24);
            this.panel57.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel57.Controls.Add(this.dspPb07);
            this.dspPb07.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspPb07.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.texPb07Input.SetBounds(130, 1, 76, 21);
            this.texPb07Input.MinValue = 4;
            this.texPb07Input.MaxValue = 1024;
            this.texPb07Input.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel58.SetBounds(6, 42, 208, 24);
            this.panel58.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel60, this.panel59, this.texPb08Input });
            this.panel60.SetBounds(0, 0, 50, 24);
            this.panel60.Controls.Add(this.captionPb08);
            this.captionPb08.Dock = System.Windows.Forms.DockStyle.Fill;
            this.captionPb08.Text = "PB08";
            this.panel59.SetBounds(54, 0, 70, 24);
            this.panel59.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel59.Controls.Add(this.dspPb08);
            this.dspPb08.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspPb08.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.texPb08Input.SetBounds(130, 1, 76, 21);
            this.texPb08Input.MinValue = 40;
            this.texPb08Input.MaxValue = 4096;
            this.texPb08Input.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel61.SetBounds(6, 68, 208, 24);
            this.panel61.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel63, this.panel62, this.texPb09Input });
            this.panel63.SetBounds(0, 0, 50, 24);
            this.panel63.Controls.Add(this.captionPb09);
            this.captionPb09.Dock = System.Windows.Forms.DockStyle.Fill;
            this.captionPb09.Text = "PB09";
            this.panel62.SetBounds(54, 0, 70, 24);
            this.panel62.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel62.Controls.Add(this.dspPb09);
            this.dspPb09.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspPb09.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.texPb09Input.SetBounds(130, 1, 76, 21);
            this.texPb09Input.MinValue = 1;
            this.texPb09Input.MaxValue = 1000;
            this.texPb09Input.Validating += new System.ComponentModel.CancelEventHandler(this.Input_Validating);
            this.panel64.SetBounds(6, 98, 208, 34);
            this.panel64.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel65, this.panel66 });
            this.panel65.SetBounds(0, 0, 96, 34);
            this.panel65.Controls.Add(this.comPbs);
            this.comPbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comPbs.Name = "comPbs";
            this.comPbs.Text = "寫入";
            this.comPbs.Click += new System.EventHandler(this.comPbs_Click);
            this.panel66.SetBounds(100, 0, 108, 34);
            this.panel66.Controls.Add(this.label47);
            this.label47.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label47.Name = "label47";
            this.label47.Text = "寫入PB07~PB09";
            this.panel67.SetBounds(6, 136, 208, 34);
            this.panel67.Controls.AddRange(new System.Windows.Forms.Control[] { this.panel68, this.panel69 });
            this.panel68.SetBounds(0, 0, 96, 34);
            this.panel68.Controls.Add(this.comDefault);
            this.comDefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comDefault.Name = "comDefault";
            this.comDefault.Text = "預設值";
            this.comDefault.Click += new System.EventHandler(this.comDefault_Click);
            this.panel69.SetBounds(100, 0, 108, 34);
            this.panel69.Controls.Add(this.label49);
            this.label49.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label49.Name = "label49";
            this.label49.Text = "寫入出廠預設值";
            // 
            // errorProvider1、timer1(自動偵測中讀取驅動器狀態)、timerServoStatus
            // 
            this.errorProvider1.ContainerControl = this;
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timerServoStatus.Interval = 1000;
            // 
            // AutoGainTuningForm
            // 
            this.ClientSize = new System.Drawing.Size(990, 790);
            this.Controls.Add(this.panelBase);
            this.Name = "AutoGainTuningForm";
            this.Text = "自動增益調整";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
