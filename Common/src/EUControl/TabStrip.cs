/*
 * Draws a horizontal strip of tabs, each identified by an integer key, and turns mouse clicks into
 * select, close and context-menu events. Two parallel lists, keys and tabs, share one index, and
 * Add, CloseAssignTab and DeleteAllPage change both together. Painting and hit testing walk the
 * lists in order and place the tabs left to right by summing their widths. selectedKey holds the
 * current tab, or -1 when none is selected. Add selects the new tab, and closing the selected tab
 * moves the selection to a neighbouring tab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EUControl
{
    /// <summary>
    /// TabStrip為頁籤列, 每個頁籤以整數key識別, 可以選擇或關閉頁籤, 按右鍵時要求顯示選單
    /// </summary>
    public class TabStrip : Control
    {
        /// <summary>
        /// 關閉按鈕的邊長
        /// </summary>
        private const int CloseButtonSize = 12;

        /// <summary>
        /// SelectedTabChanged事件
        /// </summary>
        public event EventHandler<TabStripEventArgs> SelectedTabChanged;

        /// <summary>
        /// TabClosed事件
        /// </summary>
        public event EventHandler<TabStripClosedEventArgs> TabClosed;

        /// <summary>
        /// ContextMenuAllowDispaly事件(在頁籤上按右鍵時引發)
        /// </summary>
        public event EventHandler<TabStripEventArgs> ContextMenuAllowDispaly;

        /// <summary>
        /// 各頁籤的key, 依加入順序排列
        /// </summary>
        private List<int> keys = new List<int>();

        /// <summary>
        /// 各頁籤的資料, 與keys同順序
        /// </summary>
        private List<TabData> tabs = new List<TabData>();

        /// <summary>
        /// 被選擇頁籤的key
        /// </summary>
        private int selectedKey = -1;

        /// <summary>
        /// 是否顯示被選擇的頁籤
        /// </summary>
        private bool bEnableSelectedTab = true;

        /// <summary>
        /// TabStrip類別的建構函式
        /// </summary>
        public TabStrip()
        {
            // User painting with double buffering; ResizeRedraw repaints on resize because each
            // tab's height follows the control's Height.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Dock = DockStyle.Top;
            Height = 24;
        }

        /// <summary>
        /// 取得或設定是否顯示被選擇的頁籤
        /// </summary>
        public bool EnableSelectedTab
        {
            get
            {
                return bEnableSelectedTab;
            }
            set
            {
                bEnableSelectedTab = value;
                // Repaints so the highlight appears or disappears at once; selectedKey itself is
                // kept, so turning this back on restores the same highlight.
                Invalidate();
            }
        }

        /// <summary>
        /// 加入1個頁籤並選擇它
        /// </summary>
        /// <param name="key">頁籤的key</param>
        /// <param name="tabData">頁籤資料</param>
        public void Add(int key, TabData tabData)
        {
            // Key and data are appended at the same index. Duplicate keys are not rejected, and
            // IndexOf and Contains then find only the first match.
            keys.Add(key);
            tabs.Add(tabData);
            // Adding always selects the new tab and raises SelectedTabChanged.
            SelectedAssignTab(key);
        }

        /// <summary>
        /// 關閉指定的頁籤, 引發TabClosed事件; 若它是被選擇的頁籤, 則改選擇相鄰的頁籤
        /// </summary>
        /// <param name="key">頁籤的key</param>
        public void CloseAssignTab(int key)
        {
            int index = keys.IndexOf(key);
            // Unknown keys return with no change and no event.
            if (index < 0) return;
            keys.RemoveAt(index);
            tabs.RemoveAt(index);
            Invalidate();
            // TabClosed is raised after both lists shrink but before the selection moves, so at
            // this point selectedKey can still equal the closed key.
            if (TabClosed != null) TabClosed(this, new TabStripClosedEventArgs(key));
            if (key == selectedKey)
            {
                // The selection is cleared first so that it does not keep a removed key when no
                // tabs remain.
                selectedKey = -1;
                // The tab that slid into the removed slot is selected, or the new last tab; e.g.
                // keys [5,7,9] closing 9 at index 2 leaves [5,7] and selects keys[min(2,1)] = 7.
                if (keys.Count > 0) SelectedAssignTab(keys[Math.Min(index, keys.Count - 1)]);
            }
        }

        /// <summary>
        /// 選擇指定的頁籤, 引發SelectedTabChanged事件
        /// </summary>
        /// <param name="key">頁籤的key</param>
        public void SelectedAssignTab(int key)
        {
            // Keys that are not in the strip are ignored; reselecting the current key still
            // repaints and raises the event.
            if (!keys.Contains(key)) return;
            selectedKey = key;
            Invalidate();
            if (SelectedTabChanged != null) SelectedTabChanged(this, new TabStripEventArgs(key));
        }

        /// <summary>
        /// 刪除全部頁籤(不引發事件)
        /// </summary>
        public void DeleteAllPage()
        {
            // Clears everything without raising TabClosed or SelectedTabChanged, so listeners are
            // not told about these tabs.
            keys.Clear();
            tabs.Clear();
            selectedKey = -1;
            Invalidate();
        }

        /// <summary>
        /// 取得頁籤的範圍
        /// </summary>
        /// <param name="index">頁籤的索引</param>
        /// <returns>頁籤的範圍</returns>
        private Rectangle GetTabBounds(int index)
        {
            int x = 0;
            // The x position is the sum of the widths of all earlier tabs; e.g. widths 80 and 100
            // put tab 1 at x = 80.
            for (int i = 0; i < index; i++) x += tabs[i].Width;
            // Tabs start 2 pixels down and fill the rest of the height; Width comes from TabData
            // and is not measured from the text.
            return new Rectangle(x, 2, tabs[index].Width, Height - 2);
        }

        /// <summary>
        /// 取得頁籤上關閉按鈕的範圍
        /// </summary>
        /// <param name="tabBounds">頁籤的範圍</param>
        /// <returns>關閉按鈕的範圍</returns>
        private Rectangle GetCloseButtonBounds(Rectangle tabBounds)
        {
            // A 12-pixel square sits 4 pixels in from the tab's right edge and is centred
            // vertically; e.g. for a tab at x 0..100 with Top 2 and Height 22, the square's corner
            // is at (84, 7).
            return new Rectangle(tabBounds.Right - CloseButtonSize - 4, tabBounds.Top + (tabBounds.Height - CloseButtonSize) / 2, CloseButtonSize, CloseButtonSize);
        }

        /// <summary>
        /// 按左鍵選擇或關閉頁籤, 按右鍵引發ContextMenuAllowDispaly事件
        /// </summary>
        /// <param name="e">MouseEventArgs類別的實體</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Tabs do not overlap, so the first tab that contains the point is the clicked one,
            // and the loop stops after handling it.
            for (int i = 0; i < tabs.Count; i++)
            {
                Rectangle bounds = GetTabBounds(i);
                if (!bounds.Contains(e.Location)) continue;
                int key = keys[i];
                if (e.Button == MouseButtons.Right)
                {
                    // A right click only raises the event; this control shows no menu itself and
                    // does not change the selection.
                    if (ContextMenuAllowDispaly != null) ContextMenuAllowDispaly(this, new TabStripEventArgs(key));
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left click on the close square closes the tab instead of selecting it.
                    if (GetCloseButtonBounds(bounds).Contains(e.Location))
                    {
                        CloseAssignTab(key);
                    }
                    else
                    {
                        SelectedAssignTab(key);
                    }
                }
                // Other buttons pressed over a tab do nothing, but they still end the search.
                break;
            }
        }

        /// <summary>
        /// 繪製各頁籤
        /// </summary>
        /// <param name="e">PaintEventArgs類別的實體</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;
            grfx.Clear(SystemColors.Control);
            for (int i = 0; i < tabs.Count; i++)
            {
                TabData tab = tabs[i];
                Rectangle bounds = GetTabBounds(i);
                // With EnableSelectedTab off, no tab is highlighted even though selectedKey is
                // kept.
                bool selected = bEnableSelectedTab && keys[i] == selectedKey;
                grfx.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                grfx.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height);
                // Content starts 4 pixels in. An image takes a 16x16 slot plus a 4-pixel gap,
                // which is the 20-pixel shift below.
                int x = bounds.X + 4;
                if (tab.Image != null)
                {
                    grfx.DrawImage(tab.Image, x, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                    x += 20;
                }
                Rectangle closeBounds = GetCloseButtonBounds(bounds);
                // Text fills the space between the icon (or the margin) and the close square, and
                // is cut with an ellipsis when it does not fit.
                Rectangle textBounds = new Rectangle(x, bounds.Y, closeBounds.Left - x, bounds.Height);
                TextRenderer.DrawText(grfx, tab.Text, Font, textBounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                // Shrinking the close square by 3 pixels on each side leaves a 6x6 area, whose two
                // diagonals form the X.
                closeBounds.Inflate(-3, -3);
                grfx.DrawLine(SystemPens.ControlText, closeBounds.Left, closeBounds.Top, closeBounds.Right, closeBounds.Bottom);
                grfx.DrawLine(SystemPens.ControlText, closeBounds.Left, closeBounds.Bottom, closeBounds.Right, closeBounds.Top);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// TabData類別儲存頁籤的文字, 圖示及寬度
        /// </summary>
        public class TabData
        {
            /// <summary>
            /// 文字
            /// </summary>
            private string text;

            /// <summary>
            /// 圖示
            /// </summary>
            private Image image;

            /// <summary>
            /// 寬度
            /// </summary>
            private int width;

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_text">文字</param>
            /// <param name="_image">圖示</param>
            /// <param name="_width">寬度</param>
            public TabData(string _text, Image _image, int _width)
            {
                // The values are fixed at construction; Width is used as given for layout and
                // click testing.
                text = _text;
                image = _image;
                width = _width;
            }

            /// <summary>
            /// 取得Text值(唯讀)
            /// </summary>
            public string Text
            {
                get
                {
                    return text;
                }
            }

            /// <summary>
            /// 取得Image值(唯讀)
            /// </summary>
            public Image Image
            {
                get
                {
                    return image;
                }
            }

            /// <summary>
            /// 取得Width值(唯讀)
            /// </summary>
            public int Width
            {
                get
                {
                    return width;
                }
            }
        }

        /// <summary>
        /// TabStripEventArgs類別儲存事件相關頁籤的key
        /// </summary>
        public class TabStripEventArgs : EventArgs
        {
            /// <summary>
            /// 頁籤的key
            /// </summary>
            private int key;

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_key">頁籤的key</param>
            public TabStripEventArgs(int _key)
            {
                // Key is the tab's identifier, not its position in the strip.
                key = _key;
            }

            /// <summary>
            /// 取得Key值(唯讀)
            /// </summary>
            public int Key
            {
                get
                {
                    return key;
                }
            }
        }

        /// <summary>
        /// TabStripClosedEventArgs類別儲存被關閉頁籤的key
        /// </summary>
        public class TabStripClosedEventArgs : EventArgs
        {
            /// <summary>
            /// 頁籤的key
            /// </summary>
            private int key;

            /// <summary>
            /// 利用類別的建構函式初始化類別的新實體
            /// </summary>
            /// <param name="_key">頁籤的key</param>
            public TabStripClosedEventArgs(int _key)
            {
                // Holds the key of the tab that was just removed; that key is no longer in the
                // strip when the event is raised.
                key = _key;
            }

            /// <summary>
            /// 取得Key值(唯讀)
            /// </summary>
            public int Key
            {
                get
                {
                    return key;
                }
            }
        }
    }
}
