/*
 * Composite control that pairs a filter button, which fills the control, with a narrow remove
 * button docked on its left. Setting FilterString raises FilterChange when the value actually
 * changes, and it shows the remove button only while a filter is set. Clicking remove clears the
 * filter through that same setter.
 */
using System;
using System.Windows.Forms;

namespace KSuiteCommon
{
    public partial class FilterButton : UserControl
    {
        public FilterButton()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Browsable(true)]
        public event OnFilterChange FilterChange;
        public delegate void OnFilterChange(object sender, FilterEventArgs e);

        [System.ComponentModel.Browsable(true)]
        public string FilterButtonText
        {
            get { return ButtonFilter.Text; }
            set { ButtonFilter.Text = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public string RemoveFilterButtonText
        {
            get { return RemoveFilter.Text; }
            set { RemoveFilter.Text = value; }
        }

        /// <summary>
        /// Writing this field directly skips both the FilterChange event and the visibility update
        /// that the property performs.
        /// </summary>
        internal string filterString;
        [System.ComponentModel.Browsable(true)]
        public string FilterString
        {
            get { return filterString; }
            set
            {
                // Setting the same text twice raises FilterChange only once.
                if (filterString != value)
                {
                    filterString = value;
                    if (FilterChange != null)
                    {
                        FilterEventArgs args = new FilterEventArgs(filterString);
                        this.FilterChange(this, args);
                    }
                }
                // Visibility is refreshed on every set, even when the value did not change; null
                // and empty both hide the remove button.
                if (string.IsNullOrEmpty(filterString))
                {
                    RemoveFilter.Visible = false;
                }
                else
                {
                    RemoveFilter.Visible = true;
                }
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public InteractiveButton Remove
        {
            get { return RemoveFilter; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public InteractiveButton Filter
        {
            get { return ButtonFilter; }
        }

        void FilterButton_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the remove button square: a control 30 pixels high gives it a width of 30, and
            // the filter button fills the rest.
            RemoveFilter.Width = this.Height;
        }

        void RemoveFilter_Click(object sender, System.EventArgs e)
        {
            // Because this goes through the property, clearing a non-empty filter raises
            // FilterChange with an empty Filter and hides the button.
            FilterString = string.Empty;
        }
    }

    public class FilterEventArgs : System.EventArgs
    {
        private string privateFilter;
        public FilterEventArgs(string Filter)
        {
            privateFilter = Filter;
        }

        public string Filter
        {
            get { return privateFilter; }
        }
    }
}
