/*
 * Standard list box whose window style has two bits altered when its handle is created.
 */
using System.Windows.Forms;

namespace KSuiteCommon
{
    public class KSuiteCustomListBox:ListBox
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x00000002;
                // XOR toggles the bit rather than clearing it, so the bit ends up set if the base
                // style lacked it.
                cp.Style ^= 0x00000080;
                return cp;
            }
        }
    }
}
