/*
 * Filters typed characters so only digits, backspace and, when the minimum is below zero, a single
 * leading minus sign reach the text box; MinValue is the only bound the key filter reads.
 */
using System;
using System.Windows.Forms;

namespace EUControl
{
    /// <summary>
    /// 只能輸入整數的文字盒，並提供允許的最小值與最大值
    /// </summary>
    public class NumericalTextBox : TextBox
    {
        /// <summary>
        /// 允許的最小值
        /// </summary>
        private long minValue = 0;
        /// <summary>
        /// 允許的最大值
        /// </summary>
        private long maxValue = long.MaxValue;

        /// <summary>
        /// 允許的最小值，小於 0 時可以輸入負號
        /// </summary>
        public long MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// 允許的最大值
        /// </summary>
        public long MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// 只接受數字、退格鍵，以及最小值小於 0 時的負號
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Backspace (0x08) and the digits 0 to 9 return before Handled is set, so they pass
            // through unchanged.
            if (e.KeyChar == 0x08 || (e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                return;
            }
            // A minus is kept only if negatives are allowed, the caret is at position 0 and the
            // text has no minus yet; e.g. with MinValue -10, '-' typed into an empty box is kept,
            // but '-' typed again is dropped.
            if (e.KeyChar == '-' && minValue < 0 && SelectionStart == 0 && Text.IndexOf('-') < 0)
            {
                return;
            }
            // Setting Handled drops every other character before it reaches the text.
            e.Handled = true;
        }
    }
}
