using System;
using System.Drawing;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// Button of a BaseButtonForm grid: fills its cell (a cell of an auto-sized grid takes the
    /// button's size) and shows the text that its localizer gives for TextID. Setting the
    /// localizer or the TextID translates the text at once.
    /// </summary>
    public class BaseButton : InteractiveButton, ILocalizableControl
    {
        private ILocalizer m_localizer;
        private String m_textID;

        public BaseButton()
        {
            Dock = DockStyle.Fill;
            Size = new Size(270, 80);
        }

        public ILocalizer Localizer
        {
            get { return m_localizer; }
            set { m_localizer = value; Localize(); }
        }

        public String TextID
        {
            get { return m_textID; }
            set { m_textID = value; Localize(); }
        }

        /// <summary>
        /// Without a localizer or a TextID the text stays as it is.
        /// </summary>
        public void Localize()
        {
            if (m_localizer != null && !String.IsNullOrEmpty(m_textID))
                Text = m_localizer.GetString(m_textID);
        }
    }
}
