using System;
using System.Collections;
using System.Windows.Forms;


namespace KSuiteCommon
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        public ListViewItemComparer()
        { }

        /// <summary>
        /// This method is inherited from the IComparer interface.
        /// It compares the two objects passed by the concatenated text of their sub items.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if "x" is less than "y" and positive if "x" is greater than "y"</returns>
        public int Compare(Object x, Object y)
        {
            // Both items must be ListViewItems; each joins all of its own sub items.
            ListViewItem ItemX = (ListViewItem)x;
            ListViewItem ItemY = (ListViewItem)y;
            string sX = "";
            string sY = "";

            for (int i = 0; i < ItemX.SubItems.Count; i++)
            {
                sX += ItemX.SubItems[i].Text;
            }
            for (int i = 0; i < ItemY.SubItems.Count; i++)
            {
                sY += ItemY.SubItems[i].Text;
            }

            // The joined text compares as one string, so {"ab","c"} equals {"a","bc"}.
            return String.Compare(sX, sY);
        }
    }
}
