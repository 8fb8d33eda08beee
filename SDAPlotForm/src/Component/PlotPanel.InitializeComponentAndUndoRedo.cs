/*
 * Builds the control's two context menus, wires its mouse, paint and key events, and defines the
 * helper types the panel uses: a context menu that remembers which DrawPanel it was opened for, a
 * state bundle, two event-argument classes and an undo/redo manager. The manager keeps fixed-size
 * records in a temporary file, one per saved change, each naming a DrawPanel by its uint
 * identifier plus either a location or a zoom state. Start must run before Save records anything.
 * Undo and Redo move a record index through the file and swap each stored state with the panel's
 * current one, so one slot serves both directions. An exception in the manager's Start, Clear,
 * Save, Undo or Redo disposes it and raises UndoRedoInactive with the exception message.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using EUClass;
using SDAInterface;


namespace SDAPlotForm.Component
{
	public partial class PlotPanel : UserControl, ILanguage
	{
		// ==============================================================
		// ----- InitializeComponent() -----


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LineContextMenu = new PlotPanel.DrawPanelContextMenuTrip(this.components);
			this.lineColorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lineStyleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.lineWidthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.DataCursorContextMenu = new PlotPanel.DrawPanelContextMenuTrip(this.components);
			this.dataCursorStyleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.numericLeftBottomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.numericLeftTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.numericRightBottomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.numericRightTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.createNewDataCursorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteCurrentDataCursorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteAllDataCursorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LineContextMenu.SuspendLayout();
			this.DataCursorContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// LineContextMenu
			// 
			this.LineContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							 this.lineColorMenuItem,
																							 this.lineStyleMenuItem,
																							 this.lineWidthMenuItem});
			this.LineContextMenu.Name = "LineContextMenu";
			this.LineContextMenu.Size = new System.Drawing.Size(128, 70);
			this.LineContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LineContextMenu_Opening);
			// 
			// lineColorMenuItem
			// 
			this.lineColorMenuItem.Name = "lineColorMenuItem";
			this.lineColorMenuItem.Size = new System.Drawing.Size(127, 22);
			this.lineColorMenuItem.Text = "線條顏色...";
			this.lineColorMenuItem.Click += new System.EventHandler(this.LineColorMenuItem_Click);
			// 
			// lineStyleMenuItem
			// 
			this.lineStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									   this.toolStripMenuItem13,
																									   this.toolStripMenuItem14,
																									   this.toolStripMenuItem15,
																									   this.toolStripMenuItem16,
																									   this.toolStripMenuItem17});
			this.lineStyleMenuItem.Name = "lineStyleMenuItem";
			this.lineStyleMenuItem.Size = new System.Drawing.Size(90, 22);
			this.lineStyleMenuItem.Text = "線條樣式";
			this.lineStyleMenuItem.DropDown.AutoSize = false;
			this.lineStyleMenuItem.DropDown.Size = new Size(118, this.lineStyleMenuItem.DropDown.Size.Height);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(65, 22);
			this.toolStripMenuItem13.Tag = DashStyle.Dash;
			this.toolStripMenuItem13.AutoSize = false;
			this.toolStripMenuItem13.Size = new Size(((ToolStripMenuItem)this.toolStripMenuItem13.OwnerItem).DropDown.ClientSize.Width, this.toolStripMenuItem13.Size.Height);
			this.toolStripMenuItem13.Paint += new PaintEventHandler(this.LineStyleMenuItem_Paint);
			this.toolStripMenuItem13.Click += new EventHandler(this.LineStyleMenuItem_Click);
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(65, 22);
			this.toolStripMenuItem14.Tag = DashStyle.DashDot;
			this.toolStripMenuItem14.AutoSize = false;
			this.toolStripMenuItem14.Size = new Size(((ToolStripMenuItem)this.toolStripMenuItem14.OwnerItem).DropDown.ClientSize.Width, this.toolStripMenuItem14.Size.Height);
			this.toolStripMenuItem14.Paint += new PaintEventHandler(this.LineStyleMenuItem_Paint);
			this.toolStripMenuItem14.Click += new EventHandler(this.LineStyleMenuItem_Click);
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(65, 22);
			this.toolStripMenuItem15.Tag = DashStyle.DashDotDot;
			this.toolStripMenuItem15.AutoSize = false;
			this.toolStripMenuItem15.Size = new Size(((ToolStripMenuItem)this.toolStripMenuItem15.OwnerItem).DropDown.ClientSize.Width, this.toolStripMenuItem15.Size.Height);
			this.toolStripMenuItem15.Paint += new PaintEventHandler(this.LineStyleMenuItem_Paint);
			this.toolStripMenuItem15.Click += new EventHandler(this.LineStyleMenuItem_Click);
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(65, 22);
			this.toolStripMenuItem16.Tag = DashStyle.Dot;
			this.toolStripMenuItem16.AutoSize = false;
			this.toolStripMenuItem16.Size = new Size(((ToolStripMenuItem)this.toolStripMenuItem16.OwnerItem).DropDown.ClientSize.Width, this.toolStripMenuItem16.Size.Height);
			this.toolStripMenuItem16.Paint += new PaintEventHandler(this.LineStyleMenuItem_Paint);
			this.toolStripMenuItem16.Click += new EventHandler(this.LineStyleMenuItem_Click);
			// 
			// toolStripMenuItem17
			// 
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(65, 22);
			this.toolStripMenuItem17.Tag = DashStyle.Solid;
			this.toolStripMenuItem17.AutoSize = false;
			this.toolStripMenuItem17.Size = new Size(((ToolStripMenuItem)this.toolStripMenuItem17.OwnerItem).DropDown.ClientSize.Width, this.toolStripMenuItem17.Size.Height);
			this.toolStripMenuItem17.Paint += new PaintEventHandler(this.LineStyleMenuItem_Paint);
			this.toolStripMenuItem17.Click += new EventHandler(this.LineStyleMenuItem_Click);
			// 
			// lineWidthMenuItem
			// 
			this.lineWidthMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									   this.toolStripMenuItem1,
																									   this.toolStripMenuItem2,
																									   this.toolStripMenuItem3,
																									   this.toolStripMenuItem4,
																									   this.toolStripMenuItem5,
																									   this.toolStripMenuItem6,
																									   this.toolStripMenuItem7,
																									   this.toolStripMenuItem8,
																									   this.toolStripMenuItem9,
																									   this.toolStripMenuItem10,
																									   this.toolStripMenuItem11,
																									   this.toolStripMenuItem12});
			this.lineWidthMenuItem.Name = "lineWidthMenuItem";
			this.lineWidthMenuItem.Size = new System.Drawing.Size(127, 22);
			this.lineWidthMenuItem.Text = "線條寬度";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem1.Text = "1";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem2.Text = "2";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem3.Text = "3";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem4.Text = "4";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem5.Text = "5";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem6.Text = "6";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem7.Text = "7";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem8.Text = "8";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem9.Text = "9";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem10.Text = "10";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem11.Text = "11";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(82, 22);
			this.toolStripMenuItem12.Text = "12";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.LineWidthMenuItem_Click);
			// 
			// DataCursorContextMenu
			// 
			this.DataCursorContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								   this.dataCursorStyleMenuItem,
																								   this.createNewDataCursorMenuItem,
																								   this.deleteCurrentDataCursorMenuItem,
																								   this.deleteAllDataCursorMenuItem});
			this.DataCursorContextMenu.Name = "contextMenuStrip1";
			this.DataCursorContextMenu.Size = new System.Drawing.Size(167, 92);
			this.DataCursorContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.DataCursorContextMenu_Opening);
			// 
			// dataCursorStyleMenuItem
			// 
			this.dataCursorStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											 this.numericLeftBottomMenuItem,
																											 this.numericLeftTopMenuItem,
																											 this.numericRightBottomMenuItem,
																											 this.numericRightTopMenuItem});
			this.dataCursorStyleMenuItem.Name = "dataCursorStyleMenuItem";
			this.dataCursorStyleMenuItem.Size = new System.Drawing.Size(166, 22);
			this.dataCursorStyleMenuItem.Text = "資料游標樣式";
			// 
			// numericLeftBottomMenuItem
			// 
			this.numericLeftBottomMenuItem.Name = "numericLeftBottomMenuItem";
			this.numericLeftBottomMenuItem.Size = new System.Drawing.Size(166, 22);
			this.numericLeftBottomMenuItem.Tag = DrawPanel.DataCursorStyle.LeftBottom;
			this.numericLeftBottomMenuItem.Text = "數值顯示在左下角";
			this.numericLeftBottomMenuItem.Click += new System.EventHandler(this.numericLocationMenuItem_Click);
			// 
			// numericLeftTopMenuItem
			// 
			this.numericLeftTopMenuItem.Name = "numericLeftTopMenuItem";
			this.numericLeftTopMenuItem.Size = new System.Drawing.Size(166, 22);
			this.numericLeftTopMenuItem.Tag = DrawPanel.DataCursorStyle.LeftTop;
			this.numericLeftTopMenuItem.Text = "數值顯示在左上角";
			this.numericLeftTopMenuItem.Click += new System.EventHandler(this.numericLocationMenuItem_Click);
			// 
			// numericRightBottomMenuItem
			// 
			this.numericRightBottomMenuItem.Name = "numericRightBottomMenuItem";
			this.numericRightBottomMenuItem.Size = new System.Drawing.Size(166, 22);
			this.numericRightBottomMenuItem.Tag = DrawPanel.DataCursorStyle.RightBottom;
			this.numericRightBottomMenuItem.Text = "數值顯示在右下角";
			this.numericRightBottomMenuItem.Click += new System.EventHandler(this.numericLocationMenuItem_Click);
			// 
			// numericRightTopMenuItem
			// 
			this.numericRightTopMenuItem.Name = "numericRightTopMenuItem";
			this.numericRightTopMenuItem.Size = new System.Drawing.Size(166, 22);
			this.numericRightTopMenuItem.Tag = DrawPanel.DataCursorStyle.RightTop;
			this.numericRightTopMenuItem.Text = "數值顯示在右上角";
			this.numericRightTopMenuItem.Click += new System.EventHandler(this.numericLocationMenuItem_Click);
			// 
			// createNewDataCursorMenuItem
			// 
			this.createNewDataCursorMenuItem.Name = "createNewDataCursorMenuItem";
			this.createNewDataCursorMenuItem.Size = new System.Drawing.Size(166, 22);
			this.createNewDataCursorMenuItem.Text = "建立新的資料游標";
			this.createNewDataCursorMenuItem.Click += new System.EventHandler(this.createNewDataCursorMenuItem_Click);
			// 
			// deleteCurrentDataCursorMenuItem
			// 
			this.deleteCurrentDataCursorMenuItem.Name = "deleteCurrentDataCursorMenuItem";
			this.deleteCurrentDataCursorMenuItem.Size = new System.Drawing.Size(166, 22);
			this.deleteCurrentDataCursorMenuItem.Text = "刪除目前資料游標";
			this.deleteCurrentDataCursorMenuItem.Click += new System.EventHandler(this.deleteCurrentDataCursorMenuItem_Click);
			// 
			// deleteAllDataCursorMenuItem
			// 
			this.deleteAllDataCursorMenuItem.Name = "deleteAllDataCursorMenuItem";
			this.deleteAllDataCursorMenuItem.Size = new System.Drawing.Size(166, 22);
			this.deleteAllDataCursorMenuItem.Text = "刪除全部資料游標";
			this.deleteAllDataCursorMenuItem.Click += new System.EventHandler(this.deleteAllDataCursorMenuItem_Click);
			// 
			// PlotPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PlotPanel";
			this.MouseCaptureChanged += new System.EventHandler(this.PlotPanel_MouseCaptureChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlotPanel_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlotPanel_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlotPanel_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PlotPanel_MouseUp);
			this.DoubleClick += new System.EventHandler(this.PlotPanel_DoubleClick);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PlotPanel_KeyDown);
			this.LineContextMenu.ResumeLayout(false);
			this.DataCursorContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		// ==============================================================
		// ----- DrawPanelContextMenuTrip -----
		

		private class DrawPanelContextMenuTrip : ContextMenuStrip
		{
			/// <summary>
			/// Set by the Show overloads just before the menu opens, so the Opening and click
			/// handlers can tell which DrawPanel the menu is for; it keeps its last value after the
			/// menu closes.
			/// </summary>
			DrawPanel drawPanel;


			public DrawPanel SourceDrawPanel
			{
				get { return drawPanel; }
			}


			public DrawPanelContextMenuTrip()
				: base()
			{

			}


			public DrawPanelContextMenuTrip(System.ComponentModel.IContainer container)
				: base(container)
			{

			}


			public void Show(Control control, Point position, DrawPanel _drawPanel)
			{
				// Assigned before base.Show because Show raises the Opening event, whose handler
				// may read SourceDrawPanel.
				this.drawPanel = _drawPanel;

				base.Show(control, position);
			}


			/// <summary>
			/// Same as the Point overload, with the position given as separate coordinates.
			/// </summary>
			public void Show(Control control, int x, int y, DrawPanel _drawPanel)
			{
				this.drawPanel = _drawPanel;

				base.Show(control, x, y);
			}
		}


		// ==============================================================
		// ----- PlotPanelState -----
		

		public class PlotPanelState
		{
			/// <summary>
			/// Stores the references handed to the constructor; the dictionaries, list and undo
			/// manager are shared with the caller, not copied.
			/// </summary>
			Figure figure;
			uint identify;
			Dictionary<Chart, DrawPanel> dictChart;
			List<DrawPanel> listDrawPanel;
			Dictionary<uint, DrawPanel> dictIndentify;
			UndoRedoManager undoRedoManager;
			ToolType tool;
			string saveFilePath;
			string saveDirectory;
			int saveTypeIndex;


			internal Figure Figure
			{
				get { return figure; }
			}


			/// <summary>
			/// Unlike the collections, the identifier, tool and save settings can be replaced after
			/// construction.
			/// </summary>
			internal uint Identify
			{
				get { return identify; }
				set { identify = value; }
			}


			internal Dictionary<Chart, DrawPanel> DictionaryChart
			{
				get { return dictChart; }
			}


			internal List<DrawPanel> ListDrawPanel
			{
				get { return listDrawPanel; }
			}


			internal Dictionary<uint, DrawPanel> DictionaryIndentify
			{
				get { return dictIndentify; }
			}


			internal UndoRedoManager UndoRedoManager
			{
				get { return undoRedoManager; }
			}


			internal ToolType Tool
			{
				get { return tool; }
				set { tool = value; }
			}


			internal string SaveFilePath
			{
				get { return saveFilePath; }
				set { saveFilePath = value; }
			}


			internal string SaveDirectory
			{
				get { return saveDirectory; }
				set { saveDirectory = value; }
			}


			internal int SaveTypeIndex
			{
				get { return saveTypeIndex; }
				set { saveTypeIndex = value; }
			}


			internal PlotPanelState(Figure _figure, 
				uint _identify, 
				Dictionary<Chart, DrawPanel> _dictChart,
				List<DrawPanel> _listDrawPanel,
				Dictionary<uint, DrawPanel> _dictIndentify,
				UndoRedoManager _undoRedoManager,
				ToolType _tool,
				string _saveFilePath,
				string _saveDirectory,
				int _saveTypeIndex)
			{
				this.figure = _figure;
				this.identify = _identify;
				this.dictChart = _dictChart;
				this.listDrawPanel = _listDrawPanel;
				this.dictIndentify = _dictIndentify;
				this.undoRedoManager = _undoRedoManager;
				this.tool = _tool;
				this.saveFilePath = _saveFilePath;
				this.saveDirectory = _saveDirectory;
				this.saveTypeIndex = _saveTypeIndex;
			}
		}


		// ==============================================================
		// ----- UndoRedoInactiveEventArgs -----


		/// <summary>
		/// 表示 Undo/Redo 停用時所需要的資訊。
		/// </summary>
		public class UndoRedoInactiveEventArgs : EventArgs
		{
			/// <summary>
			/// The constructor overwrites this default, so a null argument leaves Reason null.
			/// </summary>
			string reason = "";


			/// <summary>
			/// 取得停用 Undo/Redo 的理由。
			/// </summary>
			public String Reason
			{
				get { return reason; }
			}


			/// <summary>
			/// 初始化 <see cref="UndoRedoInactiveEventArgs"/> 類別的新執行個體。
			/// </summary>
			public UndoRedoInactiveEventArgs(String _reason)
			{
				this.reason = _reason;
			}
		}


		// ==============================================================
		// ----- SelectedObjectChangedEventArgs -----


		public class SelectedObjectChangedEventArgs : EventArgs
		{
			PropertyGridObject propertyGridObject;


			/// <summary>
			/// 取得被選取變更的物件。
			/// </summary>
			public PropertyGridObject PropertyGridObject
			{
				get { return propertyGridObject; }
			}


			/// <summary>
			/// 初始化 <see cref="SelectedObjectChangedEventArgs"/> 類別的新執行個體。
			/// </summary>
			public SelectedObjectChangedEventArgs(PropertyGridObject _propertyGridObject)
			{
				this.propertyGridObject = _propertyGridObject;
			}
		}


		// ==============================================================
		// ----- UndoRedoManager -----


		public partial class UndoRedoManager : IDisposable
		{
			/// <summary>
			/// Undo/Redo 停用時所引發的事件。
			/// </summary>
			public event EventHandler<UndoRedoInactiveEventArgs> UndoRedoInactive;


			/// <summary>
			/// Used by Undo and Redo to turn a record's identifier into a DrawPanel through
			/// GetDrawPanel.
			/// </summary>
			PlotPanel owner;


			/// <summary>
			/// Number of valid records; after a Save that follows an Undo it can be lower than the
			/// number of records the file holds, since the file is not shortened.
			/// </summary>
			int recordCount = 0;
			/// <summary>
			/// Records below this index can be undone, and between calls the stream sits at the
			/// start of slot recordIndex. Example: three Saves give count 3, index 3; one Undo
			/// gives index 2, with CanUndo and CanRedo both true.
			/// </summary>
			int recordIndex = 0;

			/// <summary>
			/// Non-empty only while started; IsStart, Start and Dispose all test it.
			/// </summary>
			string tempFileName = "";
			FileStream stream;
			BinaryWriter binaryWriter;
			/// <summary>
			/// Reader and writer wrap the same stream, so they share one position.
			/// </summary>
			BinaryReader binaryReader;


			public PlotPanel Owner
			{
				get { return owner; }
				set { owner = value; }
			}


			/// <summary>
			/// 是否已經啟動
			/// </summary>
			public bool IsStart
			{
				// Start sets tempFileName only after the stream, writer and reader exist, so true
				// means all three are ready.
				get { return (tempFileName != "") ? true : false; }
			}


			/// <summary>
			/// 是否可以執行復原功能
			/// </summary>
			public bool CanUndo
			{
				get { return (recordIndex > 0) ? true : false; }
			}


			/// <summary>
			/// 是否可以執行取代復原功能
			/// </summary>
			public bool CanRedo
			{
				get { return (recordIndex < recordCount) ? true : false; }
			}


			/// <summary>
			/// 初始化 <see cref="UndoRedoManager"/> 類別的新執行個體。
			/// </summary>
			public UndoRedoManager(PlotPanel _owner)
			{
				this.owner = _owner;
			}


			public void Start()
			{
                // A second Start while active is ignored, keeping the current history.
                if (tempFileName != "")
                    return;

				try
				{
					// GetTempFileName creates an empty unique file, which the FileStream then
					// opens for reading and writing.
					string newTempFileName = Path.GetTempFileName();

					this.stream = new FileStream(newTempFileName, FileMode.Create);
					this.binaryWriter = new BinaryWriter(stream);
					this.binaryReader = new BinaryReader(stream);

					tempFileName = newTempFileName;
				}
				catch (Exception ex)
				{
					// Dispose resets the file name and counts, so IsStart and CanUndo turn false
					// and later calls do nothing until Start runs again.
					this.Dispose();

					OnUndoRedoInactive(new UndoRedoInactiveEventArgs(ex.Message));
				}
			}


			public void Clear()
			{
				try
				{
					recordCount = 0;
					recordIndex = 0;

					// The stream is null before Start or after Dispose; the counts are reset
					// either way.
					if (this.stream != null)
						this.stream.SetLength(0L);
				}
				catch (Exception ex)
				{
					this.Dispose();

					OnUndoRedoInactive(new UndoRedoInactiveEventArgs(ex.Message));
				}
			}


			public void Save(UndoRedoObject undoRedoObj)
			{
				// Before Start or after a failure, saving is a silent no-op.
				if (this.IsStart == false)
					return;

				try
				{
					// Writes at the current position, the slot at recordIndex, overwriting any
					// redo record there.
					this.Write(undoRedoObj);

					// Drops redo history: with count 5 and index 2 after three Undos, Save fills
					// slot 2 and sets count 3, index 3, so old slots 3 and 4 become unreachable.
					this.recordCount = this.recordIndex + 1;
					this.recordIndex = this.recordCount;
				}
				catch (Exception ex)
				{
					this.Dispose();

					OnUndoRedoInactive(new UndoRedoInactiveEventArgs(ex.Message));
				}
			}


			public void Undo()
			{
				if (this.CanUndo == false)
					return;

				try
				{
					// Rewind to the start of the record being undone.
					stream.Position -= UndoRedoObject.StructSize;

					var identify = binaryReader.ReadUInt32();
					var reason = (UndoRedoReason)binaryReader.ReadInt32();
					var undoDrawPanel = owner.GetDrawPanel(identify);

					// Captures the panel's present state before changing it, so it can be written
					// back into this slot for Redo.
					var redoUndoRedoObj = undoDrawPanel.GetUndoRedoObject(reason);

					switch (reason)
					{
						case UndoRedoReason.LocalZoom:
							// Zoom records ignore the location, but it is still read to keep the
							// reader aligned with the order Write used.
							binaryReader.ReadInt32();
							binaryReader.ReadInt32();

							// C# evaluates arguments left to right, so these reads follow Write's
							// order: scale X and Y, offset X and Y, then left, right, top, bottom.
							undoDrawPanel.UndoRedo_Zoom(
								 binaryReader.ReadDouble(), binaryReader.ReadDouble(),
								 binaryReader.ReadInt64(), binaryReader.ReadInt64(),
								 binaryReader.ReadDouble(), binaryReader.ReadDouble(),
								 binaryReader.ReadDouble(), binaryReader.ReadDouble());
							break;

						default:
							undoDrawPanel.UndoRedo_Move(reason,
								new Point(binaryReader.ReadInt32(), binaryReader.ReadInt32()));

							// A move uses only the location; the other eight fields are read and
							// dropped so the position ends at the record's end.
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadInt64();
							binaryReader.ReadInt64();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							break;
					}


					// Back to the record start, then overwrite it with the captured state, turning
					// the slot into its redo record.
					stream.Position -= UndoRedoObject.StructSize;

					Write(redoUndoRedoObj);
					// Leaves the position at the slot start, where the next Redo reads and the
					// next Save writes.
					stream.Position -= UndoRedoObject.StructSize;

					recordIndex--;
				}
				catch (Exception ex)
				{
					this.Dispose();

					OnUndoRedoInactive(new UndoRedoInactiveEventArgs(ex.Message));
				}
			}


			public void Redo()
			{
				if (this.CanRedo == false)
					return;

				try
				{
					// Reads the slot at recordIndex, where the last Undo left the position.
					var identify = binaryReader.ReadUInt32();
					var reason = (UndoRedoReason)binaryReader.ReadInt32();
					var redoDrawPanel = owner.GetDrawPanel(identify);

					var undoUndoRedoObj = redoDrawPanel.GetUndoRedoObject(reason);

					switch (reason)
					{
						case UndoRedoReason.LocalZoom:
							binaryReader.ReadInt32();
							binaryReader.ReadInt32();

							redoDrawPanel.UndoRedo_Zoom(
								 binaryReader.ReadDouble(), binaryReader.ReadDouble(),
								 binaryReader.ReadInt64(), binaryReader.ReadInt64(),
								 binaryReader.ReadDouble(), binaryReader.ReadDouble(),
								 binaryReader.ReadDouble(), binaryReader.ReadDouble());
							break;

						default:
							redoDrawPanel.UndoRedo_Move(reason,
								new Point(binaryReader.ReadInt32(), binaryReader.ReadInt32()));

							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadInt64();
							binaryReader.ReadInt64();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							binaryReader.ReadDouble();
							break;
					}

					stream.Position -= UndoRedoObject.StructSize;

					// Puts the pre-redo state back in the slot; writing ends at the slot's end,
					// matching the new recordIndex.
					Write(undoUndoRedoObj);
					recordIndex++;
				}
				catch (Exception ex)
				{
					this.Dispose();

					OnUndoRedoInactive(new UndoRedoInactiveEventArgs(ex.Message));
				}
			}


			// ==============================================================
			// ----- self function -----


			private void Write(UndoRedoObject undoRedoObj)
			{
				// This field order defines the record layout that Undo and Redo read back, so
				// change all three together.
				binaryWriter.Write(undoRedoObj.Idenetify);
				binaryWriter.Write((int)undoRedoObj.Reason);
				binaryWriter.Write(undoRedoObj.Location.X);
				binaryWriter.Write(undoRedoObj.Location.Y);
				binaryWriter.Write(undoRedoObj.LocalScaleX);
				binaryWriter.Write(undoRedoObj.LocalScaleY);
				binaryWriter.Write(undoRedoObj.OriginOffsetX);
				binaryWriter.Write(undoRedoObj.OriginOffsetY);
				binaryWriter.Write(undoRedoObj.LeftValue);
				binaryWriter.Write(undoRedoObj.RightValue);
				binaryWriter.Write(undoRedoObj.TopValue);
				binaryWriter.Write(undoRedoObj.BottomValue);
			}


			protected virtual void OnUndoRedoInactive(UndoRedoInactiveEventArgs ea)
			{
				if (UndoRedoInactive != null)
					UndoRedoInactive(this, ea);
			}



			// ==============================================================
			// ----- UndoRedoObject -----


			public partial struct UndoRedoObject
			{
				/// <summary>
				/// Byte length of one record; Undo and Redo rewind by it, so it has to equal what
				/// Write emits: four 4-byte values then eight 8-byte values, 80 bytes.
				/// </summary>
				public static int StructSize;


				uint identify;
				UndoRedoReason reason;
				Point location;
				double localScaleX;
				double localScaleY;
				long originOffsetX;
				long originOffsetY;
				double leftValue;
				double rightValue;
				double topValue;
				double bottomValue;
			}



			// ==============================================================
			// ----- IDisposable 成員 -----


			public void Dispose()
			{
				// Nulling each member lets Dispose run repeatedly, including from the catch
				// blocks, and lets Start open a new file afterwards.
				if (this.binaryReader != null)
				{
					this.binaryReader.Close();
					this.binaryReader = null;
				}

				if (this.binaryWriter != null)
				{
					this.binaryWriter.Close();
					this.binaryWriter = null;
				}

				if (this.stream != null)
				{
					this.stream.Close();
					this.stream.Dispose();
					this.stream = null;
				}

				if (tempFileName != "")
				{
					try
					{
						// A failed delete is ignored, and the finally block still clears the name
						// so IsStart reports false.
						File.Delete(tempFileName);
					}
					catch
					{
						// do nothing
					}
					finally
					{
						tempFileName = "";
					}
				}

				// Zeroed counts make CanUndo and CanRedo false.
				this.recordCount = 0;
				this.recordIndex = 0;
			}
		}
	}
}
