using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// Base of every window of the suite. It holds the localizer, closes on Esc when the form
    /// allows it, lays itself out for the current window size when it loads and can centre itself
    /// on the screen.
    /// </summary>
    public class BaseForm : Form, IResizableUIObject
    {
        /// <summary>
        /// The folder of WindowSizeResourceManager's files, relative to the current directory.
        /// </summary>
        private const string WindowSizeResourceFolder = "resx";

        /// <summary>
        /// The translator of the form's texts; a language change reaches open forms through
        /// ILocalizer.TranslateAll.
        /// </summary>
        public ILocalizer Localizer { get; set; }

        /// <summary>
        /// True by default: Esc closes the form. Derived forms narrow it.
        /// </summary>
        protected virtual bool FormClosesOnEscKey
        {
            get { return true; }
        }

        /// <summary>
        /// The current window size is applied first, then the texts, so a localized text lands
        /// on the final layout. Nothing runs in the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            ApplySize(WindowSizeManager.Instance.CurrentSize);

            if (Localizer != null)
                Localize();
        }

        /// <summary>
        /// Seen before the focused control when KeyPreview is on. Closing a modal form this way
        /// gives DialogResult.Cancel.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && FormClosesOnEscKey)
            {
                e.Handled = true;
                Close();
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Hands the form's localizer to every ILocalizableControl at any depth and lets each
        /// translate its own text. Needs a Localizer.
        /// </summary>
        public virtual void Localize()
        {
            LocalizeControls(Controls);
        }

        private void LocalizeControls(Control.ControlCollection i_controls)
        {
            foreach (Control control in i_controls)
            {
                ILocalizableControl localizable = control as ILocalizableControl;
                if (localizable != null)
                {
                    localizable.Localizer = Localizer;
                    localizable.Localize();
                }
                LocalizeControls(control.Controls);
            }
        }

        /// <summary>
        /// Reads the layout for the size from the window-size resource files of this form and of
        /// its base forms, then passes the size to every IResizableUIObject among the controls.
        /// The files sit in the resx folder of the current directory: without that folder the
        /// designer layout stays, and a missing file in it changes nothing.
        /// </summary>
        public virtual void ApplySize(WindowSizeManager.Size i_size)
        {
            SuspendLayout();
            if (Directory.Exists(WindowSizeResourceFolder))
            {
                WindowSizeResourceManager resources = new WindowSizeResourceManager(this, i_size);
                resources.ApplyResources(this);
            }
            ApplySizeToControls(Controls, i_size);
            ResumeLayout();
        }

        private void ApplySizeToControls(Control.ControlCollection i_controls, WindowSizeManager.Size i_size)
        {
            foreach (Control control in i_controls)
            {
                IResizableUIObject resizable = control as IResizableUIObject;
                if (resizable != null)
                    resizable.ApplySize(i_size);
                ApplySizeToControls(control.Controls, i_size);
            }
        }

        /// <summary>
        /// Prepares the form for the background images that derived forms load: painted double
        /// buffered and stretched over the whole window.
        /// </summary>
        protected virtual void LoadGraphics()
        {
            DoubleBuffered = true;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Centres the form on the working area of the screen it is on. The start position
        /// becomes Manual, so showing the form keeps this place.
        /// </summary>
        public void CenterScreen()
        {
            Rectangle area = Screen.FromControl(this).WorkingArea;

            StartPosition = FormStartPosition.Manual;
            Location = new Point(
                area.Left + (area.Width - Width) / 2,
                area.Top + (area.Height - Height) / 2);
        }

        /// <summary>
        /// The confirm action: closes the form with DialogResult.OK. Forms that save something
        /// override it.
        /// </summary>
        protected virtual void SaveButtonAction()
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
