/*
 * Shows a TableSplitControl grid picker as a ToolStrip drop-down. The constructor wraps the
 * control in ToolStripCustomSplitHost, and every property reads from or writes to that hosted
 * control. The drop-down re-raises the editor's selection changes with itself as sender. It closes
 * when the editor commits or cancels, and it gives the editor focus when it opens.
 */
using System;
using System.Windows.Forms;
using EUControl;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace SDAPlotForm.CustomControl
{
    internal class ToolStripCustomSplitDrawDown : ToolStripDropDown
    {
        /// <summary>
        /// Set in the constructor before any property can be used, since all properties read
        /// through it.
        /// </summary>
        private ToolStripCustomSplitHost host;
        /// <summary>
        /// Re-raised from the hosted editor with the same event args, but with this drop-down as
        /// sender.
        /// </summary>
        public event EUControl.TableSplitControl.SelectedChangedEventHandler SelectedChanged;

        /// <summary>
        /// Hidden from the property grid and not serialized, so the value lives only in the hosted
        /// editor at run time.
        /// </summary>
        [Category("自定义分割"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size MinimumCellRange
        {
            get { return host.CustomSplitEditor.MinimumCellRange; }
            set { host.CustomSplitEditor.MinimumCellRange = value; }
        }

        [Category("自定义分割"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size MaximumCellRange
        {
            get { return host.CustomSplitEditor.MaximumCellRange; }
            set { host.CustomSplitEditor.MaximumCellRange = value; }
        }

        /// <summary>
        /// DefaultValue only tells the designer what not to serialize; the starting value comes
        /// from TableSplitControl itself.
        /// </summary>
        [Category("自定义分割"), DefaultValue(typeof(Size), "4, 4"), Description("用户选择范围的大小")]
        public Size CellRange
        {
            get { return host.CustomSplitEditor.CellRange; }
            set { host.CustomSplitEditor.CellRange = value; }
        }

        [Category("自定义分割"), DefaultValue(typeof(Size), "4, 4"), Description("默认选择范围的大小")]
        public Size DefaultCellRange
        {
            get { return host.CustomSplitEditor.DefaultCellRange; }
            set { host.CustomSplitEditor.DefaultCellRange = value; }
        }

        [Category("自定义分割"), DefaultValue(1), Description("表格之间的间距")]
        public int CellSpacing
        {
            get { return host.CustomSplitEditor.CellSpacing; }
            set { host.CustomSplitEditor.CellSpacing = value; }
        }

        [Category("自定义分割"), DefaultValue(10), Description("表格边长宽度大小")]
        public int CellSize
        {
            get { return host.CustomSplitEditor.CellSize; }
            set { host.CustomSplitEditor.CellSize = value; }
        }

        [Category("自定义分割"), DefaultValue(typeof(Color), "#0072BC"), Description("选择表格颜色")]
        public Color SelectedColor
        {
            get { return host.CustomSplitEditor.SelectedColor; }
            set { host.CustomSplitEditor.SelectedColor = value; }
        }

        [Category("自定义分割"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor
        {
            get { return host.CustomSplitEditor.BorderColor; }
            set { host.CustomSplitEditor.BorderColor = value; }
        }

        [Category("自定义分割"), DefaultValue(typeof(Color), "142, 142, 142"), Description("表格文本颜色")]
        public Color TextColor
        {
            get { return host.CustomSplitEditor.TextColor; }
            set { host.CustomSplitEditor.TextColor = value; }
        }

        public ToolStripCustomSplitDrawDown()
        {
            host = new ToolStripCustomSplitHost();
            this.Items.Add(host);
            this.Padding = Padding.Empty;
            // Any renderer that is not a ToolStripProfessionalRenderer yields null here, and the
            // editor keeps its own background colour.
            ToolStripProfessionalRenderer renderer = this.Renderer as ToolStripProfessionalRenderer;
            if (renderer != null)
            {
                host.CustomSplitEditor.BackColor = renderer.ColorTable.ToolStripDropDownBackground;
            }
            // The handlers are attached once per drop-down, and nothing detaches them.
            host.CustomSplitEditor.SelectionCancelled += CustomSplitEditor_SelectionCancelled;
            host.CustomSplitEditor.SelectedChanged += CustomSplitEditor_SelectedChanged;
            host.CustomSplitEditor.SelectedCommitted += CustomSplitEditor_SelectedCommitted;
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // Focus moves to the editor only after the base open has run, so the grid takes
            // keyboard input without a click.
            host.CustomSplitEditor.Focus();
        }

        void CustomSplitEditor_SelectedCommitted(object sender, EventArgs e)
        {
            // A commit closes with reason ItemClicked, so Closing/Closed handlers can tell it
            // apart from a cancel.
            Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        void CustomSplitEditor_SelectedChanged(object sender, TableSplitControl.SelectedChangedEventArgs ea)
        {
            // 据需引发事件
            if (SelectedChanged != null)
            {
                SelectedChanged(this, ea);
            }
        }

        void CustomSplitEditor_SelectionCancelled(object sender, EventArgs e)
        {
            // A cancel closes with reason CloseCalled rather than ItemClicked.
            Close(ToolStripDropDownCloseReason.CloseCalled);
        }
    }

    internal class ToolStripCustomSplitHost : ToolStripControlHost
    {
        /// <summary>
        /// The base constructor receives a new TableSplitControl, so the editor exists as soon as
        /// the host is built.
        /// </summary>
        public ToolStripCustomSplitHost() : base(new TableSplitControl())
        {
        }

        public TableSplitControl CustomSplitEditor
        {
            // The as cast gives null only if Control is not a TableSplitControl; here it is the
            // instance passed to the base constructor.
            get { return Control as TableSplitControl; }
        }
    }
}
