/*
 * A user control whose header button supplies the control's Text and Font, and whose DropDown flag
 * shows or hides the checked list docked below that button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KSuiteCommon
{
    public partial class DropDownCheckedList : UserControl
    {
        public override String Text
        {
            get
            {
                return DropDownButton.Text;
            }
            set
            {
                DropDownButton.Text = value;
            }
        }

        public new Font Font
        {
            get
            {
                return DropDownButton.Font;
            }
            set
            {
                DropDownButton.Font = value;
            }
        }

        public Boolean DropDown
        {
            get { return m_showDropDown; }
            set
            {
                m_showDropDown = value;

                // Only the list's visibility follows the flag; the stored value is what the getter
                // returns, and the list's items are left untouched.
                CheckedItemList.Visible = m_showDropDown;
            }
        }

        private Boolean m_showDropDown = false;

        public DropDownCheckedList()
        {
            InitializeComponent();
        }

        private void DropDownList()
        {
            Application.DoEvents();
        }
    }
}
