/*
 * Declares the fields of a servo-drive auto gain tuning dialog and its cleanup routine. The fields
 * include Windows Forms controls: group boxes, labels, numeric text boxes, combo boxes, buttons,
 * panels and two timers. They also hold runtime state for jogging, positioning, start-up and
 * auto-detection, an asynchronous communication handle, and two bitmaps. Dispose runs only when
 * the form is torn down. When called with disposing true, it releases the component container and
 * the two bitmaps, then always hands off to the base FunctionForm disposal.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EUControl;

namespace GalvoNor.FunctionDlg
{
	/// <summary>
	/// Summary description for AutoGainTuningForm.
	/// </summary>
	internal partial class AutoGainTuningForm : FunctionForm
	{
		#region Windows Form Designer
		/// <summary>
		/// Container for non-visual components such as the timers; it starts as null and Dispose
		/// only releases it when it has been assigned.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cbRigidHolding;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private EUControl.NumericalTextBox ntbBandwidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox ckAutoDetect;
		private System.Windows.Forms.Panel panelAutoDetect;
		private System.Windows.Forms.Button btnServoOn;
		private System.Windows.Forms.Label labAlarm;
		private System.Windows.Forms.GroupBox gbControlParameter;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button btnForwardJog;
		private System.Windows.Forms.Button btnReverseJog;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button btnPosition1;
		private System.Windows.Forms.Label labPositionPulse2;
		private System.Windows.Forms.Label labPositionRotation2;
		private System.Windows.Forms.Button btnPosition2;
		private System.Windows.Forms.Label labPositionPulse1;
		private System.Windows.Forms.Label labPositionRotation1;
		private System.Windows.Forms.Label label23;
		private EUControl.NumericalTextBox ntbTimeCycle;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnStartPosition;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Label labCurrentPositionPulse;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Label labCurrentPositionRotation;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox tbEstInertiaRatio;
		private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Button btnCompute;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Panel panel17;
		private System.Windows.Forms.Panel panel16;
		private System.Windows.Forms.Panel panel15;
		private System.Windows.Forms.Panel panel14;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Panel panel18;
		private System.Windows.Forms.Panel panel19;
		private System.Windows.Forms.Button btnWriteToDriver_Gain;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Panel panel21;
		private System.Windows.Forms.Panel panel20;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label labPB06;
		private System.Windows.Forms.Panel panel22;
		private System.Windows.Forms.Panel panel27;
		private System.Windows.Forms.Label labPB03;
		private System.Windows.Forms.Panel panel26;
		private System.Windows.Forms.Label labPB09;
		private System.Windows.Forms.Panel panel25;
		private System.Windows.Forms.Label labPB08;
		private System.Windows.Forms.Panel panel24;
		private System.Windows.Forms.Label labPB05;
		private System.Windows.Forms.Panel panel23;
		private System.Windows.Forms.Label labPB07;
		private EUControl.NumericalTextBox ntbPB03;
		private EUControl.NumericalTextBox ntbPB09;
		private EUControl.NumericalTextBox ntbPB08;
		private EUControl.NumericalTextBox ntbPB05;
		private EUControl.NumericalTextBox ntbPB07;
		private EUControl.NumericalTextBox ntbPB06;
		/// <summary>
		/// This is the only FloatNumericalTextBox among the fields; every other numeric input here
		/// is an EUControl.NumericalTextBox, so code reading it should treat its value as a
		/// floating-point type.
		/// </summary>
		private EUControl.FloatNumericalTextBox ftbInertiaRatio;
		private System.Windows.Forms.Panel panel28;
		private System.Windows.Forms.Label labPromptMsg;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Panel panel49;
		private System.Windows.Forms.Panel panel43;
		private System.Windows.Forms.Label labPB22;
		private System.Windows.Forms.Panel panel42;
		private System.Windows.Forms.Label labPB21;
		private System.Windows.Forms.Panel panel41;
		private System.Windows.Forms.Label labPB02;
		private System.Windows.Forms.Panel panel40;
		private System.Windows.Forms.Label labPB01;
		private System.Windows.Forms.Panel panel39;
		private EUControl.NumericalTextBox ntbPB22;
		private EUControl.NumericalTextBox ntbPB21;
		private EUControl.NumericalTextBox ntbPB02;
		private EUControl.NumericalTextBox ntbPB01;
		private System.Windows.Forms.Panel panel33;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Panel panel32;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Panel panel31;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Panel panel30;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox tbEstBandwidth;
		private System.Windows.Forms.Panel panel29;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Button btnWriteToDriver_Notch;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.ComboBox cbRespond;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel34;
		private System.Windows.Forms.Label label15;
		private EUControl.NumericalTextBox ntbJogSpeed;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Panel panel35;
		private System.Windows.Forms.Label label13;
		private EUControl.NumericalTextBox ntbSCurveTime;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Panel panel36;
		private System.Windows.Forms.Label label11;
		private EUControl.NumericalTextBox ntbDecTime;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Panel panel37;
		private System.Windows.Forms.Label label9;
		private EUControl.NumericalTextBox ntbAccTime;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel panelBase;
		private System.Windows.Forms.CheckBox chkActivate;
		private System.Windows.Forms.Panel panelWorkArea;
		private System.Windows.Forms.Panel panelActivate;
		private System.Windows.Forms.Panel panel44;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panelCenter;
		private System.Windows.Forms.Panel panelPa03;
		private System.Windows.Forms.Panel panel48;
		private System.Windows.Forms.Button comPa03;
		private System.Windows.Forms.Panel panel46;
		private System.Windows.Forms.Label captionPa03;
		private System.Windows.Forms.Panel panel38;
		private System.Windows.Forms.Panel panelBottom;
		/// <summary>
		/// Top and bottom panels complete the set of container panels (panelBase, panelWorkArea,
		/// panelCenter) that group the controls declared above.
		/// </summary>
		private System.Windows.Forms.Panel panelTop;		

		private System.Windows.Forms.Label labServoStatus;
		private System.Windows.Forms.Label labTunningMode;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Panel panelPb06;
		private System.Windows.Forms.Panel panel51;
		private System.Windows.Forms.Button comPb06;
		private System.Windows.Forms.Panel panel53;
		private System.Windows.Forms.Label captionPb06;
		private System.Windows.Forms.Panel panelPbs;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.Panel panel58;
		private System.Windows.Forms.Panel panel59;
		private System.Windows.Forms.Label dspPb08;
		private System.Windows.Forms.Panel panel60;
		private System.Windows.Forms.Label captionPb08;
		private System.Windows.Forms.Panel panel55;
		private System.Windows.Forms.Panel panel57;
		private System.Windows.Forms.Label dspPb07;
		private System.Windows.Forms.Panel panel56;
		private System.Windows.Forms.Label captionPb07;
		private System.Windows.Forms.Panel panel52;
		private System.Windows.Forms.Label dspPb06;
		private System.Windows.Forms.Panel panel61;
		private System.Windows.Forms.Panel panel62;
		private System.Windows.Forms.Label dspPb09;
		private System.Windows.Forms.Panel panel63;
		private System.Windows.Forms.Label captionPb09;
		
		private System.Windows.Forms.Panel panel67;
		private System.Windows.Forms.Panel panel68;
		private System.Windows.Forms.Button comDefault;
		private System.Windows.Forms.Panel panel69;
		private System.Windows.Forms.Label label49;

		private System.Windows.Forms.Panel panel64;
		private System.Windows.Forms.Panel panel65;
		private System.Windows.Forms.Button comPbs;
		private System.Windows.Forms.Panel panel66;
		private System.Windows.Forms.Label label47;
		/// <summary>
		/// Second timer on the form, separate from timer1, so the two can tick at independent
		/// intervals.
		/// </summary>
		private System.Windows.Forms.Timer timerServoStatus;
		private EUControl.NumericalTextBox texPb09Input;
		private EUControl.NumericalTextBox texPb08Input;
		private EUControl.NumericalTextBox texPb07Input;
		private System.Windows.Forms.Label texPa03Input;
		private EUControl.NumericalTextBox texPb06Input;
		/// <summary>
		/// Combo box and button declared as a pair; the combo holds the choice and the button is
		/// the separate control that acts on it.
		/// </summary>
		private System.Windows.Forms.ComboBox comboAutoManualSwitch;
		private System.Windows.Forms.Button comAutoManualSwitch;
		private System.Windows.Forms.ComboBox comboPa03;

		#endregion	//  Form Designer

		#region	变量定义
		private ServoStatus				servoStatus;						// 驱动器状态
		/// <summary>
		/// Start and stop images owned by this form; Dispose releases both, so they must not be
		/// shared with another object that still uses them afterwards.
		/// </summary>
		private Bitmap					bmpStart;
		private Bitmap					bmpStop;
		/// <summary>
		/// Flag for the auto-detect state; ckAutoDetect and panelAutoDetect are the related
		/// controls.
		/// </summary>
		private bool					bAutoDectect;
		private bool					bJogging;							// JOG运转中
		private bool					bStartup;							// 起动
	
		/// <summary>
		/// Plain int counter; its default value is 0 until assigned.
		/// </summary>
		private int						uploadTime;
		/// <summary>
		/// Two stored pulse counts; they default to 0, so any comparison with a new reading starts
		/// from zero until they are first set.
		/// </summary>
		private int						prePulse1;
		private int						prePulse2;
		private bool					bPositioning;						// 电机定位中
		/// <summary>
		/// When true, the work table setup must be redone before positioning continues, per its
		/// inline comment; it defaults to false.
		/// </summary>
		private bool					bRestartPosition;					// 是否需要重新设置工作台
		private int						sleepTime;							// 两次定位之间的停顿时间(ms)
		/// <summary>
		/// Defaults to false; together with bPositioning it separates a move in progress from a
		/// move that has completed.
		/// </summary>
		private bool					bPositionFinished;
		/// <summary>
		/// Defaults to false; the name ties it to the cbRespond combo box declared above.
		/// </summary>
		private bool					bRespondSelectedChanged;
        /// <summary>
        /// Delegate type declared on MainForm; a delegate like this can be started with
        /// BeginInvoke, which yields an IAsyncResult of the kind held in asyncResult.
        /// </summary>
        private MainForm.StartCommunicationDelegate startCommunicationDelegate;
        private System.IAsyncResult asyncResult;	//同步接口

		/// <summary>
		/// Array of strings, null until assigned; indexing it before assignment throws
		/// NullReferenceException.
		/// </summary>
		private string[]				showParameter;
		/// <summary>
		/// Holds error text as a string field, so a message can be set in one method and read in
		/// another.
		/// </summary>
		private string					errMsg;

		/// <summary>
		/// Arrays of controls let one loop handle a group of text boxes or labels instead of naming
		/// each field; both stay null until an array is built.
		/// </summary>
		private NumericalTextBox[]		ntbComputeResults;
		private Label[]					labDriverValues;

		#endregion	//  公共変数

		#region 资源回收
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed resources are released only on the explicit disposing path; when called with
			// false, nothing here touches other managed objects, since they may already have been
			// finalized.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// A second disposing check follows the first, so the bitmaps are handled in their own
			// block after the component container.
			if ( disposing )
			{
				// Any exception from disposing the bitmaps is caught and ignored, so disposal
				// always goes on to base.Dispose. For example, if bmpStart was never created, the
				// NullReferenceException stops this block but not the rest of Dispose.
				try
				{
					bmpStart.Dispose();
					bmpStop.Dispose();
				}
				catch(Exception)
				{
				}
			}

			// Called last and unconditionally, so FunctionForm and Form still release their own
			// handles and controls on both the disposing and finalizer paths.
			base.Dispose( disposing );
		}
		#endregion	// 资源回收
	}

}
