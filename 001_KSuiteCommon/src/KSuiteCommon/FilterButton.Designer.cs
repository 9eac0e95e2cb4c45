namespace KSuiteCommon
{
    partial class FilterButton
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ButtonFilter = new KSuiteCommon.InteractiveButton();
            this.RemoveFilter = new KSuiteCommon.InteractiveButton();
            this.SuspendLayout();
            // 
            // ButtonFilter
            // 
            this.ButtonFilter.BackColor = System.Drawing.Color.Transparent;
            this.ButtonFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonFilter.DisabledImage = null;
            this.ButtonFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonFilter.HoverColor = System.Drawing.SystemColors.ControlText;
            this.ButtonFilter.HoverImage = null;
            this.ButtonFilter.IdleColor = System.Drawing.Color.Black;
            this.ButtonFilter.IdleImage = null;
            this.ButtonFilter.Location = new System.Drawing.Point(30, 0);
            this.ButtonFilter.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonFilter.MouseDownImage = null;
            this.ButtonFilter.Name = "ButtonFilter";
            this.ButtonFilter.Size = new System.Drawing.Size(155, 30);
            this.ButtonFilter.TabIndex = 1;
            this.ButtonFilter.UseVisualStyleBackColor = false;
            // 
            // RemoveFilter
            // 
            this.RemoveFilter.BackColor = System.Drawing.Color.Transparent;
            this.RemoveFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.RemoveFilter.DisabledImage = null;
            this.RemoveFilter.Dock = System.Windows.Forms.DockStyle.Left;
            this.RemoveFilter.HoverColor = System.Drawing.SystemColors.ControlText;
            this.RemoveFilter.HoverImage = null;
            this.RemoveFilter.IdleColor = System.Drawing.Color.Black;
            this.RemoveFilter.IdleImage = null;
            this.RemoveFilter.Location = new System.Drawing.Point(0, 0);
            this.RemoveFilter.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.RemoveFilter.MouseDownImage = null;
            this.RemoveFilter.Name = "RemoveFilter";
            this.RemoveFilter.Size = new System.Drawing.Size(30, 30);
            this.RemoveFilter.TabIndex = 0;
            this.RemoveFilter.UseVisualStyleBackColor = false;
            this.RemoveFilter.Click += new System.EventHandler(this.RemoveFilter_Click);
            // 
            // FilterButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ButtonFilter);
            this.Controls.Add(this.RemoveFilter);
            this.Name = "FilterButton";
            this.Size = new System.Drawing.Size(185, 30);
            this.SizeChanged += new System.EventHandler(this.FilterButton_SizeChanged);
            this.ResumeLayout(false);
        }

        #endregion

        private InteractiveButton RemoveFilter;
        private InteractiveButton ButtonFilter;
    }
}
