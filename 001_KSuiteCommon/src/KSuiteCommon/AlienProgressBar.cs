using System;
using System.Windows.Forms;
using System.Drawing;

namespace KSuiteCommon
{
	/// <summary>
	/// Progress bar drawn by this control itself with a solid yellow fill, on top of the
	/// visual-style track when one is available.
	/// </summary>
	public class AlienProgressBar : System.Windows.Forms.ProgressBar
	{
		SolidBrush AlienBrush = new SolidBrush(Color.FromArgb(255, 222, 212, 00));
		public AlienProgressBar()
		{
			InitializeComponent();

			// Turning on UserPaint makes WinForms call OnPaint below instead of drawing the native
			// bar.
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Rectangle rec = pe.ClipRectangle;
			// The width comes from the clip rectangle, so a partial repaint scales the fill to the
			// clipped area. It also assumes a 0 to 100 range. Example: Value 51 and width 200 give
			// ceil(50*200/100) = 100. Value 0 gives a negative width, and then nothing is drawn.
			int DrawingWidth = (int)Math.Ceiling((Value - 1) * rec.Width / 100d);
			if (ProgressBarRenderer.IsSupported)
			{
				ProgressBarRenderer.DrawHorizontalBar(pe.Graphics, pe.ClipRectangle);
			}
			// The fill is inset by one pixel at the top, left and bottom so the track border stays
			// visible.
			pe.Graphics.FillRectangle(AlienBrush, 1, 1, DrawingWidth, rec.Height - 2);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				AlienBrush.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Codice generato da Progettazione componenti

		/// <summary> 
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
