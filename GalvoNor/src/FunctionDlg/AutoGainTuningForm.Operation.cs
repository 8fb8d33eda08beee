/*
 * Runs a servo gain-tuning screen by talking to the drive through Communication. DSPtoPC reads and
 * PCtoDSP writes a parameter named by a group byte and a number byte, and each value travels as
 * four ASCII hexadecimal digits. The PA02 reading decides the tuning mode: setWorkAreaEnabled,
 * setTurningModeDisplay and initializeComboAutoManaulSwitch map it onto panels, labels and the
 * mode combo, and updateWorkArea chains them with further reads. The test-run buttons follow a
 * fixed order: Download sends the motion settings and enables Servo On, Servo On unlocks jogging
 * and positioning, and Servo Off locks them again until the next download. Most handlers that
 * write to the drive first block on a pending asynchronous operation so that their request does
 * not overlap it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using EUControl;
using GalvoNor.Properties;

namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 自動增益調整操作畫面。  
    /// </summary>
    internal partial class AutoGainTuningForm : FunctionForm
  {
    /// <summary>
    /// 依PA02的值設定工作區域中可操作的部分。
    /// </summary>
    /// <param name="pa02">PA02的值。</param>
    private void setWorkAreaEnabled(short pa02)
    {
      // Starts from the fully disabled state so that every write button not re-enabled below keeps
      // the disabled colour. The work area and the three status controls are then turned back on.
      this.setWorkAreaEnabled(false);
      this.panelWorkArea.Enabled = true;
      // All three sub-panels are closed here, and the switch opens only the ones the mode allows.
      this.panelPb06.Enabled = false;
      this.panelPa03.Enabled = false;
      this.panelPbs.Enabled = false;
      this.labTunningMode.BackColor = COLOR_TUNNING_MODE;
      this.labServoStatus.BackColor = COLOR_SERVO_STATUS;
      this.comAutoManualSwitch.BackColor = COLOR_AUTO_MANUAL_SWITCH;
      switch (pa02)
      {
        // Modes 0 and 1 open only the PB panel and its default button, mode 2 opens only PA03, and
        // mode 3 opens PB06 and PA03 together.
        case 0:
        case 1:
          this.panelPbs.Enabled = true;
          this.comPbs.BackColor = this.comDefault.BackColor = COLOR_WRITE_BUTTON;
          return;
        case 2:
          this.panelPa03.Enabled = true;
          this.comPa03.BackColor = COLOR_WRITE_BUTTON;
          return;
        case 3:
          this.panelPb06.Enabled = true;
          this.comPb06.BackColor = COLOR_WRITE_BUTTON;
          this.panelPa03.Enabled = true;
          this.comPa03.BackColor = COLOR_WRITE_BUTTON;
          return;
        default:
          // A reading outside 0 to 3 leaves the whole work area disabled, the same state the
          // constructor leaves it in.
          this.setWorkAreaEnabled(false);
          return;
      } // end of switch
    }

    /// <summary>
    /// 設定工作區域是否可操作，並改變相關的顏色。
    /// </summary>
    /// <param name="enabled">true表示可操作，false表示不可操作。</param>
    private void setWorkAreaEnabled(bool enabled)
    {
      // Enabling restores every status colour and all four write buttons at once. Callers that
      // need only some panels use the short overload instead.
      if (enabled)
      {
        this.labTunningMode.BackColor = COLOR_TUNNING_MODE;
        this.labServoStatus.BackColor = COLOR_SERVO_STATUS;
        this.comAutoManualSwitch.BackColor = COLOR_AUTO_MANUAL_SWITCH;
        this.comPa03.BackColor = this.comPb06.BackColor = this.comPbs.BackColor = this.comDefault.BackColor = COLOR_WRITE_BUTTON;
      }
      else
      {
        this.labTunningMode.BackColor = this.labServoStatus.BackColor = this.comAutoManualSwitch.BackColor = this.comPa03.BackColor = this.comPb06.BackColor = this.comPbs.BackColor = this.comDefault.BackColor = COLOR_DISABLE;
      } // end of if
      // Disabling the panel also disables every child control, so the colours set above only
      // mirror that state.
      this.panelWorkArea.Enabled = enabled;
    }

    /// <summary>
    /// 依PA02的值顯示調整模式。
    /// </summary>
    /// <param name="pa02">PA02的值。</param>
    private void setTurningModeDisplay(short pa02)
    {
      // Unknown values fall back to manual, the same as 0 and 1, so the label and turnningMode
      // always agree.
      string modeText = string.Empty;
      AutoGainTuningForm.TunningModes mode = AutoGainTuningForm.TunningModes.Manual;
      switch (pa02)
      {
        case 0:
        case 1:
          modeText = this.TUNNING_MODE_MANUAL;
          break;
        case 2:
          modeText = this.TUNNING_MODE_AUTO;
          mode = AutoGainTuningForm.TunningModes.Auto;
          break;
        case 3:
          modeText = this.TUNNING_MODE_SEMI_AUTO;
          mode = AutoGainTuningForm.TunningModes.SemiAuto;
          break;
        default:
          modeText = this.TUNNING_MODE_MANUAL;
          break;
      } // end of switch
      this.labTunningMode.Text = modeText;
      // The mode is stored as an enum as well as shown, so it can be tested without comparing
      // localized label text.
      this.turnningMode = mode;
    }

    /// <summary>
    /// 依伺服狀態的值顯示伺服狀態。
    /// </summary>
    /// <param name="pa02">伺服狀態的值。</param>
    private void setServoStatusDisplay(short pa02)
    {
      // Despite its name, the argument is the servo status reading. Only 1 shows on; 0, the -1
      // failure value and any other number show off.
      string statusText = string.Empty;
      AutoGainTuningForm.ServoStatus status = AutoGainTuningForm.ServoStatus.Off;
      switch (pa02)
      {
        case 0:
          statusText = this.SERVO_STATUS_OFF;
          break;
        case 1:
          statusText = this.SERVO_STATUS_ON;
          status = AutoGainTuningForm.ServoStatus.On;
          break;
        default:
          statusText = this.SERVO_STATUS_OFF;
          break;
      } // end of switch
      this.labServoStatus.Text = statusText;
      this.servoStatus = status;
    }

    /// <summary>
    /// 依PA02的值更新工作區域。
    /// </summary>
    /// <param name="pa02">PA02的值。</param>
    private void updateWorkArea(short pa02)
    {
      // A negative PA02 means the read failed, or that the value came back as 8000 hex or above,
      // so the screen is left untouched.
      if (pa02 < 0)
      {
        return;
      } // end of if
      // Panels are set before the PB values are reloaded. This method makes six drive reads in
      // all: four PB values, the servo status and PA03.
      this.setWorkAreaEnabled(pa02);
      this.updatePbDisplay();
      this.setTurningModeDisplay(pa02);
      this.setServoStatusDisplay(this.getServoParameter(AutoGainTuningForm.ADDRESS_SERVO_STATUS));
      // Combo items are matched as four-digit uppercase hex strings. For example, a PA03 reading
      // of 26 selects the item "001A".
      this.comboPa03.SelectedItem = this.getServoParameter(AutoGainTuningForm.ADDRESS_PA03).ToString("X4");
    }

    /// <summary>
    /// 依PA02的值設定自動/手動切換下拉選單，設定期間不觸發選擇改變事件。
    /// </summary>
    /// <param name="pa02">PA02的值。</param>
    private void initializeComboAutoManaulSwitch(short pa02)
    {
      // A failed PA02 read leaves the combo and its handler as they were.
      if (pa02 < 0)
      {
        return;
      } // end of if
      // The handler is detached so that setting the index here only shows the drive's current mode
      // and does not run the selection handler as if the user had chosen it. It is attached again
      // at the end.
      this.comboAutoManualSwitch.SelectedIndexChanged -= new EventHandler(this.comboAutoManualSwitch_SelectedIndexChanged);
      int selectedIndex = 0;
      // Indexes follow the combo's item order: 0 (manual) for PA02 values 0, 1 or unknown, 1
      // (auto) for 2, and 2 (semi-auto) for 3.
      switch (pa02)
      {
        case 0:
        case 1:
          selectedIndex = 0;
          break;
        case 2:
          selectedIndex = 1;
          break;
        case 3:
          selectedIndex = 2;
          break;
        default:
          selectedIndex = 0;
          break;
      } // end of switch
      this.comboAutoManualSwitch.SelectedIndex = selectedIndex;
      this.comboAutoManualSwitch.SelectedIndexChanged += new EventHandler(this.comboAutoManualSwitch_SelectedIndexChanged);
    }

    /// <summary>
    /// 由驅動器讀取PB06~PB09並顯示。
    /// </summary>
    private void updatePbDisplay()
    {
      // The two arrays are parallel, and their order matches consecutive addresses, so index 2
      // reads ADDRESS_PB06 + 2.
      Label[] displays = new Label[] { this.dspPb06, this.dspPb07, this.dspPb08, this.dspPb09 };
      TextBox[] inputs = new TextBox[] { this.texPb06Input, this.texPb07Input, this.texPb08Input, this.texPb09Input };
      for (int index = 0; index < displays.Length; index++)
      {
        // The same decimal string goes to the label and to the input box, so a failed read shows
        // -1 in both.
        displays[index].Text = inputs[index].Text = this.getServoParameter((short)(AutoGainTuningForm.ADDRESS_PB06 + index)).ToString();
      } // end of for
    }

    /// <summary>
    /// 由驅動器讀取指定位址的參數值。
    /// </summary>
    /// <param name="address">參數位址，高位元組為群組，低位元組為編號。</param>
    /// <param name="retry">讀回的值含非十六進位字元時已重新讀取的次數。</param>
    /// <returns>參數值，讀取失敗時傳回-1。</returns>
    private short getServoParameter(short address, int retry = 0)
    {
      // Cleared so that the field reflects only this call.
      this.errMsg = string.Empty;
      byte[] buffer = new byte[4];
      // The high byte of the address becomes the group and the low byte the number. For example,
      // 0x0433 gives group 0x04 and number 0x33.
      int group = address >> 8;
      int number = (byte)address;
      try
      {
        if (Communication.DSPtoPC(group, number, buffer, 0, buffer.Length, out this.errMsg))
        {
          for (int index = 0; index < buffer.Length; index++)
          {
            // Every byte must be an ASCII digit or an uppercase letter A to F. One bad byte
            // triggers a fresh read, so with retry starting at 0 there are at most four reads
            // before -1 is returned.
            if ((buffer[index] < (byte)'0' || buffer[index] > (byte)'9') &&
                (buffer[index] < (byte)'A' || buffer[index] > (byte)'F'))
            {
              // 重新讀取，最多3次
              return (retry < 3) ? this.getServoParameter(address, retry + 1) : (short)-1;
            } // end of if
          } // end of for
          // The four characters parse as a 16-bit value; for example, "01F4" gives 500. Readings
          // 8000 to FFFF come back negative, and FFFF gives -1, the same value as a failure.
          return short.Parse(Encoding.ASCII.GetString(buffer), System.Globalization.NumberStyles.HexNumber);
        } // end of if
      }
      catch (Exception ex)
      {
        // Exceptions are dropped, and the method falls through to -1.
        ex.ToString();
      }
      // Reached when DSPtoPC reports failure or throws. Callers treat any negative result as no
      // reading.
      return -1;
    }

    /// <summary>
    /// 將參數值寫入驅動器指定的位址。
    /// </summary>
    /// <param name="address">參數位址，高位元組為群組，低位元組為編號。</param>
    /// <param name="value">參數值。</param>
    private void setServoParameter(short address, short value)
    {
      // Blocks the calling thread until the shared asynchronous operation in GlobalVariable
      // finishes, so this write does not interleave with it.
      if (GlobalVariable.AsyncResult != null && !GlobalVariable.AsyncResult.IsCompleted)
      {
        GlobalVariable.AsyncResult.AsyncWaitHandle.WaitOne();
      } // end of if
      this.errMsg = string.Empty;
      int group = address >> 8;
      int number = (byte)address;
      try
      {
        // The value goes out as four uppercase hex digits. For example, 500 becomes "01F4" and -1
        // becomes "FFFF".
        byte[] valueBuffer = Encoding.ASCII.GetBytes(value.ToString("X4"));
        if (!Communication.PCtoDSP(group, number, valueBuffer, 0, valueBuffer.Length, out this.errMsg))
        {
          // A refused write is reported through ConnectingFailed with the message from PCtoDSP,
          // whereas exceptions are dropped without a report.
          this.ConnectingFailed(this.errMsg);
          return;
        } // end of if
      }
      catch (Exception ex)
      {
        ex.ToString();
      }
    }

    /// <summary>
    /// 試運轉方式。
    /// </summary>
    private TunningModes turnningMode = TunningModes.Manual;
    /// <summary>
    /// 當伺段狀態為啟動時，啟動伺服/關閉伺服按鈕中的文字。
    /// </summary>
    private string strServoOn = "啟動伺服";
    /// <summary>
    /// 當伺段狀態為關閉時，啟動伺服/關閉伺服按鈕中的文字。
    /// </summary>
    private string strServoOff = "關閉伺服";
    /// <summary>
    /// 當伺服狀態為啟動時，啟動(停止)按鈕中的文字。
    /// </summary>
    private string strStartup = "啟動(&S)";
    /// <summary>
    /// 當伺服狀態為關閉時，啟動(停止)按鈕中的文字。
    /// </summary>
    private string strStop = "停止(&S)";
    /// <summary>
    /// 使用者為了便於比對慣量比的變化，將慣量比放進來，如果不包括電子齒輪比，二點定位結束時，會無法比對慣量比的變化。
    /// </summary>
    private string manualInertiaRatio = "4";
    /// <summary>
    /// 二點定位方式中，決定是顯示定位點1，還是顯示定位點2。
    /// </summary>
    private bool bPosiiton1 = true;

    /// <summary>
    /// 驅動器參數命令，依順序宣告。
    /// </summary>
    private int[] gainParametercommand = { 0x32, 0x33, 0x31, 0x34, 0x35, 0x2F, 0x2D, 0x2E, 0x41, 0x42 };
    private int intAllowRotation = 1; //暫存
    /// <summary>
    /// 初始化自動增益調整操作畫面的元件。
    /// </summary>
    public AutoGainTuningForm()
        : base("AutoGainTuningForm")
    {
      this.InitializeComponent();

      // For SDA drives the response list is rebuilt with levels 1 to 24, and index 5 (level 6) is
      // preselected. btnDownload_Click sends SelectedIndex + 1, so this default goes out as
      // "0006".
      if (GlobalVariable.ServoType==  ServoTypes.SDA)
            {
                string[] res = { "1", "2", "3", "4", "5", "6", 
                                    "7", "8", "9", "10", "11", "12",
                                    "13", "14", "15", "16", "17", "18",
                                    "19", "20", "21", "22", "23", "24" };//24個資料
                this.cbRespond.Items.Clear();
                this.cbRespond.Items.AddRange(res);
                this.cbRespond.SelectedIndex = 5;
            }

            // With the large font, the mode label, switch button, status label and mode combo get
            // a wider fixed size, and the switch button and combo move to x = 278.
            if (GlobalVariable.CurrentFont == GlobalVariable.BigFont)
            {
                this.labTunningMode.Size = this.comAutoManualSwitch.Size = this.labServoStatus.Size = this.comboAutoManualSwitch.Size = new Size(230, 50);
                this.comAutoManualSwitch.Location = new System.Drawing.Point(270 + 8, 36);
                this.comboAutoManualSwitch.Location = new System.Drawing.Point(270 + 8, 60);
            }


            // For SDB drives the third row of tableLayoutPanel1 is collapsed to zero height, which
            // hides its contents without removing them.
            if (GlobalVariable.ServoType == ServoTypes.SDB)
            {
                this.tableLayoutPanel1.RowStyles[2].Height = 0;
            }

      // Both buttons start with the start image; btnServoOn_Click swaps in bmpStop once the servo
      // is on.
      this.bmpStart = Resources.cd_go;
      this.bmpStop = Resources.stop;
      this.btnStartPosition.Image = this.bmpStart;
      this.btnServoOn.Image = this.bmpStart;
      this.cbRigidHolding.SelectedIndex = 1;
      // The main form's communication delegate is bound to ReadDSPState for this screen.
      this.startCommunicationDelegate = new MainForm.StartCommunicationDelegate(this.ReadDSPState);
      // ntbComputeResults and labDriverValues are parallel arrays in the same PB order (PB06,
      // PB07, PB05, ...), and showParameter gets one slot per entry. All three must keep the same
      // length and order.
      this.ntbComputeResults = new NumericalTextBox[] {ntbPB06, ntbPB07, ntbPB05, ntbPB08, ntbPB09,
                                                       ntbPB03, ntbPB01, ntbPB02, ntbPB21, ntbPB22};
      this.showParameter = new string[this.ntbComputeResults.Length];
      foreach (NumericalTextBox ntb in this.ntbComputeResults)
      {
        ntb.Text = "";
      } // end foreach
      this.labDriverValues = new Label[] { this.labPB06, this.labPB07, this.labPB05, this.labPB08, this.labPB09, 
                                    this.labPB03, this.labPB01, this.labPB02, this.labPB21, this.labPB22 };
                    // The work area starts disabled and stays so until a PA02 reading enables
                    // parts of it.
                    this.setWorkAreaEnabled(false);


    }

    /// <summary>
    /// 當語系發生改變時，改變相關的文字。
    /// </summary>
    /// <param name="filePath">新的語系檔的完整路徑。</param>
    public override void LanguageChanged(string filePath)
    {
      base.LanguageChanged(filePath);
      StringBuilder strBuilder = new StringBuilder(256);
      // The servo button's state is carried by its text, so which label it shows is captured
      // before strServoOn is replaced. Comparing after the reload would not match the old text.
      bool bShowServoOn = (this.btnServoOn.Text == this.strServoOn);
      // Each key is read into the 256-character builder, and the builder is emptied afterwards so
      // the next key starts from an empty buffer.
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "ServoOn", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.strServoOn = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "ServoOff", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.strServoOff = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      if (bShowServoOn)
      {
        this.btnServoOn.Text = this.strServoOn;
      }
      else
      {
        this.btnServoOn.Text = this.strServoOff;
      } // end if
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "Startup", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.strStartup = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "Stop", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.strStop = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      // The start button's label follows the bStartup flag rather than its own text.
      if (this.bStartup)
      {
        this.btnStartPosition.Text = this.strStop;
      }
      else
      {
        this.btnStartPosition.Text = this.strStartup;
      } // end if
      #region 其他字串
      // While auto-detect is on, its prompt is re-read from MessageString so it appears in the new
      // language.
      if (bAutoDectect )
      {
          labPromptMsg.Text = GlobalVariable.MessageString[72];//自動偵測不平順，必須重新啟動自動調整!!
      }
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "TUNNING_MODE_MANUAL", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.TUNNING_MODE_MANUAL = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "TUNNING_MODE_AUTO", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.TUNNING_MODE_AUTO = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "TUNNING_MODE_SEMI_AUTO", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.TUNNING_MODE_SEMI_AUTO = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "SERVO_STATUS_OFF", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.SERVO_STATUS_OFF = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "SERVO_STATUS_ON", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.SERVO_STATUS_ON = strBuilder.ToString();
      strBuilder.Remove(0, strBuilder.Length);
      // The combo items come from one '|'-separated entry with empty pieces dropped. Clearing the
      // list loses the selection, which is why it is restored from the drive below.
      this.comboAutoManualSwitch.Items.Clear();
      GlobalVariable.GetPrivateProfileString("AutoGainTuningForm", "comboAutoManualSwitch", "", strBuilder, strBuilder.Capacity, GlobalVariable.LanguageFilePath);
      this.comboAutoManualSwitch.Items.AddRange(strBuilder.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
      strBuilder.Remove(0, strBuilder.Length);
      #endregion

      // Only when chkActivate is checked is PA02 re-read and the combo and work area rebuilt. A
      // failed read returns early and leaves the combo cleared.
      if (this.chkActivate.Checked)
      {
        short pa02 = this.getServoParameter(AutoGainTuningForm.ADDRESS_PA02);
        if (pa02 < 0)
        {
          return;
        } // end if
        this.initializeComboAutoManaulSwitch(pa02);
        this.updateWorkArea(pa02);
      } // end if
    }

    /// <summary>
    /// 當連線狀態改變時。進行必要的改變。
    /// </summary>
    /// <param name="bOnline">新聯機狀態。true表示聯機，false表示離線。</param>
    public override void OnlineModeChanged(bool bOnline)
    {
      base.OnlineModeChanged(bOnline);
      // Auto-detect and the three drive-writing buttons are usable only while online.
      this.ckAutoDetect.Enabled = bOnline;
      this.btnWriteToDriver_Gain.Enabled = this.btnWriteToDriver_Notch.Enabled = this.btnUpload.Enabled = bOnline;
    }

    /// <summary>
    /// 當狀態列的通訊旗標設為false、但狀態欄中的連續通訊監視器的狀態是開時的進行的設定。
    /// </summary>
    public override void ContinuingCommunicationFlagIsSet()
    {
      // A checked auto-detect box stays enabled so it can still be unchecked, which is the path
      // that turns auto-detect off. An unchecked box is locked.
      if (!this.ckAutoDetect.Checked)
      {
        this.ckAutoDetect.Enabled = false;
      } // end if
      this.btnWriteToDriver_Gain.Enabled = this.btnWriteToDriver_Notch.Enabled = this.btnUpload.Enabled = false;
    }

    /// <summary>
    /// 當狀態列的通訊旗標設為ture、但狀態欄中的連續通訊監視器的狀態是關時的進行的設定。
    /// </summary>
    public override void ContinuingCommunicationFlagIsCleared()
    {
      // Restores everything that ContinuingCommunicationFlagIsSet locked.
      this.ckAutoDetect.Enabled = true;
      this.btnWriteToDriver_Gain.Enabled = this.btnWriteToDriver_Notch.Enabled = this.btnUpload.Enabled = true;
    }


    /// <summary>
    /// 進入當使用者想關閉自動增益調整操作畫面時。
    /// </summary>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);
      // Set after base, which raises FormClosing, so a handler's request to cancel is overridden
      // and the form always closes.
      e.Cancel = false;
    }

    /// <summary>
    /// 當此自動增益調整操作畫面被關閉時。設定相關資訊。
    /// </summary>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);
      // Unchecking raises ckAutoDetect_CheckedChanged. If auto-detect was started, its off branch
      // sends the stop write to the drive and runs the upload handler.
      if (this.ckAutoDetect.Checked)
      {
        this.ckAutoDetect.Checked = false;
      }
    }
    #region 通訊帶寬
    /// <summary>
    /// 當通訊帶寬輸入框失去焦點時。如果使用者有輸入資料，則將資料寫入ntbBandwidth數值文字輸入框控制項，否則填補100。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void ntbBandwidth_Leave(object sender, EventArgs e)
    {
      // A non-empty entry is rewritten as a plain integer, so "0080" becomes "80". An empty box
      // gets 100.
      if (this.ntbBandwidth.Text != "")
      {
        this.ntbBandwidth.Text = int.Parse(this.ntbBandwidth.Text).ToString();
      }
      else
      {
        this.ntbBandwidth.Text = "100";
      } // end of if
    }
    #endregion

    #region 慣量比
    /// <summary>
    /// 當慣量比輸入框失去焦點時。如果使用者有輸入資料，則將資料寫入ftbInertiaRatio浮點數輸入框控制項，否則填補4。
    /// 輸入的資料無法轉成數字時，顯示警告訊息。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void ftbInertiaRatio_Leave(object sender, EventArgs e)
    {
      if (this.ftbInertiaRatio.Text != "")
      {
        double lfInertia;
        // A valid number is parsed and printed back with the current culture; for example, "4.50"
        // becomes "4.5".
        if (double.TryParse(this.ftbInertiaRatio.Text, out lfInertia))
        {
          this.ftbInertiaRatio.Text = lfInertia.ToString();
        }
        else
        {
          // On bad input, focus goes back to the box and manualInertiaRatio keeps its previous
          // value, because the method returns before the last line.
          MessageBox.Show(this, GlobalVariable.MessageString[58], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          this.ftbInertiaRatio.Focus();
          return;
        }
      }
      else
      {
        this.ftbInertiaRatio.Text = "4";
      } // end of if
      // Only a valid or defaulted value reaches manualInertiaRatio. Its default "4" matches the
      // empty-box fill.
      this.manualInertiaRatio = this.ftbInertiaRatio.Text;
    }
    #endregion

    /// <summary>
    /// 當自動偵測功能核取方塊的狀態改變時。進行必要的處理。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void ckAutoDetect_CheckedChanged(object sender, EventArgs e)
    {
      // Auto-detect cannot be turned on while chkActivate is checked. Setting Checked to false
      // re-enters this handler, which finds the box already false and returns again.
      if (this.chkActivate.Checked)
      {
        this.ckAutoDetect.Checked = false;
        return;
      } // end of if
      if (this.ckAutoDetect.Checked)
      {
        #region 開啟自動偵測功能
                // Waits for the shared asynchronous operation so the reads and the write below do
                // not overlap it.
                if (GlobalVariable.AsyncResult != null && !GlobalVariable.AsyncResult.IsCompleted)
                {
                    GlobalVariable.AsyncResult.AsyncWaitHandle.WaitOne();
                }
        byte[] buffer = new byte[4];
        string strErrMsg;
        int readCount = 0;
        // Reads the drive value at group 0x04, number 0x11 until it is a recognized state.
        while (true)
        { // 取得PB_17
          if (!Communication.DSPtoPC(0x04, 0x11, buffer, 0, 4, out strErrMsg))
          { // 讀取錯誤
            // IsStopTickEvent is raised only while the message box is open and is lowered right
            // after it closes.
            GlobalVariable.IsStopTickEvent = true;
            MessageBox.Show(this, GlobalVariable.MessageString[52] + "==>" + strErrMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            GlobalVariable.IsStopTickEvent = false;
            this.ckAutoDetect.Checked = false;
            return;
          } // end of if
          // Readings "0000" to "0006" are recognized, but only "0000" and "0001" let auto-detect
          // proceed. For example, "0003" has a last digit of at least '2', so it is refused with a
          // warning.
          if (buffer[0] == (byte)'0' && buffer[1] == (byte)'0' &&
              buffer[2] == (byte)'0' && buffer[3] >= (byte)'0' && buffer[3] <= (byte)'6')
          {
            if (buffer[3] >= (byte)'2')
            {
              MessageBox.Show(this, GlobalVariable.MessageString[53], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              this.ckAutoDetect.Checked = false;
              return;
            } // end of if
            break;
          } // end of if
          // Because && binds tighter than ||, this accepts exactly the two whole readings "0075"
          // and "00E8".
          if (buffer[0] == (byte)'0' && buffer[1] == (byte)'0' &&
              buffer[2] == (byte)'7' && buffer[3] == (byte)'5'
              || buffer[0] == (byte)'0' && buffer[1] == (byte)'0' &&
              buffer[2] == (byte)'E' && buffer[3] == (byte)'8')
          {
            break;
          } // end of if
          // readCount counts only unrecognized readings, and a failed read leaves at once, so the
          // loop ends after at most three reads.
          if (++readCount >= 3)
          { // 讀回3次都不是可辨認的狀態
            GlobalVariable.IsStopTickEvent = true;
            MessageBox.Show(this, GlobalVariable.MessageString[52], GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            GlobalVariable.IsStopTickEvent = false;
            this.ckAutoDetect.Checked = false;
            return;
          } // end of if
        } // end of while
            #region 設定PA05=5757，開啟自動偵測功能
            // Sends the four bytes to group 0x07, number 0x31. The off branch sends the same bytes
            // to number 0x36.
            byte[] autoTunningBuffer = new byte[] { 0x35, 0x37, 0x35, 0x37 };
            if (!Communication.PCtoDSP(0x07, 0x31, autoTunningBuffer, 0, 4, out strErrMsg))
            {
              GlobalVariable.IsStopTickEvent = true;
              MessageBox.Show(this, GlobalVariable.MessageString[52] + "==>" + strErrMsg, GlobalVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              GlobalVariable.IsStopTickEvent = false;
              this.ckAutoDetect.Checked = false;
              return;
            } // end of if
            // Auto-detect is marked active only after the write succeeds. bAutoDectect gates the
            // off branch, continuous communication is switched on, the panel opens and timer1
            // starts.
            bAutoDectect = true;
            GlobalVariable.MainForm.ContinuingCommunicationFlag = true;
            panelAutoDetect.Enabled = true;
            this.labPromptMsg.Text = GlobalVariable.MessageString[72];//自動偵測不平順，必須重新啟動自動調整!!
            timer1.Start();

            #endregion
        #endregion
      }
      else
      {
        #region 關閉自動偵測功能
        // Runs the stop sequence only if auto-detect was actually started, so unchecking after a
        // failed start sends nothing.
        if (bAutoDectect)
        {
                // This branch waits on the form's own asyncResult, not the GlobalVariable one used
                // when enabling.
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
          string strErrMsg;
          byte[] autoTunningBuffer = new byte[] { 0x35, 0x37, 0x35, 0x37 };
          // If the write fails, the error is shown and the thread pauses one second, but
          // CloseAutoDectect and the upload still run, so the screen always leaves auto-detect
          // mode.
          if (!Communication.PCtoDSP(0x07, 0x36, autoTunningBuffer, 0, 4,out strErrMsg))
          {
              this.ConnectingFailed(strErrMsg);
              System.Threading.Thread.Sleep(1000);
          } // end of if
          this.CloseAutoDectect();
          // The upload handler is called directly with a null sender, so it must not rely on
          // sender.
          this.btnUpload_Click(null, EventArgs.Empty);
        } // end of if 
        #endregion
      } // end of if
    }

    /// <summary>
    /// 當輸入文字盒發生驗證事件時。作必要的處理。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void Input_Validating(object sender, CancelEventArgs e)
    {
      // The cast means this handler must be attached only to NumericalTextBox controls.
      NumericalTextBox ntb = (NumericalTextBox)sender;
      long lfInput;
      // Parsed as long, and both bounds are inclusive. For example, with MinValue 1 and MaxValue
      // 100, 100 passes and 101 shows the range "(1-100)".
      if (long.TryParse(ntb.Text, out lfInput))
      {
        if (lfInput >= ntb.MinValue && lfInput <= ntb.MaxValue)
        {
          this.errorProvider1.SetError(ntb, "");
          // Valid text is normalized ("007" becomes "7"), and any earlier error icon is cleared.
          ntb.Text = lfInput.ToString();
        }
        else
        {
          this.errorProvider1.SetError(ntb, GlobalVariable.MessageString[30] + "(" + ntb.MinValue + "-" + ntb.MaxValue + ")");
          // Cancel keeps focus in the box until the entry is fixed.
          e.Cancel = true;
        }
      }
      else
      {
        this.errorProvider1.SetError(ntb, GlobalVariable.MessageString[51]);
        e.Cancel = true;
      }
    }

    /// <summary>
    /// 啟動伺服馬達按鈕的事件處理函式。
    /// 由上位電腦設定PB31=00H，結束自動調整模式或手動試運轉模式，伺服馬達進入任何操作都為禁止的狀態(須讓馬達不受任何運轉命令的影響)。(但  DI 訊號可由硬體實行)
    /// 啟動: 輸出『啟動伺服』訊號到伺服驅動器(PB31= 01*H)，伺服驅動器回覆上位電腦驅動器狀態參數PB30，此時，應啟動馬達運轉。另外，驅動器狀態參數
    /// 回覆:00→代表驅動器目前是關閉伺服的狀態。01→代表驅動器目前是啟動伺服的狀態。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnServoOn_Click(object sender, EventArgs e)
    {
            // Waits on the form's asyncResult before writing.
            if (asyncResult != null && !asyncResult.IsCompleted)
            {
                asyncResult.AsyncWaitHandle.WaitOne();
            }
      // The button text decides the command. When it shows strServoOn, "0001" is sent to turn the
      // servo on; otherwise "0000" turns it off.
      bool bServoOn = this.btnServoOn.Text == this.strServoOn;
      byte[] servoBuf = new byte[4];
      servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
      string errMsg;
      if (bServoOn)
      {
        servoBuf[3] = (byte)'1';
      }
      else
      {
        servoBuf[3] = (byte)'0';
      } // end of if
      if (Communication.PCtoDSP(0x7, 0x33, servoBuf, 0, 4, out errMsg))
      {
        // The UI changes only after the drive accepts the command. On failure the button keeps its
        // text, so the next click repeats the same command.
        if (bServoOn)
        {
          this.btnServoOn.Text = this.strServoOff;
          this.btnServoOn.Image = this.bmpStop;
          // While the servo is on, jog and start are available, and the download button and motion
          // inputs are locked so those settings cannot be changed.
          this.btnForwardJog.Enabled = this.btnReverseJog.Enabled = this.btnStartPosition.Enabled = true;
          this.btnDownload.Enabled = false;
          this.ntbAccTime.Enabled = this.ntbDecTime.Enabled = this.ntbSCurveTime.Enabled = this.ntbJogSpeed.Enabled = false;
        }
        else
        {
          this.btnServoOn.Text = this.strServoOn;
          this.btnServoOn.Image = this.bmpStart;
          // Turning off clears bJogging, resets positioning through InitialPositionParameter and
          // resets the start button. Servo On stays disabled until btnDownload_Click succeeds
          // again.
          this.bJogging = false;
          this.InitialPositionParameter();
          this.btnForwardJog.Enabled = this.btnReverseJog.Enabled = this.btnStartPosition.Enabled = false;
          this.btnPosition1.Enabled = this.btnPosition2.Enabled = this.ntbTimeCycle.Enabled = true;
          this.btnStartPosition.Text = this.strStartup;
          this.btnStartPosition.Image = this.bmpStart;
          this.btnDownload.Enabled = true;
          this.btnServoOn.Enabled = false;
          this.ntbAccTime.Enabled = this.ntbDecTime.Enabled = this.ntbSCurveTime.Enabled = this.ntbJogSpeed.Enabled = true;
        } // end of if
      }
      else
      {
        this.ConnectingFailed(errMsg);
      } // end of if
    }

    /// <summary>
    /// 下載按鈕的事件處理函式。
    /// 由上位電腦傳送加速時間、減速時間、S曲線時間、JOG速度與響應等級給伺服驅動器，當有任一參數傳送錯誤，中斷下載過程並提示給客戶。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnDownload_Click(object sender, EventArgs e)
    {
            if (asyncResult != null && !asyncResult.IsCompleted)
            {
                asyncResult.AsyncWaitHandle.WaitOne();
            }
      // Each value is sent as four ASCII uppercase hex digits; for example, an acceleration time
      // of 200 goes out as "00C8".
      byte[] tmpBuf = new byte[4];
      string hexString;
      string errMsg;
      int index;
      int accTime = int.Parse(this.ntbAccTime.Text);
      hexString = accTime.ToString("X4");
      for (index = 0; index < tmpBuf.Length; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      // Writes run in order, all in group 0x07: acceleration to 0x41, deceleration to 0x42,
      // S-curve to 0x43, jog speed to 0x32 and response level to 0x35. The first failure is
      // reported and stops the sequence, leaving later values unsent.
      if (!Communication.PCtoDSP(0x07, 0x41, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      int decTime = int.Parse(this.ntbDecTime.Text);
      hexString = decTime.ToString("X4");
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x42, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      int sCurveTime = int.Parse(this.ntbSCurveTime.Text);
      hexString = sCurveTime.ToString("X4");
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x43, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      int jogSpeed = int.Parse(this.ntbJogSpeed.Text);
      hexString = jogSpeed.ToString("X4");
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x32, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      // The response level is the 1-based position in cbRespond, so index 5 sends "0006".
      hexString = (this.cbRespond.SelectedIndex + 1).ToString("X4");
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x35, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end if
      // Servo On is enabled only after all five writes succeed.
      this.btnServoOn.Enabled = true;
    }

    /// <summary>
    /// 向左JOG按鈕的滑鼠按下事件處理函式。
    /// 如果沒有JOG中，由上位電腦輸出向左'JOG運轉'的訊號給伺服驅動器(PB31= 03*H)。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnForwardJog_MouseDown(object sender, MouseEventArgs e)
    {
      // Starts a forward jog with "0003" while the button is held. bJogging is set only if the
      // drive accepts it, so the release handler knows whether a stop is needed.
      if (!this.bJogging)
      {
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
        string errMsg;
        byte[] servoBuf = new byte[4];
        servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
        servoBuf[3] = (byte)'3';
        if (Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.bJogging = true;
        }
        else
        {
          this.ConnectingFailed(errMsg);
        } // end of if
      } // end of if
    }

    /// <summary>
    /// 向左JOG按鈕的點選事件處理函式。
    /// 如果沒有JOG中，由上位電腦輸出向左'JOG運轉'的訊號給伺服驅動器(PB31= 03*H)，再輸出停止JOG運轉的訊號(PB31= 01*H)。           
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnForwardJog_Click(object sender, EventArgs e)
    {
      // If MouseDown has already started a jog, bJogging is true and this does nothing. Otherwise
      // the jog and stop values are sent back to back, and bJogging is not touched because the
      // stop comes in the same call.
      if (!this.bJogging)
      {
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
        string errMsg;
        byte[] servoBuf = new byte[4];
        servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
        servoBuf[3] = (byte)'3';
        if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.ConnectingFailed(errMsg);
          return;
        } // end if
        servoBuf[3] = (byte)'1';
        if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.ConnectingFailed(errMsg);
          return;
        } // end if
      } // end if
    }

    /// <summary>
    /// 向右JOG按鈕的滑鼠按下事件處理函式。
    /// 如果沒有JOG中，由上位電腦輸出向右'JOG運轉'的訊號給伺服驅動器(PB31= 05*H)。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnReverseJog_MouseDown(object sender, MouseEventArgs e)
    {
      // Same as the forward MouseDown handler but with "0005".
      if (!this.bJogging)
      {
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
        string errMsg;
        byte[] servoBuf = new byte[4];
        servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
        servoBuf[3] = (byte)'5';
        if (Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.bJogging = true;
        }
        else
        {
          this.ConnectingFailed(errMsg);
        } // end of if
      } // end of if      
    }

    /// <summary>
    /// 向右JOG按鈕的點選事件處理函式。
    /// 如果沒有JOG中，由上位電腦輸出向右'JOG運轉'的訊號給伺服驅動器(PB31= 05*H)，再輸出停止JOG運轉的訊號(PB31= 01*H)。           
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnReverseJog_Click(object sender, EventArgs e)
    {
      // Same as the forward Click handler but with "0005"; it acts only when no jog is running.
      if (!this.bJogging)
      {
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
        string errMsg;
        byte[] servoBuf = new byte[4];
        servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
        servoBuf[3] = (byte)'5';
        if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.ConnectingFailed(errMsg);
          return;
        } // end if
        servoBuf[3] = (byte)'1';
        if (!Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.ConnectingFailed(errMsg);
          return;
        } // end if
      } // end if      
    }

    /// <summary>
    /// JOG按鈕的滑鼠抬起事件處理函式。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnJog_MouseUp(object sender, MouseEventArgs e)
    {
      // MouseUp and MouseCaptureChanged share the stop logic. When both fire, the second finds
      // bJogging false and sends nothing, unless the first stop failed.
      this.btnJog_MouseCaptureChanged(sender, EventArgs.Empty);
    }

    /// <summary>
    /// JOG按鈕的滑鼠抓取消事件處理函式。
    /// 如果有JOG中，由上位電腦輸出'停止JOG運轉'的訊號給伺服驅動器(PB31= 01*H)。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnJog_MouseCaptureChanged(object sender, EventArgs e)
    {
      // Sends "0001" only while a jog is running. bJogging is cleared only on success, so a failed
      // stop leaves it set and the next release tries again.
      if (this.bJogging)
      {
                if (asyncResult != null && !asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.WaitOne();
                }
        string errMsg;
        byte[] servoBuf = new byte[4];
        servoBuf[0] = servoBuf[1] = servoBuf[2] = (byte)'0';
        servoBuf[3] = (byte)'1';
        if (Communication.PCtoDSP(0x07, 0x33, servoBuf, 0, 4, out errMsg))
        {
          this.bJogging = false;
        }
        else
        {
          this.ConnectingFailed(errMsg);
        } // end of if
      } // end if
    }

    /// <summary>
    /// 啟動(停止)按鈕的事件處理函式。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnStartPosition_Click(object sender, EventArgs e)
    {
      // All the work is done in btnStartPositionDoClick.
      this.btnStartPositionDoClick();
    }

    /// <summary>
    /// 定位點1按鈕的事件處理函式。將目前位置的圈數與脈波數傳送給伺服驅動器，並記錄為定位點1。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnPosition1_Click(object sender, EventArgs e)
    {
      // Waits on the form's asyncResult so the two writes below do not overlap it.
      if (asyncResult != null && !asyncResult.IsCompleted)
      {
        asyncResult.AsyncWaitHandle.WaitOne();
      }
      byte[] tmpBuf = new byte[4];
      string errMsg;
      // The current rotation count is sent to number 0x45 and the pulse count to 0x44; point 2
      // uses 0x47 and 0x46.
      int rotation = int.Parse(this.labCurrentPositionRotation.Text);
      string hexString = rotation.ToString("X4");
      // Keeping the last four hex digits sends the low 16 bits. For example, -2 formats as
      // "FFFFFFFE" and goes out as "FFFE", and 70000 formats as "11170" and goes out as "1170".
      hexString = hexString.Substring(hexString.Length - 4, 4);
      int index;
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x45, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      int pulse = int.Parse(this.labCurrentPositionPulse.Text);
      hexString = pulse.ToString("X4");
      hexString = hexString.Substring(hexString.Length - 4, 4);
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x44, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      // The point labels and prePulse1 are updated only after both writes succeed. prePulse1 holds
      // the full parsed pulse, not the 16-bit form that was sent.
      this.labPositionRotation1.Text = this.labCurrentPositionRotation.Text;
      this.labPositionPulse1.Text = this.labCurrentPositionPulse.Text;
      this.prePulse1 = pulse;
    }

    /// <summary>
    /// 定位點2按鈕的事件處理函式。將目前位置的圈數與脈波數傳送給伺服驅動器，並記錄為定位點2。
    /// </summary>
    /// <param name="sender">觸發此事件的物件。</param>
    /// <param name="e">傳遞e參數的相關資訊。</param>
    private void btnPosition2_Click(object sender, EventArgs e)
    {
      if (asyncResult != null && !asyncResult.IsCompleted)
      {
        asyncResult.AsyncWaitHandle.WaitOne();
      }
      byte[] tmpBuf = new byte[4];
      string errMsg;
      // Mirrors btnPosition1_Click, using numbers 0x47 and 0x46 and the point-2 labels.
      int rotation = int.Parse(this.labCurrentPositionRotation.Text);
      string hexString = rotation.ToString("X4");
      // The same low-16-bit truncation as for point 1 applies; for example, -2 goes out as "FFFE".
      hexString = hexString.Substring(hexString.Length - 4, 4);
      int index;
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x47, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      int pulse = int.Parse(this.labCurrentPositionPulse.Text);
      hexString = pulse.ToString("X4");
      hexString = hexString.Substring(hexString.Length - 4, 4);
      for (index = 0; index < 4; index++)
      {
        tmpBuf[index] = (byte)hexString[index];
      } // end of for
      if (!Communication.PCtoDSP(0x07, 0x46, tmpBuf, 0, 4, out errMsg))
      {
        this.ConnectingFailed(errMsg);
        return;
      } // end of if
      this.labPositionRotation2.Text = this.labCurrentPositionRotation.Text;
      this.labPositionPulse2.Text = this.labCurrentPositionPulse.Text;
      // prePulse2 likewise keeps the full pulse value rather than the truncated one.
      this.prePulse2 = pulse;
    }
    }
}
