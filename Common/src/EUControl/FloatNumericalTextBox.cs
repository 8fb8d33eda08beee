/*
 * Text box that throws away keystrokes other than digits, backspace and a single decimal point.
 */
using System;
using System.Windows.Forms;

namespace EUControl
{
    /// <summary>
    /// 只能輸入浮點數(數字與小數點)的文字盒
    /// </summary>
    public class FloatNumericalTextBox : TextBox
    {
        /// <summary>
        /// 只接受數字、退格鍵與一個小數點
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base handler runs first so that KeyPress subscribers see every key before it is
            // filtered.
            base.OnKeyPress(e);
            if (e.KeyChar == 0x08 || (e.KeyChar >= '0' && e.KeyChar <= '9'))
            {
                return;
            }
            // A point is accepted only when the text has none yet, so at most one point can be
            // typed.
            if (e.KeyChar == '.' && this.Text.IndexOf('.') < 0)
            {
                return;
            }
            e.Handled = true;
        }
    }
}
