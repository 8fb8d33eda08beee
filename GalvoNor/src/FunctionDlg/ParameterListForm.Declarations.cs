/*
 * Declares the state of the servo parameter list form and how it is released. Constants fix the
 * count of parameter groups: four normal groups plus two blocks of hidden ones. The rest are
 * designer controls, one Parameter array per category, view state and print state. The
 * communication channel is held as a type, a delegate, the pending IAsyncResult and the server's
 * error text. Dispose frees the designer container and then both print dialogs before calling the
 * base class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GalvoNor.FunctionDlg
{
    /// <summary>
    /// 参数列表窗体，用于列出伺服驱动器的当前参数值，
    /// 可以在该窗体下读取、写入、
    /// 通讯比较和打印参数.
    /// </summary>
    internal partial class ParameterListForm : FunctionForm
    {
        #region Declarations(变量和常量步骤)
        private const int NormalParameterGroupNumber = 4 ;
        private const int HideParameterGroupNumber_1 = 1 ;
        private const int HideParameterGroupNumber_2 = 3 ;
        /// <summary>
        /// Sums to 8 (4 + 1 + 3), so a group index covering every normal and hidden group runs from
        /// 0 to 7. Changing any of the three counts above changes this total.
        /// </summary>
        private const int TotalParameterGroupNumber = NormalParameterGroupNumber + HideParameterGroupNumber_1 + HideParameterGroupNumber_2 ;

        #region ==== 控件 ====
        /// <summary>
        /// The designer's container, which Dispose releases first. It may stay null if the designer
        /// never creates it, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbOpenParameterFile;
        private System.Windows.Forms.ToolStripButton tbSaveParameterFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbReadAllParameter;
        private System.Windows.Forms.ToolStripButton tbWriteParameters;
        private System.Windows.Forms.ToolStripButton tbCompareParameter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbPrintAllParameter;
        private System.Windows.Forms.ToolStripButton tbPreviewPrintAllParameter;
        private System.Windows.Forms.ToolStripButton tbPrintDifferentParameter;
        private System.Windows.Forms.ToolStripButton tbPreviewPrintDifferentParameter;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbGroup;
        private System.Windows.Forms.CheckBox ckSmallHelper;
        /// <summary>
        /// The grid that shows the parameter rows. Its type comes from the SDAControl library
        /// rather than from System.Windows.Forms.
        /// </summary>
        private SDAControl.ExcelTable excelTable1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnReadAllParameter;
        private System.Windows.Forms.Button btnWriteSingleParameter;
        private System.Windows.Forms.Button btnWriteParameters;
        private System.Windows.Forms.Button btnRefreshInitialValue;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox tbOpenFileMessage;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox tbCompareMessage;
        /// <summary>
        /// This and printPreviewDialog1 are disposed explicitly in Dispose, apart from the
        /// components container.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handlers can touch the
        /// controls declared here without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripButton tbNewParameterFile;
        #endregion

		/// <summary>
        /// PrintDocument
        /// </summary>
        private static PrintDocument PrintDocument;

		// 通讯参数
        private Parameter[] CommunicationParameters;

		#region ==== 引脚参数
		/// <summary>
		/// The I/O pin parameters are wrapped in their own region. Like the other Parameter arrays,
		/// the field starts out null until it is assigned.
		/// </summary>
		private Parameter[] IOPinParameters;
		#endregion

		// 速度模式
		private Parameter[] VelocityParameters;

		// 转矩模式
		private Parameter[] TorqueParameters;

		// 位置模式
		private Parameter[] PositionParameters;
		
		// 抑制模式
		private Parameter[] SuppressParameters;

		// 增益调整
		private Parameter[] GainParameters;

		// 监视参数
		private Parameter[] MonitorParameters;

		// 其它参数
		private Parameter[] OtherParameters;
		
		/// <summary>
        /// 当前参数组的索引号
        /// </summary>
        private int curParGroupIndex;

		/// <summary>
        /// 当前是否装入了参数文件
        /// </summary>
        private bool hasParameterFile;

        /// <summary>
        /// 参数listView（控件名为lv，自定义类）每一行高度
        /// </summary>
        private int pa42;

        /// <summary>
        /// 设置参数值面板
        /// </summary>
        private System.Windows.Forms.Panel settingValuePanel;

        /// <summary>
        /// 设置参数值文本框
        /// </summary>
        private ParameterListForm.SetValueTextBox settingValueTextBox;

        /// <summary>
        /// small Helper
        /// </summary>
        private SDAControl.MessagePanel smallHelper ;

        /// <summary>
        /// PopManager
        /// </summary>
        private CustomPopManager.PopManager popManager;

        /// <summary>
        /// infoHeader[0][i] - panelpara[i]
        /// infoHeader[1][i] - panelmoni[i]
        /// </summary>
        private string[][] infoHeader;

        /// <summary>
        /// normalParameterSum
        /// </summary>
        private int normalParameterSum;

        /// <summary>
        /// 若是为真则显示被隐藏的参数1.显示Group4的参数
        /// </summary>
        private bool bShowHideParameter1;

        /// <summary>
        /// 若是为真则显示被隐藏的参数2.显示Group5~Group8的参数
        /// </summary>
        private bool bShowHideParameter2;

        /// <summary>
        /// 当前是是正常打印(false)还是预览打印(true)
        /// </summary>
        private bool bPreviewPrint;

        /// <summary>
        /// 当前正在打印的参数的索引
        /// </summary>
        private int currentPrintParameterIndex;
        #endregion

        #region Methods(方法步骤)

		#region ==== 对象声明周期 ==== 
		
		/// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed objects are not touched, following the standard
            // dispose pattern. The null check covers a form whose designer never created the
            // container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
			
			// Both print dialogs are disposed with no null check. They must therefore have been
			// created before Dispose runs with disposing set to true, or this block throws.
			if (disposing)
			{
				// 释放printDialog1占用的内存空间
				printDialog1.Dispose();
				
				// 释放printPreviewDialog1占用的内存空间
				printPreviewDialog1.Dispose();
			}
			
            // The base Form is disposed last, so its handle and child controls are released only
            // after this form's own resources are gone.
            base.Dispose(disposing);
        }

        #endregion

        #region ==== 通讯数据通道 ====

        /// <summary>
        /// 通讯方式
        /// </summary>
        private CommunicationType communicationType ;

        /// <summary>
        /// 用于监测设备运行时必读参数的通讯委托
        /// </summary>
        private ParameterCommunicationDelegate parameterCommunicationDelegate ;

        /// <summary>
        /// 操作的异步结果
        /// </summary>
        private IAsyncResult asyncResult ;

        /// <summary>
        /// 通讯服务器返回的错误信息
        /// </summary>
        private string errMsg ;

		#endregion

        #endregion
    }
}
