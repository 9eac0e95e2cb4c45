/*
 * Creates a flat, borderless button that fills its parent and keeps a transparent background while
 * the mouse hovers over it or presses it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace KSuiteCommon
{
    internal class LateralButtons : Button
    {
        public LateralButtons()
        {
            this.Dock = DockStyle.Fill;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.BorderSize = 0;
        }
    }
}
