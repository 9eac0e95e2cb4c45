namespace KSuiteCommon
{
    partial class KSuiteForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KSuiteForm));
            this.AlienLogoPanel = new System.Windows.Forms.Panel();
            this.FormLogoPanel = new System.Windows.Forms.Panel();
            this.FormTitleLabel = new System.Windows.Forms.Label();
            this.BackButtonPanel = new System.Windows.Forms.Panel();
            this.ManualButtonPanel = new System.Windows.Forms.Panel();
            this.AnnullaButtonPanel = new System.Windows.Forms.Panel();
            this.SaveButtonPanel = new System.Windows.Forms.Panel();
            this.StoreButtonPanel = new System.Windows.Forms.Panel();
            this.BackHomePanel = new System.Windows.Forms.Panel();
            this.accessoryObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.eCUObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.BackButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accessoryObjectBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCUObjectBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // AlienLogoPanel
            // 
            this.AlienLogoPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.AlienLogoPanel, "AlienLogoPanel");
            this.AlienLogoPanel.Name = "AlienLogoPanel";
            // 
            // FormLogoPanel
            // 
            this.FormLogoPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.FormLogoPanel, "FormLogoPanel");
            this.FormLogoPanel.Name = "FormLogoPanel";
            // 
            // FormTitleLabel
            // 
            this.FormTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.FormTitleLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            resources.ApplyResources(this.FormTitleLabel, "FormTitleLabel");
            this.FormTitleLabel.Name = "FormTitleLabel";
            // 
            // BackButtonPanel
            // 
            this.BackButtonPanel.BackColor = System.Drawing.Color.Transparent;
            this.BackButtonPanel.Controls.Add(this.ManualButtonPanel);
            this.BackButtonPanel.Controls.Add(this.AnnullaButtonPanel);
            this.BackButtonPanel.Controls.Add(this.SaveButtonPanel);
            this.BackButtonPanel.Controls.Add(this.StoreButtonPanel);
            this.BackButtonPanel.Controls.Add(this.BackHomePanel);
            resources.ApplyResources(this.BackButtonPanel, "BackButtonPanel");
            this.BackButtonPanel.Name = "BackButtonPanel";
            // 
            // ManualButtonPanel
            // 
            this.ManualButtonPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ManualButtonPanel, "ManualButtonPanel");
            this.ManualButtonPanel.Name = "ManualButtonPanel";
            this.ManualButtonPanel.Click += new System.EventHandler(this.ManualButtonPanel_Click);
            this.ManualButtonPanel.MouseEnter += new System.EventHandler(this.ManualButtonPanel_MouseEnter);
            this.ManualButtonPanel.MouseLeave += new System.EventHandler(this.ManualButtonPanel_MouseLeave);
            // 
            // AnnullaButtonPanel
            // 
            this.AnnullaButtonPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.AnnullaButtonPanel, "AnnullaButtonPanel");
            this.AnnullaButtonPanel.Name = "AnnullaButtonPanel";
            this.AnnullaButtonPanel.Click += new System.EventHandler(this.AnnullaButton_Click);
            this.AnnullaButtonPanel.MouseEnter += new System.EventHandler(this.AnnullaButtonPanel_MouseEnter);
            this.AnnullaButtonPanel.MouseLeave += new System.EventHandler(this.AnnullaButtonPanel_MouseLeave);
            // 
            // SaveButtonPanel
            // 
            this.SaveButtonPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.SaveButtonPanel, "SaveButtonPanel");
            this.SaveButtonPanel.Name = "SaveButtonPanel";
            this.SaveButtonPanel.Click += new System.EventHandler(this.SaveButtonPanel_Click);
            this.SaveButtonPanel.MouseEnter += new System.EventHandler(this.SaveButtonPanel_MouseEnter);
            this.SaveButtonPanel.MouseLeave += new System.EventHandler(this.SaveButtonPanel_MouseLeave);
            // 
            // StoreButtonPanel
            // 
            this.StoreButtonPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.StoreButtonPanel, "StoreButtonPanel");
            this.StoreButtonPanel.Name = "StoreButtonPanel";
            this.StoreButtonPanel.MouseEnter += new System.EventHandler(this.StoreButtonPanel_MouseEnter);
            this.StoreButtonPanel.MouseLeave += new System.EventHandler(this.StoreButtonPanel_MouseLeave);
            // 
            // BackHomePanel
            // 
            this.BackHomePanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.BackHomePanel, "BackHomePanel");
            this.BackHomePanel.Name = "BackHomePanel";
            this.BackHomePanel.MouseEnter += new System.EventHandler(this.BackHomePanel_MouseEnter);
            this.BackHomePanel.MouseLeave += new System.EventHandler(this.BackHomePanel_MouseLeave);
            // 
            // accessoryObjectBindingSource
            // 
            this.accessoryObjectBindingSource.DataSource = typeof(AccessoryObject);
            // 
            // eCUObjectBindingSource
            // 
            this.eCUObjectBindingSource.DataSource = typeof(ECUObject);
            // 
            // KSuiteForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.AlienLogoPanel);
            this.Controls.Add(this.FormTitleLabel);
            this.Controls.Add(this.FormLogoPanel);
            this.Controls.Add(this.BackButtonPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KSuiteForm";
            this.BackButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accessoryObjectBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCUObjectBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource accessoryObjectBindingSource;
        private System.Windows.Forms.BindingSource eCUObjectBindingSource;
        protected System.Windows.Forms.Panel BackButtonPanel;
        protected System.Windows.Forms.Panel AlienLogoPanel;
        protected System.Windows.Forms.Label FormTitleLabel;
        protected System.Windows.Forms.Panel FormLogoPanel;
        protected System.Windows.Forms.Panel AnnullaButtonPanel;
        protected System.Windows.Forms.Panel SaveButtonPanel;
        protected System.Windows.Forms.Panel StoreButtonPanel;
        protected System.Windows.Forms.Panel BackHomePanel;
        protected System.Windows.Forms.Panel ManualButtonPanel;
    }
}
