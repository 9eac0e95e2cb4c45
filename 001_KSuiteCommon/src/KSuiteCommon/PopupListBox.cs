/*
 * Draws a list box entirely by hand. With UserPaint set, OnPaint walks the items from TopIndex,
 * builds a DrawItemEventArgs for each one and calls OnDrawItem, which paints either a background
 * image or a fill and then the centered text. Selected rows use the selected image and color, and
 * other rows use the default ones. A transparent BackColor is painted in OnPaintBackground by
 * asking the theme API for the parent's background. Property setters and selection changes call
 * Invalidate so the rows are drawn again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace KSuiteCommon
{
    public class PopupListBox : ListBox
    {
        #region Property

        /// <summary>
        /// Colore testo default
        /// </summary>
        [Browsable(true)]
        [Description("Colore testo item default")]
        public Color ItemDefaultForeColor
        {
            get
            {
                return itemDefaultForeColor;
            }
            set
            {
                this.itemDefaultForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Colore testo selezionato
        /// </summary>
        [Browsable(true)]
        [Description("Colore testo item selezionato")]
        public Color ItemSelectedForeColor
        {
            get
            {
                return itemSelectedForeColor;
            }
            set
            {
                this.itemSelectedForeColor = value;
                this.Invalidate();
            }
        }        

        /// <summary>
        /// Immagine di sfondo default
        /// </summary>
        [Browsable(true)]
        [Description("Immagine di sfondo item default")]
        public Image ItemDefaultImage
        {
            get
            {
                return itemDefaultImage;
            }
            set
            {
                this.itemDefaultImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Immagine di sfondo selezionato
        /// </summary>
        [Browsable(true)]
        [Description("Immagine di sfondo item selezionato")]
        public Image ItemSelectedImage
        {
            get
            {
                return itemSelectedImage;
            }
            set
            {
                this.itemSelectedImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Immagine di sfondo
        /// </summary>
        [Browsable(false)]
        [Description("Immagine di sfondo")]
        public Image Background
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                this.backgroundImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Oggetto chiamante
        /// </summary>
        public object ListInvoker
        {
            get 
            {
                return listInvoker;
            }
            set 
            {
                listInvoker = value;
            }
        }

        /// <summary>
        /// Colore di default dei caratteri
        /// </summary>
        public override Color ForeColor
        {
	        get
	        {
                 return base.ForeColor;
	        }
	        // Setting ForeColor overwrites both item colors, so ItemDefaultForeColor and
	        // ItemSelectedForeColor must be set after it, not before.
	        set
	        {
                base.ForeColor = value;
                this.itemDefaultForeColor = base.ForeColor;
                this.itemSelectedForeColor = base.ForeColor;
	        }
        }

        /// <summary>
        /// Altezza row listbox
        /// </summary>
        public override int ItemHeight
        {
            get
            {
                return base.ItemHeight;
            }
            set
            {
                // Invalidating makes OnPaint stack the rows again at the new height.
                base.ItemHeight = value;
                this.Invalidate();
            }
        }

        #endregion           
     
        #region Costructor
        /// <summary>
        /// Costruttore
        /// </summary>
        public PopupListBox()
        {
            // UserPaint makes OnPaint draw the rows, and AllPaintingInWmPaint moves background
            // painting into WM_PAINT. OptimizedDoubleBuffer together with DoubleBuffered reduces
            // flicker on each Invalidate.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DoubleBuffered = true;
            // Both item colors start from the ForeColor the control has at construction time.
            this.itemDefaultForeColor = this.ForeColor;
            this.itemSelectedForeColor = this.ForeColor;
            this.itemDefaultImage = null;
            this.itemSelectedImage = null;
            this.backgroundImage = null;
            // Centers the text both horizontally and vertically inside each row's bounds.
            this.itemStringFormat = new StringFormat();
            this.itemStringFormat.LineAlignment = StringAlignment.Center;
            this.itemStringFormat.Alignment = StringAlignment.Center;
        }
        #endregion        

        #region Private Property
        private Color itemSelectedForeColor;
        private Color itemDefaultForeColor;
        private Image itemSelectedImage;
        private Image itemDefaultImage;
        private Image backgroundImage;
        private StringFormat itemStringFormat;
        private object listInvoker;
        #endregion

        #region Private Interop
        [System.Runtime.InteropServices.DllImport("uxtheme", ExactSpelling = true)]
        public extern static Int32 DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, ref Rectangle pRect);
        #endregion

        #region Private method
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The count check guards the Items lookup by e.Index, so nothing is drawn for an empty
            // list.
            if (this.Items.Count > 0)
            {
                Brush backBrush = null;
                Image backImage = null;
                Brush txtBrush = null;
                string  txtItem = this.Items[e.Index].ToString();
                
                // Se la riga è selezionata imposta le apposite proprietà
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    // CornflowerBlue is fixed here and is used only when no selected image is set.
                    backBrush = new SolidBrush(Color.CornflowerBlue);
                    backImage = this.itemSelectedImage;
                    txtBrush = new SolidBrush(this.itemSelectedForeColor);
                }
                else
                {
                    backBrush = new SolidBrush(this.BackColor);
                    backImage = this.itemDefaultImage;
                    txtBrush = new SolidBrush(this.itemDefaultForeColor);
                }

                // When an image is set, it replaces the fill entirely and is stretched to the row
                // bounds.
                if (backImage != null)
                {
                    e.Graphics.DrawImage(backImage, e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(backBrush, e.Bounds);                
                }
                
                e.Graphics.DrawString(txtItem, this.Font, txtBrush, e.Bounds, this.itemStringFormat);
                // Both brushes are created on each call and released here once the text is drawn.
                backBrush.Dispose();
                txtBrush.Dispose();
            }
        }

        /// <summary>
        /// Colorazione background control
        /// </summary>
        /// <param name="pevent">PaintEventArgs</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Only an exactly Transparent BackColor takes the theme path, and every other color
            // uses the base background.
            if (this.BackColor == Color.Transparent)
            {
                // GetHdc locks the Graphics until ReleaseHdc, so no Graphics drawing may run
                // between the two calls.
                IntPtr hdc = pevent.Graphics.GetHdc();
                Rectangle rect = this.ClientRectangle;
                DrawThemeParentBackground(this.Handle, hdc, ref rect);
                pevent.Graphics.ReleaseHdc(hdc);
            }
            else
            {
                base.OnPaintBackground(pevent);
            }
        }

        /// <summary>
        /// Override OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Rows are stacked from this Y in steps of ItemHeight. With ItemHeight 20, TopIndex 3
            // and offset 0, item 3 sits at y 0 and item 4 at y 20.
            Int32 itemYPos = this.AutoScrollOffset.Y;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Itera tra le rows della lista per disegnarle
            if (this.Items.Count > 0)
            {
                // The loop runs to the last item rather than stopping at the bottom of the client
                // area, so rows below the visible area are drawn too.
                for (int i = this.TopIndex; i < this.Items.Count; ++i)
                {
                    // Only Selected or Default is passed, so focus and other states never reach
                    // OnDrawItem from this loop.
                    DrawItemState dis = (SelectedIndices.Contains(i)) ? DrawItemState.Selected : DrawItemState.Default;
                    Rectangle rect = new Rectangle(0, itemYPos, this.ClientRectangle.Width, this.ItemHeight);
                    DrawItemEventArgs diargs = new DrawItemEventArgs(e.Graphics, this.Font, rect, i, dis);
                    this.OnDrawItem(diargs);
                    itemYPos += this.ItemHeight;
                }
            }
        }

        /// <summary>
        /// Ridisegna background control
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Forces OnPaint to redraw every row, so the selected colors and image move to the new
            // item.
            this.Invalidate();
        }

        /// <summary>
        /// Ridisegna background control
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            // Repaints for the same reason as a change of selected index.
            this.Invalidate();
        }
        #endregion
    }
}
