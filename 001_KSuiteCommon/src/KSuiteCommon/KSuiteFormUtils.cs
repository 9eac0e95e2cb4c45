using System;
using System.Drawing;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// Drawing shared by the suite's forms.
    /// </summary>
    public static class KSuiteFormUtils
    {
        /// <summary>
        /// Owner-draws one item of a list box: background, the item's display text (left,
        /// vertically centred, cut with an ellipsis) in the highlight colour when selected and in
        /// the list's colour otherwise, then the focus rectangle. An empty list draws with index
        /// -1, which draws nothing.
        /// </summary>
        public static void ListBoxDrawItem(ListBox i_listBox, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            e.DrawBackground();

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            Color textColor = selected ? SystemColors.HighlightText : i_listBox.ForeColor;
            string text = i_listBox.GetItemText(i_listBox.Items[e.Index]);

            TextRenderer.DrawText(e.Graphics, text, e.Font ?? i_listBox.Font, e.Bounds, textColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

            e.DrawFocusRectangle();
        }
    }
}
