/*
 * Turns one column of a ListView into clickable links. The constructor attaches two mouse handlers
 * to the given ListView. The MouseMove handler shows a hand cursor while the pointer is over one
 * of this column's cells, and the default cursor elsewhere. The MouseUp handler reads the clicked
 * row's Tag as a URL and launches it with Process.Start. Both handlers find the column under the
 * pointer by comparing the sub-item's position with this header's Index.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace KSuiteCommon.Controls.Decorators
{
    public class ClickableURLColumnHeader : ColumnHeader
    {
        #region Properties
        protected ListView m_referenceListView { get; private set; }
        #endregion

        #region Constructor
        public ClickableURLColumnHeader(string i_text, 
                                        int i_width, 
                                        HorizontalAlignment i_alignment, 
                                        ListView i_listView)
        {
            Text = i_text;
            Width = i_width;
            TextAlign = i_alignment;
            m_referenceListView = i_listView;

            // With a null ListView no handlers are attached, so the header behaves as a plain
            // column.
            if (m_referenceListView != null)
            {
                m_referenceListView.MouseMove += new MouseEventHandler(referenceListView_MouseMove);
                m_referenceListView.MouseUp += new MouseEventHandler(referenceListView_MouseUp);
            }
        }
        #endregion

        #region Private methods
        private void referenceListView_MouseUp(object sender, MouseEventArgs e)
        {
            ListView source = sender as ListView;

            if (source != null)
            {
                ListViewItem selection = source.GetItemAt(e.X, e.Y);

                // HitTest finds the cell under the pointer. IndexOf gives that cell's column
                // position, which must equal this header's position in the ListView's Columns.
                if (selection != null && selection.SubItems.IndexOf(source.HitTest(e.Location).SubItem) == Index)
                {
                    try
                    {
                        // A click on this column's cell opens the Tag URL. Text that is not a URL is
                        // ignored silently.
                        Uri url = new Uri(GetActionURL(selection));
                        Process.Start(url.ToString());
                    }
                    catch (UriFormatException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The Tag must be non-null. Its string form is the link text. A relative string such as
        /// "page" has no scheme, so new Uri throws UriFormatException.
        /// </summary>
        private string GetActionURL(ListViewItem i_selection)
        {
            return i_selection.Tag.ToString();
        }

        private void referenceListView_MouseMove(object sender, MouseEventArgs e)
        {
            ListView source = sender as ListView;

            if (source != null)
            {
                ListViewHitTestInfo info = source.HitTest(e.Location);

                // SubItem is non-null only when the pointer is over a cell, and then Item is set
                // too.
                if (info.SubItem != null && info.Item.SubItems.IndexOf(info.SubItem) == Index)
                {
                    source.Cursor = Cursors.Hand;
                }
                else
                {
                    source.Cursor = Cursors.Default;
                }
            }
        }
        #endregion
    }
}
