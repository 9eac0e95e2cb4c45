namespace KSuiteCommon
{
    partial class DropDownCheckedList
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
            this.CheckedItemList = new System.Windows.Forms.CheckedListBox();
            this.DropDownButton = new InteractiveButton();
            this.DockPanel = new System.Windows.Forms.Panel();
            this.DockPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CheckedItemList
            // 
            this.CheckedItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckedItemList.FormattingEnabled = true;
            this.CheckedItemList.Location = new System.Drawing.Point(0, 44);
            this.CheckedItemList.Name = "CheckedItemList";
            this.CheckedItemList.Size = new System.Drawing.Size(272, 348);
            this.CheckedItemList.TabIndex = 1;
            // 
            // DropDownButton
            // 
            this.DropDownButton.BackColor = System.Drawing.Color.Transparent;
            this.DropDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DropDownButton.DisabledImage = null;
            this.DropDownButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.DropDownButton.HoverColor = System.Drawing.SystemColors.ControlText;
            this.DropDownButton.HoverImage = null;
            this.DropDownButton.IdleColor = System.Drawing.Color.Black;
            this.DropDownButton.IdleImage = null;
            this.DropDownButton.Location = new System.Drawing.Point(0, 0);
            this.DropDownButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.DropDownButton.MouseDownImage = null;
            this.DropDownButton.Name = "DropDownButton";
            this.DropDownButton.Size = new System.Drawing.Size(272, 44);
            this.DropDownButton.TabIndex = 0;
            this.DropDownButton.UseVisualStyleBackColor = false;
            // 
            // DockPanel
            // 
            this.DockPanel.Controls.Add(this.CheckedItemList);
            this.DockPanel.Controls.Add(this.DropDownButton);
            this.DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DockPanel.Location = new System.Drawing.Point(0, 0);
            this.DockPanel.Name = "DockPanel";
            this.DockPanel.Size = new System.Drawing.Size(272, 392);
            this.DockPanel.TabIndex = 2;
            // 
            // DropDownCheckedList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.DockPanel);
            this.Name = "DropDownCheckedList";
            this.Size = new System.Drawing.Size(272, 392);
            this.DockPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private InteractiveButton DropDownButton;
        private System.Windows.Forms.CheckedListBox CheckedItemList;
        private System.Windows.Forms.Panel DockPanel;
    }
}
