/*
 * ListView that drops mouse button clicks landing outside any item and passes every other message
 * on unchanged.
 */
using System.Windows.Forms;
using System.Drawing;

namespace KSuiteCommon
{
    public class CustomListView : ListView
    {
        protected override void WndProc(ref Message m)
        {
            // 0x201 through 0x209 are the Win32 left, right and middle button down, up and
            // double-click messages; lParam holds the client x coordinate in its low 16 bits and y
            // in the high 16.
            if (m.Msg >= 0x201 && m.Msg <= 0x209)
            {
                Point mousePosition = new Point(m.LParam.ToInt32() & 0xffff, m.LParam.ToInt32() >> 16);
                ListViewHitTestInfo hit = this.HitTest(mousePosition);
                switch (hit.Location)
                {
                    case ListViewHitTestLocations.None:
                    case ListViewHitTestLocations.AboveClientArea:
                    case ListViewHitTestLocations.BelowClientArea:
                    case ListViewHitTestLocations.LeftOfClientArea:
                    case ListViewHitTestLocations.RightOfClientArea:
                        // Returning without calling base.WndProc drops the click, so the ListView
                        // never processes it.
                        return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
