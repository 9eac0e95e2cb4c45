namespace KSuiteCommon
{
    partial class BaseButtonForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseButtonForm));
            this.InternalLogoPanel = new System.Windows.Forms.Panel();
            this.VerticalSeparatorPanel = new System.Windows.Forms.Panel();
            this.ButtonsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.BackButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackButtonPanel
            // 
            resources.ApplyResources(this.BackButtonPanel, "BackButtonPanel");
            this.BackButtonPanel.Controls.Add(this.ButtonsContainer);
            this.BackButtonPanel.Controls.Add(this.VerticalSeparatorPanel);
            this.BackButtonPanel.Controls.Add(this.InternalLogoPanel);
            this.BackButtonPanel.Controls.SetChildIndex(this.InternalLogoPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.VerticalSeparatorPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.ButtonsContainer, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.BackHomePanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.StoreButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.SaveButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.AnnullaButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.ManualButtonPanel, 0);
            // 
            // AlienLogoPanel
            // 
            resources.ApplyResources(this.AlienLogoPanel, "AlienLogoPanel");
            // 
            // FormLogoPanel
            // 
            resources.ApplyResources(this.FormLogoPanel, "FormLogoPanel");
            // 
            // AnnullaButtonPanel
            // 
            resources.ApplyResources(this.AnnullaButtonPanel, "AnnullaButtonPanel");
            // 
            // SaveButtonPanel
            // 
            resources.ApplyResources(this.SaveButtonPanel, "SaveButtonPanel");
            // 
            // StoreButtonPanel
            // 
            resources.ApplyResources(this.StoreButtonPanel, "StoreButtonPanel");
            // 
            // BackHomePanel
            // 
            resources.ApplyResources(this.BackHomePanel, "BackHomePanel");
            // 
            // ManualButtonPanel
            // 
            resources.ApplyResources(this.ManualButtonPanel, "ManualButtonPanel");
            // 
            // InternalLogoPanel
            // 
            resources.ApplyResources(this.InternalLogoPanel, "InternalLogoPanel");
            this.InternalLogoPanel.Name = "InternalLogoPanel";
            // 
            // VerticalSeparatorPanel
            // 
            this.VerticalSeparatorPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.VerticalSeparatorPanel, "VerticalSeparatorPanel");
            this.VerticalSeparatorPanel.Name = "VerticalSeparatorPanel";
            // 
            // ButtonsContainer
            // 
            resources.ApplyResources(this.ButtonsContainer, "ButtonsContainer");
            this.ButtonsContainer.BackColor = System.Drawing.Color.Transparent;
            this.ButtonsContainer.Name = "ButtonsContainer";
            // 
            // BaseButtonForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "BaseButtonForm";
            this.BackButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.TableLayoutPanel ButtonsContainer;
        protected System.Windows.Forms.Panel InternalLogoPanel;
        protected System.Windows.Forms.Panel VerticalSeparatorPanel;
    }
}
