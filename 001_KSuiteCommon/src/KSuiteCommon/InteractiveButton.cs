using System;
using System.Drawing;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// Flat button drawn with background images: the idle image at rest, the hover image under
    /// the mouse, the mouse-down image while pressed and the disabled image while disabled. A
    /// missing image falls back to the idle one; with no image at all the background is left as
    /// it is. The text takes HoverColor under the mouse and IdleColor otherwise.
    /// </summary>
    public class InteractiveButton : Button
    {
        private Image m_disabledImage;
        private Image m_hoverImage;
        private Image m_idleImage;
        private Image m_mouseDownImage;
        private Color m_hoverColor;
        private Color m_idleColor;

        private bool m_mouseOver = false;
        private bool m_mouseDown = false;

        public InteractiveButton()
        {
            // Flat style with no border and transparent mouse-over and mouse-down back colours, so
            // only the images show the state. The standard highlight would otherwise paint over
            // them.
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
        }

        public Image DisabledImage
        {
            get { return m_disabledImage; }
            set { m_disabledImage = value; UpdateLook(); }
        }

        public Image HoverImage
        {
            get { return m_hoverImage; }
            set { m_hoverImage = value; UpdateLook(); }
        }

        public Image IdleImage
        {
            get { return m_idleImage; }
            set { m_idleImage = value; UpdateLook(); }
        }

        public Image MouseDownImage
        {
            get { return m_mouseDownImage; }
            set { m_mouseDownImage = value; UpdateLook(); }
        }

        public Color HoverColor
        {
            get { return m_hoverColor; }
            set { m_hoverColor = value; UpdateLook(); }
        }

        public Color IdleColor
        {
            get { return m_idleColor; }
            set { m_idleColor = value; UpdateLook(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_mouseOver = true;
            UpdateLook();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_mouseOver = false;
            // Leaving also clears the pressed state, so dragging off while holding the button does
            // not keep the mouse-down image.
            m_mouseDown = false;
            UpdateLook();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Only the left button shows the pressed image, but OnMouseUp clears it for any
            // button.
            if (mevent.Button == MouseButtons.Left)
            {
                m_mouseDown = true;
                UpdateLook();
            }
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            m_mouseDown = false;
            UpdateLook();
            base.OnMouseUp(mevent);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // A disabled button drops its hover and press state. After re-enabling it shows the
            // idle look until the mouse enters again.
            if (!Enabled)
            {
                m_mouseOver = false;
                m_mouseDown = false;
            }
            UpdateLook();
            base.OnEnabledChanged(e);
        }

        private void UpdateLook()
        {
            Image image;
            if (!Enabled)
                image = m_disabledImage;
            else if (m_mouseDown)
                image = m_mouseDownImage ?? m_hoverImage;
            else if (m_mouseOver)
                image = m_hoverImage;
            else
                image = null;

            image = image ?? m_idleImage;
            // With no image at all, the previous BackgroundImage stays, so clearing every image
            // never blanks the button.
            if (image != null)
                BackgroundImage = image;

            // A disabled button always uses IdleColor.
            ForeColor = (Enabled && m_mouseOver) ? m_hoverColor : m_idleColor;
        }
    }
}
