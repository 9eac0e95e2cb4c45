/*
 * Splash form that shows a themed image with a centred caption, scaled to the window size, and
 * offers a timed skip prompt. Setting ScreenTheme picks the image and re-centres the form;
 * ApplySize rescales the form to that image, so a theme with a loaded image must already be in
 * place. StartSkip shows the prompt and starts a one-second timer counting down m_counter; a click
 * calls StopSkip(true), reaching zero calls StopSkip(false), and StopSkip raises SkipResult with
 * that choice.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using KSuiteGlobals;

namespace KSuiteCommon
{
	public partial class SplashScreen : BaseForm
	{
        #region Enums
        public enum Theme : int { Loading, KTagLoading, KessLoading };
        #endregion
        #region Attributes

        private const float sizeFactorSmall = 1.41f;
        private const float topLabelStart = 126f;
        private const float skipPanelY = 132f;

        public String label = String.Empty;

        public int topLabel;

        private Theme m_theme;

        /// <summary>
        /// Seconds left on the skip prompt; counted down once per timer tick and not reset by
        /// StartSkip.
        /// </summary>
        private int m_counter = 5;

        #endregion // Attributes

		#region Constructors
		public SplashScreen()
		{
			InitializeComponent();
			
			Progress = 0;
			ScreenTheme = Theme.Loading;
		}
        #endregion // Constructors

        #region Properties
        public int Progress
		{
			get { return w_prgProgress.Value; }
			set { w_prgProgress.Value = value; }
		}

		public Theme ScreenTheme
		{
			set
			{
				m_theme = value;
				ApplyTheme();
			}
		}
		#endregion Properties

		#region Private Methods
		private void ApplyTheme()
		{
			// Collapses the progress bar to zero height each time a theme is applied.
			w_prgProgress.Height = 0;
			w_prgProgress.Style = ProgressBarStyle.Marquee;
			w_prgProgress.MarqueeAnimationSpeed = 15;

			switch (m_theme)
			{
				case Theme.Loading:
                    SetMainImage(KSuiteStaticGlobals.SetImage("C_SplashKSuite.gif"));
					break;
				case Theme.KTagLoading:
                    SetMainImage(KSuiteStaticGlobals.SetImage("C_SplashKTag.gif"));
					break;
				case Theme.KessLoading:
                    SetMainImage(KSuiteStaticGlobals.SetImage("C_SplashKess.gif"));
					break;
				default:
					break;
			}

            SkipUpdateLabel.Font = KSuiteStaticGlobals.FontRegularSize11;
            SkipTimeLabel.Font = KSuiteStaticGlobals.FontBoldSize11;
            SkipPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("S_SplashSkipUpdate.bin");
			SkipPanel.BackgroundImageLayout = ImageLayout.Stretch;

			CenterScreen();
		}

        public override void ApplySize(WindowSizeManager.Size i_size)
		{
			if (this.InvokeRequired)
			{
				// Runs again on the form's thread when called from another, since controls are
				// touched below.
				this.Invoke(new Action(() => ApplySize(i_size)));
				return;
			}

			base.ApplySize(i_size);

			float newSizeFactor = 1;

			switch (i_size)
			{
				case WindowSizeManager.Size.Small:
					newSizeFactor = sizeFactorSmall;
					break;
				case WindowSizeManager.Size.Medium:
				case WindowSizeManager.Size.Large:
					newSizeFactor = 1.0f;
					break;
				default:
					newSizeFactor = 1.0f;
					break;
			}

			// Small divides by 1.41: the caption row goes from 126 to 89, and a 600-pixel-wide
			// image gives a 425-pixel form.
			topLabel = (int)(topLabelStart / newSizeFactor);

			this.Width = (int)(PictureBox.Image.Width / newSizeFactor);
			this.Height = (int)(PictureBox.Image.Height / newSizeFactor);

			SkipPanel.Location = new Point(
				this.Width / 2 - SkipPanel.Width / 2,
				(int)(skipPanelY/newSizeFactor));

			// Re-applying the theme restores its image and centres the resized form.
			ApplyTheme();
		}

		private void SetMainImage(Image i_image)
		{
			// A missing image leaves the previous one, which ApplySize still measures.
			if (i_image == null) return;
			PictureBox.Image = i_image;
		}

		private void PictureBox_Paint(object sender, PaintEventArgs e)
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
            e.Graphics.DrawString(label, KSuiteStaticGlobals.FontRegularSize13, System.Drawing.Brushes.Black, new Point(Width / 2, topLabel), sf);
			sf.Dispose();
		}
		#endregion Private Methods

		#region Events
		public event SkipResultEventHandler SkipResult;

		public void StartSkip()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(() => StartSkip()));
				return;
			}

			if (Localizer != null)
				SkipUpdateLabel.Text = Localizer.GetString("IDS_SKIP_UPDATE");

			SkipPanel.Visible = true;
			SkipTimer.Enabled = true;

			SkipTimeLabel.Text = m_counter.ToString();
		}

		public void StopSkip(bool i_DoSkip)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(() => StopSkip(i_DoSkip)));
				return;
			}

			SkipPanel.Visible = false;
			SkipTimer.Enabled = false;
			if (SkipResult != null)
			{
				SkipResult(this, new SkipResultEventArgs()
					{
						DoSkip = i_DoSkip
					});
			}
		}

		private void SkipButton_Click(object sender, EventArgs e)
		{
			StopSkip(true);
		}
		#endregion Events

		private void SkipTimer_Tick(object sender, EventArgs e)
		{
			// With m_counter at 5 the label reads 5, ticks show 4 down to 0, and the sixth tick
			// declines the skip.
			if (m_counter > 0)
			{
				m_counter--;
				SkipTimeLabel.Text = m_counter.ToString();
			}
			else
			{
				StopSkip(false);
			}
		}
		
    }

}
