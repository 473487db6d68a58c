/*
 * Subclasses the WinForms combo box so that, only in Simple drop-down style, Return and Escape are
 * not claimed as input keys.
 */
using System.Windows.Forms;

namespace MovieInfoDownloader
{
    public class PatchedComboBox : ComboBox
    {
        protected override bool IsInputKey(Keys keyData)
        {
            // Masking drops Shift and Control, so Shift+Return still matches Return, while
            // Alt+Return does not.
            Keys key = keyData & (Keys.KeyCode | Keys.Alt);
            bool result;
            if (base.DropDownStyle == ComboBoxStyle.Simple)
            {
                if (key == Keys.Return || key == Keys.Escape)
                {
                    // Returning false passes these keys on to dialog-key processing instead of the
                    // control.
                    result = false;
                }
                else
                {
                    result = base.IsInputKey(keyData);
                }
            }
            else
            {
                result = base.IsInputKey(keyData);
            }
            return result;
        }
    }
}
