namespace KSuiteCommon
{
	partial class SplashScreen
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.w_prgProgress = new System.Windows.Forms.ProgressBar();
			this.w_pnlMain = new System.Windows.Forms.Panel();
			this.SkipPanel = new System.Windows.Forms.Panel();
			this.SkipUpdateLabel = new System.Windows.Forms.Label();
			this.SkipTimeLabel = new System.Windows.Forms.Label();
			this.PictureBox = new System.Windows.Forms.PictureBox();
			this.SkipTimer = new System.Windows.Forms.Timer(this.components);
			this.w_pnlMain.SuspendLayout();
			this.SkipPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// w_prgProgress
			// 
			this.w_prgProgress.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.w_prgProgress, "w_prgProgress");
			this.w_prgProgress.Name = "w_prgProgress";
			this.w_prgProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// w_pnlMain
			// 
			resources.ApplyResources(this.w_pnlMain, "w_pnlMain");
			this.w_pnlMain.Controls.Add(this.SkipPanel);
			this.w_pnlMain.Controls.Add(this.PictureBox);
			this.w_pnlMain.Name = "w_pnlMain";
			// 
			// SkipPanel
			// 
			this.SkipPanel.BackColor = System.Drawing.Color.Transparent;
			this.SkipPanel.Controls.Add(this.SkipUpdateLabel);
			this.SkipPanel.Controls.Add(this.SkipTimeLabel);
			resources.ApplyResources(this.SkipPanel, "SkipPanel");
			this.SkipPanel.Name = "SkipPanel";
			// 
			// SkipUpdateLabel
			// 
			resources.ApplyResources(this.SkipUpdateLabel, "SkipUpdateLabel");
			this.SkipUpdateLabel.Name = "SkipUpdateLabel";
			this.SkipUpdateLabel.Click += new System.EventHandler(this.SkipButton_Click);
			// 
			// SkipTimeLabel
			// 
			resources.ApplyResources(this.SkipTimeLabel, "SkipTimeLabel");
			this.SkipTimeLabel.Name = "SkipTimeLabel";
			this.SkipTimeLabel.Click += new System.EventHandler(this.SkipButton_Click);
			// 
			// PictureBox
			// 
			resources.ApplyResources(this.PictureBox, "PictureBox");
			this.PictureBox.Name = "PictureBox";
			this.PictureBox.TabStop = false;
			this.PictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox_Paint);
			// 
			// SkipTimer
			// 
			this.SkipTimer.Interval = 1000;
			this.SkipTimer.Tick += new System.EventHandler(this.SkipTimer_Tick);
			// 
			// SplashScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.w_pnlMain);
			this.Controls.Add(this.w_prgProgress);
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.w_pnlMain.ResumeLayout(false);
			this.SkipPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ProgressBar w_prgProgress;
		private System.Windows.Forms.Panel w_pnlMain;
		private System.Windows.Forms.PictureBox PictureBox;
		private System.Windows.Forms.Timer SkipTimer;
		private System.Windows.Forms.Panel SkipPanel;
		private System.Windows.Forms.Label SkipTimeLabel;
		private System.Windows.Forms.Label SkipUpdateLabel;
	}
}
