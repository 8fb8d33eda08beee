/*
 * Shows a collapsible panel beside one edge of an owner control. A thin docked tab draws the icon
 * and text, and clicking it opens or closes a bordered pop panel that holds a title bar above the
 * content control. The constructor builds all the controls, moves the content into the pop panel
 * and adds the pop panel and the tab to the owner. Show, the tab click and the owner's Resize all
 * place the panel through PlacePopPanel, which works from the tab's current bounds. When the
 * anchor check box is checked, Hide and the tab click leave the panel open; only the close button
 * still hides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomPopManager
{
    /// <summary>
    /// 彈出面板管理: 擁有者的邊緣有一個頁籤 (圖示與標題), 點頁籤或呼叫 Show() 時
    /// 內容控制項連同標題列彈出在該邊緣; 自動隱藏時呼叫 Hide() 就收回,
    /// 取消自動隱藏 (釘住) 後只有標題列的隱藏按鈕能收回。
    /// </summary>
    public class PopManager
    {
        /// <summary>
        /// 建立 PopManager 所需的資料: 擁有者、內容控制項、標題、圖示與停靠的邊緣
        /// </summary>
        public class PopManagerInformation
        {
            /// <summary>
            /// Only Owner and Content are required; Text starts empty and Dock starts at Right, so
            /// a tab with no other settings sits on the owner's right edge with no caption.
            /// </summary>
            public PopManagerInformation(Control owner, Control content)
            {
                Owner = owner;
                Content = content;
                Text = "";
                Dock = DockStyle.Right;
            }

            public Control Owner { get; private set; }

            public Control Content { get; private set; }

            /// <summary>
            /// 頁籤與標題列的文字
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// 頁籤與標題列的圖示
            /// </summary>
            public Image Image { get; set; }

            /// <summary>
            /// 頁籤停靠的邊緣 (Left、Right、Top、Bottom)
            /// </summary>
            public DockStyle Dock { get; set; }
        }

        /// <summary>
        /// 頁籤的厚度
        /// </summary>
        private const int TabThickness = 24;

        /// <summary>
        /// 標題列的高度
        /// </summary>
        private const int TitleHeight = 22;

        /// <summary>
        /// The information object is kept, not copied, so later changes to its Image or Dock show
        /// up in the next paint or placement, but the tab's own Dock is set only once, in the
        /// constructor.
        /// </summary>
        private PopManagerInformation information;
        private Panel tabPanel;
        private Panel popPanel;
        private Panel titlePanel;
        private Button btnHide;
        private CheckBox ckAnchor;
        private ToolTip toolTip;
        /// <summary>
        /// The content's size without the title bar. It is read from Content.Size before the
        /// content is set to Dock Fill, because after that its size follows the pop panel.
        /// </summary>
        private Size controlSize;

        public PopManager(PopManagerInformation info)
        {
            information = info;
            controlSize = info.Content.Size;
            toolTip = new ToolTip();

            tabPanel = new Panel();
            // The tab is 24 pixels on both sides; docking stretches one side, so only the
            // thickness across the edge stays 24.
            tabPanel.Dock = info.Dock;
            tabPanel.Size = new Size(TabThickness, TabThickness);
            tabPanel.BackColor = SystemColors.Control;
            tabPanel.Cursor = Cursors.Hand;
            tabPanel.Paint += new PaintEventHandler(tabPanel_Paint);
            tabPanel.Click += new EventHandler(tabPanel_Click);

            btnHide = new Button();
            btnHide.Text = "×";
            btnHide.FlatStyle = FlatStyle.Flat;
            btnHide.Dock = DockStyle.Right;
            btnHide.Width = TitleHeight;
            btnHide.Click += new EventHandler(btnHide_Click);

            ckAnchor = new CheckBox();
            ckAnchor.Text = "⊥";
            ckAnchor.Appearance = Appearance.Button;
            ckAnchor.FlatStyle = FlatStyle.Flat;
            ckAnchor.TextAlign = ContentAlignment.MiddleCenter;
            ckAnchor.Dock = DockStyle.Right;
            ckAnchor.Width = TitleHeight;

            titlePanel = new Panel();
            titlePanel.Dock = DockStyle.Top;
            titlePanel.Height = TitleHeight;
            titlePanel.BackColor = SystemColors.ActiveCaption;
            titlePanel.Paint += new PaintEventHandler(titlePanel_Paint);
            // WinForms lays out docked children from the last-added one backward, so btnHide,
            // added second, takes the far right and ckAnchor sits just to its left.
            titlePanel.Controls.Add(ckAnchor);
            titlePanel.Controls.Add(btnHide);

            popPanel = new Panel();
            popPanel.BorderStyle = BorderStyle.FixedSingle;
            popPanel.Visible = false;
            info.Content.Dock = DockStyle.Fill;
            // The content is added before the title panel, so the title panel docks first and
            // takes the top 22 pixels, and the content fills the rest.
            popPanel.Controls.Add(info.Content);
            popPanel.Controls.Add(titlePanel);

            // The pop panel is not docked and gets its bounds only from PlacePopPanel; it starts
            // hidden, so nothing appears until the first Show.
            info.Owner.Controls.Add(popPanel);
            info.Owner.Controls.Add(tabPanel);
            // The subscription to the owner's Resize event is never removed in this class, so the
            // owner keeps this manager alive as long as the owner lives.
            info.Owner.Resize += new EventHandler(Owner_Resize);
        }

        #region 屬性
        /// <summary>
        /// 頁籤與標題列的文字
        /// </summary>
        public string Text
        {
            get { return information.Text; }
            // Both panels draw the text themselves in their Paint handlers, so they must be
            // invalidated for the new text to appear.
            set
            {
                information.Text = value;
                tabPanel.Invalidate();
                titlePanel.Invalidate();
            }
        }

        /// <summary>
        /// 頁籤在擁有者 Controls 中的順序
        /// </summary>
        public int ZorderControl
        {
            get { return information.Owner.Controls.GetChildIndex(tabPanel); }
            // SetChildIndex also changes the docking order among the owner's docked children, so
            // it can move the tab relative to other controls docked to the same edge.
            set { information.Owner.Controls.SetChildIndex(tabPanel, value); }
        }

        /// <summary>
        /// 彈出面板在擁有者 Controls 中的順序
        /// </summary>
        public int ZorderPopPanel
        {
            get { return information.Owner.Controls.GetChildIndex(popPanel); }
            set { information.Owner.Controls.SetChildIndex(popPanel, value); }
        }

        /// <summary>
        /// 內容控制項彈出時的大小 (不含標題列)
        /// </summary>
        public Size ControlSize
        {
            get { return controlSize; }
            set
            {
                // The panel is placed again even when it is hidden, so its bounds are already
                // right the next time it is shown.
                controlSize = value;
                PlacePopPanel();
            }
        }

        /// <summary>
        /// 隱藏按鈕的提示文字
        /// </summary>
        public string HideToopTipText
        {
            get { return toolTip.GetToolTip(btnHide); }
            set { toolTip.SetToolTip(btnHide, value); }
        }

        /// <summary>
        /// 自動隱藏按鈕的提示文字
        /// </summary>
        public string AutoHideToopTipText
        {
            get { return toolTip.GetToolTip(ckAnchor); }
            set { toolTip.SetToolTip(ckAnchor, value); }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 彈出面板
        /// </summary>
        public void Show()
        {
            // The bounds are computed before the panel is made visible, so it never shows up for a
            // moment at its old place after the owner was resized.
            PlacePopPanel();
            popPanel.Visible = true;
            // Without this the panel could be drawn behind siblings that were added to the owner
            // later.
            popPanel.BringToFront();
        }

        /// <summary>
        /// 自動隱藏時收回面板 (釘住時不動)
        /// </summary>
        public void Hide()
        {
            // A checked anchor box means the panel is pinned, and this call then does nothing.
            if (!ckAnchor.Checked)
            {
                popPanel.Visible = false;
            }
        }

        /// <summary>
        /// 依頁籤的位置放置彈出面板
        /// </summary>
        private void PlacePopPanel()
        {
            // The tab's bounds in owner coordinates decide where the panel goes. For example, with
            // a Right tab in an 800 by 600 owner the tab is (776, 0, 24, 600). With a content size
            // of 200 by 300 the panel size is 200 by 322, and the default case gives (576, 0, 200,
            // 322).
            Rectangle tab = tabPanel.Bounds;
            Size size = new Size(controlSize.Width, controlSize.Height + TitleHeight);
            switch (information.Dock)
            {
                case DockStyle.Left:
                    // For a side tab the panel's height is capped at the tab's height, which is
                    // the owner's client height, so a tall panel is cut to the owner rather than
                    // running past its bottom.
                    popPanel.Bounds = new Rectangle(tab.Right, tab.Top, size.Width, Math.Min(size.Height, tab.Height));
                    break;
                case DockStyle.Top:
                    // For a top or bottom tab the width is capped at the tab's width in the same
                    // way, and the height is not capped.
                    popPanel.Bounds = new Rectangle(tab.Left, tab.Bottom, Math.Min(size.Width, tab.Width), size.Height);
                    break;
                case DockStyle.Bottom:
                    // The panel's bottom edge meets the tab's top edge: the y value is the tab's
                    // top minus the full height of the content plus the title bar.
                    popPanel.Bounds = new Rectangle(tab.Left, tab.Top - size.Height, Math.Min(size.Width, tab.Width), size.Height);
                    break;
                default:
                    // This case handles Right and also any other Dock value; the panel's right
                    // edge meets the tab's left edge.
                    popPanel.Bounds = new Rectangle(tab.Left - size.Width, tab.Top, size.Width, Math.Min(size.Height, tab.Height));
                    break;
            }
        }

        private void Owner_Resize(object sender, EventArgs e)
        {
            // A hidden panel is not placed here, because Show places it before making it visible.
            if (popPanel.Visible)
            {
                PlacePopPanel();
            }
        }

        private void tabPanel_Click(object sender, EventArgs e)
        {
            if (popPanel.Visible)
            {
                // This goes through Hide, so a click on the tab of a pinned panel leaves it open.
                Hide();
            }
            else
            {
                Show();
            }
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // Unlike Hide, this ignores the anchor box, so it is the only way to close a pinned
            // panel.
            popPanel.Visible = false;
        }

        private void tabPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = tabPanel.ClientRectangle;
            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Etched);
            bool vertical = information.Dock == DockStyle.Left || information.Dock == DockStyle.Right;
            // The text starts 4 pixels in, or 24 pixels in when an icon takes the 16-pixel square
            // at (4, 4) plus a 4-pixel gap.
            int offset = 4;
            if (information.Image != null)
            {
                g.DrawImage(information.Image, 4, 4, 16, 16);
                offset += 20;
            }
            using (StringFormat sf = new StringFormat())
            {
                if (vertical)
                {
                    // 文字轉 90 度, 由上往下寫
                    sf.LineAlignment = StringAlignment.Center;
                    // The transform moves the origin to the tab's right edge at the text's start
                    // and then turns it 90 degrees, so text runs downward. The layout box is as
                    // long as the tab's height minus the offset and as wide as the tab; for
                    // example, a 24 by 600 tab with an icon gives 576 by 24.
                    g.TranslateTransform(rect.Width, offset);
                    g.RotateTransform(90);
                    g.DrawString(information.Text, tabPanel.Font, SystemBrushes.ControlText, new RectangleF(0, 0, rect.Height - offset, rect.Width), sf);
                    // Clearing the transform keeps any later drawing on this Graphics from being
                    // turned.
                    g.ResetTransform();
                }
                else
                {
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawString(information.Text, tabPanel.Font, SystemBrushes.ControlText, new RectangleF(offset, 0, rect.Width - offset, rect.Height), sf);
                }
            }
        }

        private void titlePanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int x = 3;
            if (information.Image != null)
            {
                // The icon is centered in the 22-pixel bar: (22 - 16) / 2 = 3.
                g.DrawImage(information.Image, x, (TitleHeight - 16) / 2, 16, 16);
                x += 19;
            }
            // The text width leaves out two title heights for the anchor and close buttons. For
            // example, a 200-pixel bar with an icon gives x = 22 and a width of 200 - 22 - 44 =
            // 134, and longer text is cut off with an ellipsis.
            TextRenderer.DrawText(g, information.Text, titlePanel.Font, new Rectangle(x, 0, titlePanel.Width - x - 2 * TitleHeight, TitleHeight),
                SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
        #endregion
    }
}
