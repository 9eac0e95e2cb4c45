namespace KSuiteCommon
{
    partial class UserDataForm
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDataForm));
            this.RegistrDataPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pnlRegPrivacy = new System.Windows.Forms.FlowLayoutPanel();
            this.lblRegPrivacy1 = new System.Windows.Forms.Label();
            this.lblRegPrivacy2 = new System.Windows.Forms.Label();
            this.lblRegPrivacy3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlRegRagSociale = new System.Windows.Forms.Panel();
            this.lblRegRagSociale = new System.Windows.Forms.Label();
            this.txtRegRagSociale = new System.Windows.Forms.TextBox();
            this.pnlRegCognome = new System.Windows.Forms.Panel();
            this.txtRegCognome = new System.Windows.Forms.TextBox();
            this.lblRegCognome = new System.Windows.Forms.Label();
            this.pnlRegName = new System.Windows.Forms.Panel();
            this.txtRegNome = new System.Windows.Forms.TextBox();
            this.lblRegNome = new System.Windows.Forms.Label();
            this.pnlRegAddress = new System.Windows.Forms.Panel();
            this.txtRegAddress = new System.Windows.Forms.TextBox();
            this.lblRegAddress = new System.Windows.Forms.Label();
            this.pnlRegZipCode = new System.Windows.Forms.Panel();
            this.txtRegZipCode = new System.Windows.Forms.TextBox();
            this.lblRegZipCode = new System.Windows.Forms.Label();
            this.pnlRegCity = new System.Windows.Forms.Panel();
            this.txtRegCity = new System.Windows.Forms.TextBox();
            this.lblRegCity = new System.Windows.Forms.Label();
            this.pnlRegCountyState = new System.Windows.Forms.Panel();
            this.txtRegCountyState = new System.Windows.Forms.TextBox();
            this.lblRegCountyState = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlRegWebSite = new System.Windows.Forms.Panel();
            this.txtRegWebSite = new System.Windows.Forms.TextBox();
            this.lblRegWebSite = new System.Windows.Forms.Label();
            this.pnlRegConf2ndMail = new System.Windows.Forms.Panel();
            this.txtRegConf2ndMail = new System.Windows.Forms.TextBox();
            this.lblRegConf2ndMail = new System.Windows.Forms.Label();
            this.pnlReg2ndMail = new System.Windows.Forms.Panel();
            this.txtReg2ndMail = new System.Windows.Forms.TextBox();
            this.lblReg2ndMail = new System.Windows.Forms.Label();
            this.pnlRegConf1StMail = new System.Windows.Forms.Panel();
            this.txtRegConf1stMail = new System.Windows.Forms.TextBox();
            this.lblRegConf1stMail = new System.Windows.Forms.Label();
            this.pnlReg1stMail = new System.Windows.Forms.Panel();
            this.txtReg1stMail = new System.Windows.Forms.TextBox();
            this.lblReg1stMail = new System.Windows.Forms.Label();
            this.pnlRegPhone = new System.Windows.Forms.Panel();
            this.txtRegPhone = new System.Windows.Forms.TextBox();
            this.lblRegPhone = new System.Windows.Forms.Label();
            this.pnlRegMobile = new System.Windows.Forms.Panel();
            this.txtRegMobile = new System.Windows.Forms.TextBox();
            this.lblRegMobile = new System.Windows.Forms.Label();
            this.pnlRegNation = new System.Windows.Forms.Panel();
            this.txtRegNation = new System.Windows.Forms.TextBox();
            this.lblRegNation = new System.Windows.Forms.Label();
            this.chkPrivacy = new System.Windows.Forms.CheckBox();
            this.ViewDataPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.panel14 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.panel15 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.panel17 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.panel18 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.panel26 = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.panel27 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.panel28 = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.pnlViewRagSociale = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewRagSociale = new System.Windows.Forms.Label();
            this.lblTxtViewRagSociale = new System.Windows.Forms.Label();
            this.pnlViewNome = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewNome = new System.Windows.Forms.Label();
            this.lblTxtViewNome = new System.Windows.Forms.Label();
            this.pnlViewAddress = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewAddress = new System.Windows.Forms.Label();
            this.lblTxtViewAddress = new System.Windows.Forms.Label();
            this.pnlViewCognome = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewCognome = new System.Windows.Forms.Label();
            this.lblTxtViewCognome = new System.Windows.Forms.Label();
            this.pnlViewZipCode = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewZipCode = new System.Windows.Forms.Label();
            this.lblTxtViewZipCode = new System.Windows.Forms.Label();
            this.pnlViewCity = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewCity = new System.Windows.Forms.Label();
            this.lblTxtViewCity = new System.Windows.Forms.Label();
            this.pnlViewCountyState = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewCountyState = new System.Windows.Forms.Label();
            this.lblTxtViewCountyState = new System.Windows.Forms.Label();
            this.pnlViewNation = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewNation = new System.Windows.Forms.Label();
            this.lblTxtViewNation = new System.Windows.Forms.Label();
            this.pnlViewPhone = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewPhone = new System.Windows.Forms.Label();
            this.lblTxtViewPhone = new System.Windows.Forms.Label();
            this.pnlViewMobile = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewMobile = new System.Windows.Forms.Label();
            this.lblTxtViewMobile = new System.Windows.Forms.Label();
            this.pnlView1stMail = new System.Windows.Forms.FlowLayoutPanel();
            this.lblView1stMail = new System.Windows.Forms.Label();
            this.lblTxtView1stMail = new System.Windows.Forms.Label();
            this.pnlView2ndMail = new System.Windows.Forms.FlowLayoutPanel();
            this.lblView2ndMail = new System.Windows.Forms.Label();
            this.lblTxtView2ndMail = new System.Windows.Forms.Label();
            this.pnlViewWebSite = new System.Windows.Forms.FlowLayoutPanel();
            this.lblViewWebSite = new System.Windows.Forms.Label();
            this.lblTxtViewWebSite = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.LogoButtonPanel = new System.Windows.Forms.Panel();
            this.ModifyButtonPanel = new System.Windows.Forms.Panel();
            this.BackButtonPanel.SuspendLayout();
            this.RegistrDataPanel.SuspendLayout();
            this.pnlRegPrivacy.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlRegRagSociale.SuspendLayout();
            this.pnlRegCognome.SuspendLayout();
            this.pnlRegName.SuspendLayout();
            this.pnlRegAddress.SuspendLayout();
            this.pnlRegZipCode.SuspendLayout();
            this.pnlRegCity.SuspendLayout();
            this.pnlRegCountyState.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlRegWebSite.SuspendLayout();
            this.pnlRegConf2ndMail.SuspendLayout();
            this.pnlReg2ndMail.SuspendLayout();
            this.pnlRegConf1StMail.SuspendLayout();
            this.pnlReg1stMail.SuspendLayout();
            this.pnlRegPhone.SuspendLayout();
            this.pnlRegMobile.SuspendLayout();
            this.pnlRegNation.SuspendLayout();
            this.ViewDataPanel.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panel26.SuspendLayout();
            this.panel27.SuspendLayout();
            this.panel28.SuspendLayout();
            this.pnlViewRagSociale.SuspendLayout();
            this.pnlViewNome.SuspendLayout();
            this.pnlViewAddress.SuspendLayout();
            this.pnlViewCognome.SuspendLayout();
            this.pnlViewZipCode.SuspendLayout();
            this.pnlViewCity.SuspendLayout();
            this.pnlViewCountyState.SuspendLayout();
            this.pnlViewNation.SuspendLayout();
            this.pnlViewPhone.SuspendLayout();
            this.pnlViewMobile.SuspendLayout();
            this.pnlView1stMail.SuspendLayout();
            this.pnlView2ndMail.SuspendLayout();
            this.pnlViewWebSite.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormTitleLabel
            // 
            resources.ApplyResources(this.FormTitleLabel, "FormTitleLabel");
            // 
            // AnnullaButtonPanel
            // 
            resources.ApplyResources(this.AnnullaButtonPanel, "AnnullaButtonPanel");
            // 
            // SaveButtonPanel
            // 
            resources.ApplyResources(this.SaveButtonPanel, "SaveButtonPanel");
            // 
            // BackHomePanel
            // 
            resources.ApplyResources(this.BackHomePanel, "BackHomePanel");
            this.BackHomePanel.Click += new System.EventHandler(this.BackHomePanel_Click);
            // 
            // BackButtonPanel
            // 
            this.BackButtonPanel.Controls.Add(this.RegistrDataPanel);
            this.BackButtonPanel.Controls.Add(this.ModifyButtonPanel);
            this.BackButtonPanel.Controls.Add(this.LogoButtonPanel);
            this.BackButtonPanel.Controls.Add(this.lblInfo);
            this.BackButtonPanel.Controls.Add(this.ViewDataPanel);
            this.BackButtonPanel.Controls.SetChildIndex(this.VerticalSeparatorPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.ViewDataPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.ManualButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.BackHomePanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.StoreButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.SaveButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.AnnullaButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.InternalLogoPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.lblInfo, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.LogoButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.ModifyButtonPanel, 0);
            this.BackButtonPanel.Controls.SetChildIndex(this.RegistrDataPanel, 0);
            // 
            // RegistrDataPanel
            // 
            resources.ApplyResources(this.RegistrDataPanel, "RegistrDataPanel");
            this.RegistrDataPanel.BackColor = System.Drawing.Color.Transparent;
            this.RegistrDataPanel.Controls.Add(this.pnlRegPrivacy, 1, 13);
            this.RegistrDataPanel.Controls.Add(this.panel4, 0, 4);
            this.RegistrDataPanel.Controls.Add(this.panel3, 0, 3);
            this.RegistrDataPanel.Controls.Add(this.panel11, 0, 8);
            this.RegistrDataPanel.Controls.Add(this.panel12, 0, 9);
            this.RegistrDataPanel.Controls.Add(this.panel6, 0, 6);
            this.RegistrDataPanel.Controls.Add(this.panel5, 0, 5);
            this.RegistrDataPanel.Controls.Add(this.pnlRegRagSociale, 1, 0);
            this.RegistrDataPanel.Controls.Add(this.pnlRegCognome, 2, 1);
            this.RegistrDataPanel.Controls.Add(this.pnlRegName, 1, 1);
            this.RegistrDataPanel.Controls.Add(this.pnlRegAddress, 1, 2);
            this.RegistrDataPanel.Controls.Add(this.pnlRegZipCode, 1, 3);
            this.RegistrDataPanel.Controls.Add(this.pnlRegCity, 1, 4);
            this.RegistrDataPanel.Controls.Add(this.pnlRegCountyState, 1, 5);
            this.RegistrDataPanel.Controls.Add(this.panel1, 0, 0);
            this.RegistrDataPanel.Controls.Add(this.panel2, 0, 2);
            this.RegistrDataPanel.Controls.Add(this.panel7, 0, 7);
            this.RegistrDataPanel.Controls.Add(this.pnlRegWebSite, 1, 12);
            this.RegistrDataPanel.Controls.Add(this.pnlRegConf2ndMail, 1, 11);
            this.RegistrDataPanel.Controls.Add(this.pnlReg2ndMail, 1, 10);
            this.RegistrDataPanel.Controls.Add(this.pnlRegConf1StMail, 1, 9);
            this.RegistrDataPanel.Controls.Add(this.pnlReg1stMail, 1, 8);
            this.RegistrDataPanel.Controls.Add(this.pnlRegPhone, 1, 7);
            this.RegistrDataPanel.Controls.Add(this.pnlRegMobile, 2, 7);
            this.RegistrDataPanel.Controls.Add(this.pnlRegNation, 1, 6);
            this.RegistrDataPanel.Controls.Add(this.chkPrivacy, 0, 13);
            this.RegistrDataPanel.Name = "RegistrDataPanel";
            // 
            // pnlRegPrivacy
            // 
            this.RegistrDataPanel.SetColumnSpan(this.pnlRegPrivacy, 2);
            this.pnlRegPrivacy.Controls.Add(this.lblRegPrivacy1);
            this.pnlRegPrivacy.Controls.Add(this.lblRegPrivacy2);
            this.pnlRegPrivacy.Controls.Add(this.lblRegPrivacy3);
            resources.ApplyResources(this.pnlRegPrivacy, "pnlRegPrivacy");
            this.pnlRegPrivacy.Name = "pnlRegPrivacy";
            // 
            // lblRegPrivacy1
            // 
            resources.ApplyResources(this.lblRegPrivacy1, "lblRegPrivacy1");
            this.lblRegPrivacy1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegPrivacy1.Name = "lblRegPrivacy1";
            // 
            // lblRegPrivacy2
            // 
            resources.ApplyResources(this.lblRegPrivacy2, "lblRegPrivacy2");
            this.lblRegPrivacy2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblRegPrivacy2.ForeColor = System.Drawing.Color.Red;
            this.lblRegPrivacy2.Name = "lblRegPrivacy2";
            // 
            // lblRegPrivacy3
            // 
            resources.ApplyResources(this.lblRegPrivacy3, "lblRegPrivacy3");
            this.lblRegPrivacy3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegPrivacy3.Name = "lblRegPrivacy3";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label4);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Name = "label4";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label3);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Name = "label3";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.label11);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Name = "label11";
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.label12);
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Name = "panel12";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Name = "label12";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label6);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Name = "label6";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label5);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Name = "label5";
            // 
            // pnlRegRagSociale
            // 
            this.pnlRegRagSociale.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegRagSociale.Controls.Add(this.lblRegRagSociale);
            this.pnlRegRagSociale.Controls.Add(this.txtRegRagSociale);
            resources.ApplyResources(this.pnlRegRagSociale, "pnlRegRagSociale");
            this.pnlRegRagSociale.Name = "pnlRegRagSociale";
            // 
            // lblRegRagSociale
            // 
            resources.ApplyResources(this.lblRegRagSociale, "lblRegRagSociale");
            this.lblRegRagSociale.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegRagSociale.Name = "lblRegRagSociale";
            // 
            // txtRegRagSociale
            // 
            this.txtRegRagSociale.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegRagSociale, "txtRegRagSociale");
            this.txtRegRagSociale.Name = "txtRegRagSociale";
            // 
            // pnlRegCognome
            // 
            this.pnlRegCognome.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegCognome.Controls.Add(this.txtRegCognome);
            this.pnlRegCognome.Controls.Add(this.lblRegCognome);
            resources.ApplyResources(this.pnlRegCognome, "pnlRegCognome");
            this.pnlRegCognome.Name = "pnlRegCognome";
            // 
            // txtRegCognome
            // 
            resources.ApplyResources(this.txtRegCognome, "txtRegCognome");
            this.txtRegCognome.BackColor = System.Drawing.Color.White;
            this.txtRegCognome.Name = "txtRegCognome";
            // 
            // lblRegCognome
            // 
            resources.ApplyResources(this.lblRegCognome, "lblRegCognome");
            this.lblRegCognome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegCognome.Name = "lblRegCognome";
            // 
            // pnlRegName
            // 
            this.pnlRegName.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegName.Controls.Add(this.txtRegNome);
            this.pnlRegName.Controls.Add(this.lblRegNome);
            resources.ApplyResources(this.pnlRegName, "pnlRegName");
            this.pnlRegName.Name = "pnlRegName";
            // 
            // txtRegNome
            // 
            resources.ApplyResources(this.txtRegNome, "txtRegNome");
            this.txtRegNome.BackColor = System.Drawing.Color.White;
            this.txtRegNome.Name = "txtRegNome";
            // 
            // lblRegNome
            // 
            resources.ApplyResources(this.lblRegNome, "lblRegNome");
            this.lblRegNome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegNome.Name = "lblRegNome";
            // 
            // pnlRegAddress
            // 
            this.pnlRegAddress.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegAddress.Controls.Add(this.txtRegAddress);
            this.pnlRegAddress.Controls.Add(this.lblRegAddress);
            resources.ApplyResources(this.pnlRegAddress, "pnlRegAddress");
            this.pnlRegAddress.Name = "pnlRegAddress";
            // 
            // txtRegAddress
            // 
            this.txtRegAddress.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegAddress, "txtRegAddress");
            this.txtRegAddress.Name = "txtRegAddress";
            // 
            // lblRegAddress
            // 
            resources.ApplyResources(this.lblRegAddress, "lblRegAddress");
            this.lblRegAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegAddress.Name = "lblRegAddress";
            // 
            // pnlRegZipCode
            // 
            this.pnlRegZipCode.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegZipCode.Controls.Add(this.txtRegZipCode);
            this.pnlRegZipCode.Controls.Add(this.lblRegZipCode);
            resources.ApplyResources(this.pnlRegZipCode, "pnlRegZipCode");
            this.pnlRegZipCode.Name = "pnlRegZipCode";
            // 
            // txtRegZipCode
            // 
            this.txtRegZipCode.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegZipCode, "txtRegZipCode");
            this.txtRegZipCode.Name = "txtRegZipCode";
            // 
            // lblRegZipCode
            // 
            resources.ApplyResources(this.lblRegZipCode, "lblRegZipCode");
            this.lblRegZipCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegZipCode.Name = "lblRegZipCode";
            // 
            // pnlRegCity
            // 
            this.pnlRegCity.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegCity.Controls.Add(this.txtRegCity);
            this.pnlRegCity.Controls.Add(this.lblRegCity);
            resources.ApplyResources(this.pnlRegCity, "pnlRegCity");
            this.pnlRegCity.Name = "pnlRegCity";
            // 
            // txtRegCity
            // 
            this.txtRegCity.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegCity, "txtRegCity");
            this.txtRegCity.Name = "txtRegCity";
            // 
            // lblRegCity
            // 
            resources.ApplyResources(this.lblRegCity, "lblRegCity");
            this.lblRegCity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegCity.Name = "lblRegCity";
            // 
            // pnlRegCountyState
            // 
            this.pnlRegCountyState.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegCountyState.Controls.Add(this.txtRegCountyState);
            this.pnlRegCountyState.Controls.Add(this.lblRegCountyState);
            resources.ApplyResources(this.pnlRegCountyState, "pnlRegCountyState");
            this.pnlRegCountyState.Name = "pnlRegCountyState";
            // 
            // txtRegCountyState
            // 
            this.txtRegCountyState.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegCountyState, "txtRegCountyState");
            this.txtRegCountyState.Name = "txtRegCountyState";
            // 
            // lblRegCountyState
            // 
            resources.ApplyResources(this.lblRegCountyState, "lblRegCountyState");
            this.lblRegCountyState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegCountyState.Name = "lblRegCountyState";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label7);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Name = "label7";
            // 
            // pnlRegWebSite
            // 
            this.pnlRegWebSite.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegWebSite.Controls.Add(this.txtRegWebSite);
            this.pnlRegWebSite.Controls.Add(this.lblRegWebSite);
            resources.ApplyResources(this.pnlRegWebSite, "pnlRegWebSite");
            this.pnlRegWebSite.Name = "pnlRegWebSite";
            // 
            // txtRegWebSite
            // 
            this.txtRegWebSite.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegWebSite, "txtRegWebSite");
            this.txtRegWebSite.Name = "txtRegWebSite";
            // 
            // lblRegWebSite
            // 
            resources.ApplyResources(this.lblRegWebSite, "lblRegWebSite");
            this.lblRegWebSite.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegWebSite.Name = "lblRegWebSite";
            // 
            // pnlRegConf2ndMail
            // 
            this.pnlRegConf2ndMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegConf2ndMail.Controls.Add(this.txtRegConf2ndMail);
            this.pnlRegConf2ndMail.Controls.Add(this.lblRegConf2ndMail);
            resources.ApplyResources(this.pnlRegConf2ndMail, "pnlRegConf2ndMail");
            this.pnlRegConf2ndMail.Name = "pnlRegConf2ndMail";
            // 
            // txtRegConf2ndMail
            // 
            this.txtRegConf2ndMail.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegConf2ndMail, "txtRegConf2ndMail");
            this.txtRegConf2ndMail.Name = "txtRegConf2ndMail";
            // 
            // lblRegConf2ndMail
            // 
            resources.ApplyResources(this.lblRegConf2ndMail, "lblRegConf2ndMail");
            this.lblRegConf2ndMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegConf2ndMail.Name = "lblRegConf2ndMail";
            // 
            // pnlReg2ndMail
            // 
            this.pnlReg2ndMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlReg2ndMail.Controls.Add(this.txtReg2ndMail);
            this.pnlReg2ndMail.Controls.Add(this.lblReg2ndMail);
            resources.ApplyResources(this.pnlReg2ndMail, "pnlReg2ndMail");
            this.pnlReg2ndMail.Name = "pnlReg2ndMail";
            // 
            // txtReg2ndMail
            // 
            this.txtReg2ndMail.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtReg2ndMail, "txtReg2ndMail");
            this.txtReg2ndMail.Name = "txtReg2ndMail";
            // 
            // lblReg2ndMail
            // 
            resources.ApplyResources(this.lblReg2ndMail, "lblReg2ndMail");
            this.lblReg2ndMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblReg2ndMail.Name = "lblReg2ndMail";
            // 
            // pnlRegConf1StMail
            // 
            this.pnlRegConf1StMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegConf1StMail.Controls.Add(this.txtRegConf1stMail);
            this.pnlRegConf1StMail.Controls.Add(this.lblRegConf1stMail);
            resources.ApplyResources(this.pnlRegConf1StMail, "pnlRegConf1StMail");
            this.pnlRegConf1StMail.Name = "pnlRegConf1StMail";
            // 
            // txtRegConf1stMail
            // 
            this.txtRegConf1stMail.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegConf1stMail, "txtRegConf1stMail");
            this.txtRegConf1stMail.Name = "txtRegConf1stMail";
            // 
            // lblRegConf1stMail
            // 
            resources.ApplyResources(this.lblRegConf1stMail, "lblRegConf1stMail");
            this.lblRegConf1stMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegConf1stMail.Name = "lblRegConf1stMail";
            // 
            // pnlReg1stMail
            // 
            this.pnlReg1stMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlReg1stMail.Controls.Add(this.txtReg1stMail);
            this.pnlReg1stMail.Controls.Add(this.lblReg1stMail);
            resources.ApplyResources(this.pnlReg1stMail, "pnlReg1stMail");
            this.pnlReg1stMail.Name = "pnlReg1stMail";
            // 
            // txtReg1stMail
            // 
            this.txtReg1stMail.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtReg1stMail, "txtReg1stMail");
            this.txtReg1stMail.Name = "txtReg1stMail";
            // 
            // lblReg1stMail
            // 
            resources.ApplyResources(this.lblReg1stMail, "lblReg1stMail");
            this.lblReg1stMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblReg1stMail.Name = "lblReg1stMail";
            // 
            // pnlRegPhone
            // 
            this.pnlRegPhone.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegPhone.Controls.Add(this.txtRegPhone);
            this.pnlRegPhone.Controls.Add(this.lblRegPhone);
            resources.ApplyResources(this.pnlRegPhone, "pnlRegPhone");
            this.pnlRegPhone.Name = "pnlRegPhone";
            // 
            // txtRegPhone
            // 
            this.txtRegPhone.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegPhone, "txtRegPhone");
            this.txtRegPhone.Name = "txtRegPhone";
            // 
            // lblRegPhone
            // 
            resources.ApplyResources(this.lblRegPhone, "lblRegPhone");
            this.lblRegPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegPhone.Name = "lblRegPhone";
            // 
            // pnlRegMobile
            // 
            this.pnlRegMobile.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegMobile.Controls.Add(this.txtRegMobile);
            this.pnlRegMobile.Controls.Add(this.lblRegMobile);
            resources.ApplyResources(this.pnlRegMobile, "pnlRegMobile");
            this.pnlRegMobile.Name = "pnlRegMobile";
            // 
            // txtRegMobile
            // 
            this.txtRegMobile.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegMobile, "txtRegMobile");
            this.txtRegMobile.Name = "txtRegMobile";
            // 
            // lblRegMobile
            // 
            resources.ApplyResources(this.lblRegMobile, "lblRegMobile");
            this.lblRegMobile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegMobile.Name = "lblRegMobile";
            // 
            // pnlRegNation
            // 
            this.pnlRegNation.BackColor = System.Drawing.Color.Transparent;
            this.pnlRegNation.Controls.Add(this.txtRegNation);
            this.pnlRegNation.Controls.Add(this.lblRegNation);
            resources.ApplyResources(this.pnlRegNation, "pnlRegNation");
            this.pnlRegNation.Name = "pnlRegNation";
            // 
            // txtRegNation
            // 
            this.txtRegNation.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtRegNation, "txtRegNation");
            this.txtRegNation.Name = "txtRegNation";
            // 
            // lblRegNation
            // 
            resources.ApplyResources(this.lblRegNation, "lblRegNation");
            this.lblRegNation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRegNation.Name = "lblRegNation";
            // 
            // chkPrivacy
            // 
            resources.ApplyResources(this.chkPrivacy, "chkPrivacy");
            this.chkPrivacy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPrivacy.Name = "chkPrivacy";
            this.chkPrivacy.TabStop = false;
            this.chkPrivacy.UseVisualStyleBackColor = true;
            // 
            // ViewDataPanel
            // 
            resources.ApplyResources(this.ViewDataPanel, "ViewDataPanel");
            this.ViewDataPanel.BackColor = System.Drawing.Color.Transparent;
            this.ViewDataPanel.Controls.Add(this.panel13, 0, 4);
            this.ViewDataPanel.Controls.Add(this.panel14, 0, 3);
            this.ViewDataPanel.Controls.Add(this.panel15, 0, 8);
            this.ViewDataPanel.Controls.Add(this.panel17, 0, 6);
            this.ViewDataPanel.Controls.Add(this.panel18, 0, 5);
            this.ViewDataPanel.Controls.Add(this.panel26, 0, 0);
            this.ViewDataPanel.Controls.Add(this.panel27, 0, 2);
            this.ViewDataPanel.Controls.Add(this.panel28, 0, 7);
            this.ViewDataPanel.Controls.Add(this.pnlViewRagSociale, 1, 0);
            this.ViewDataPanel.Controls.Add(this.pnlViewNome, 1, 1);
            this.ViewDataPanel.Controls.Add(this.pnlViewAddress, 1, 2);
            this.ViewDataPanel.Controls.Add(this.pnlViewCognome, 2, 1);
            this.ViewDataPanel.Controls.Add(this.pnlViewZipCode, 1, 3);
            this.ViewDataPanel.Controls.Add(this.pnlViewCity, 1, 4);
            this.ViewDataPanel.Controls.Add(this.pnlViewCountyState, 1, 5);
            this.ViewDataPanel.Controls.Add(this.pnlViewNation, 1, 6);
            this.ViewDataPanel.Controls.Add(this.pnlViewPhone, 1, 7);
            this.ViewDataPanel.Controls.Add(this.pnlViewMobile, 2, 7);
            this.ViewDataPanel.Controls.Add(this.pnlView1stMail, 1, 8);
            this.ViewDataPanel.Controls.Add(this.pnlView2ndMail, 1, 9);
            this.ViewDataPanel.Controls.Add(this.pnlViewWebSite, 1, 10);
            this.ViewDataPanel.Name = "ViewDataPanel";
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.label9);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Name = "label9";
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.label10);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Name = "label10";
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.label13);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Red;
            this.label13.Name = "label13";
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.label15);
            resources.ApplyResources(this.panel17, "panel17");
            this.panel17.Name = "panel17";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Red;
            this.label15.Name = "label15";
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.label17);
            resources.ApplyResources(this.panel18, "panel18");
            this.panel18.Name = "panel18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Name = "label17";
            // 
            // panel26
            // 
            this.panel26.Controls.Add(this.label25);
            resources.ApplyResources(this.panel26, "panel26");
            this.panel26.Name = "panel26";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.ForeColor = System.Drawing.Color.Red;
            this.label25.Name = "label25";
            // 
            // panel27
            // 
            this.panel27.Controls.Add(this.label26);
            resources.ApplyResources(this.panel27, "panel27");
            this.panel27.Name = "panel27";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.Color.Red;
            this.label26.Name = "label26";
            // 
            // panel28
            // 
            this.panel28.Controls.Add(this.label27);
            resources.ApplyResources(this.panel28, "panel28");
            this.panel28.Name = "panel28";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.Red;
            this.label27.Name = "label27";
            // 
            // pnlViewRagSociale
            // 
            this.pnlViewRagSociale.Controls.Add(this.lblViewRagSociale);
            this.pnlViewRagSociale.Controls.Add(this.lblTxtViewRagSociale);
            resources.ApplyResources(this.pnlViewRagSociale, "pnlViewRagSociale");
            this.pnlViewRagSociale.Name = "pnlViewRagSociale";
            // 
            // lblViewRagSociale
            // 
            resources.ApplyResources(this.lblViewRagSociale, "lblViewRagSociale");
            this.lblViewRagSociale.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewRagSociale.Name = "lblViewRagSociale";
            // 
            // lblTxtViewRagSociale
            // 
            resources.ApplyResources(this.lblTxtViewRagSociale, "lblTxtViewRagSociale");
            this.lblTxtViewRagSociale.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewRagSociale.Name = "lblTxtViewRagSociale";
            // 
            // pnlViewNome
            // 
            this.pnlViewNome.Controls.Add(this.lblViewNome);
            this.pnlViewNome.Controls.Add(this.lblTxtViewNome);
            resources.ApplyResources(this.pnlViewNome, "pnlViewNome");
            this.pnlViewNome.Name = "pnlViewNome";
            // 
            // lblViewNome
            // 
            resources.ApplyResources(this.lblViewNome, "lblViewNome");
            this.lblViewNome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewNome.Name = "lblViewNome";
            // 
            // lblTxtViewNome
            // 
            resources.ApplyResources(this.lblTxtViewNome, "lblTxtViewNome");
            this.lblTxtViewNome.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewNome.Name = "lblTxtViewNome";
            // 
            // pnlViewAddress
            // 
            this.pnlViewAddress.Controls.Add(this.lblViewAddress);
            this.pnlViewAddress.Controls.Add(this.lblTxtViewAddress);
            resources.ApplyResources(this.pnlViewAddress, "pnlViewAddress");
            this.pnlViewAddress.Name = "pnlViewAddress";
            // 
            // lblViewAddress
            // 
            resources.ApplyResources(this.lblViewAddress, "lblViewAddress");
            this.lblViewAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewAddress.Name = "lblViewAddress";
            // 
            // lblTxtViewAddress
            // 
            resources.ApplyResources(this.lblTxtViewAddress, "lblTxtViewAddress");
            this.lblTxtViewAddress.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewAddress.Name = "lblTxtViewAddress";
            // 
            // pnlViewCognome
            // 
            this.pnlViewCognome.Controls.Add(this.lblViewCognome);
            this.pnlViewCognome.Controls.Add(this.lblTxtViewCognome);
            resources.ApplyResources(this.pnlViewCognome, "pnlViewCognome");
            this.pnlViewCognome.Name = "pnlViewCognome";
            // 
            // lblViewCognome
            // 
            resources.ApplyResources(this.lblViewCognome, "lblViewCognome");
            this.lblViewCognome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewCognome.Name = "lblViewCognome";
            // 
            // lblTxtViewCognome
            // 
            resources.ApplyResources(this.lblTxtViewCognome, "lblTxtViewCognome");
            this.lblTxtViewCognome.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewCognome.Name = "lblTxtViewCognome";
            // 
            // pnlViewZipCode
            // 
            this.pnlViewZipCode.Controls.Add(this.lblViewZipCode);
            this.pnlViewZipCode.Controls.Add(this.lblTxtViewZipCode);
            resources.ApplyResources(this.pnlViewZipCode, "pnlViewZipCode");
            this.pnlViewZipCode.Name = "pnlViewZipCode";
            // 
            // lblViewZipCode
            // 
            resources.ApplyResources(this.lblViewZipCode, "lblViewZipCode");
            this.lblViewZipCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewZipCode.Name = "lblViewZipCode";
            // 
            // lblTxtViewZipCode
            // 
            resources.ApplyResources(this.lblTxtViewZipCode, "lblTxtViewZipCode");
            this.lblTxtViewZipCode.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewZipCode.Name = "lblTxtViewZipCode";
            // 
            // pnlViewCity
            // 
            this.pnlViewCity.Controls.Add(this.lblViewCity);
            this.pnlViewCity.Controls.Add(this.lblTxtViewCity);
            resources.ApplyResources(this.pnlViewCity, "pnlViewCity");
            this.pnlViewCity.Name = "pnlViewCity";
            // 
            // lblViewCity
            // 
            resources.ApplyResources(this.lblViewCity, "lblViewCity");
            this.lblViewCity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewCity.Name = "lblViewCity";
            // 
            // lblTxtViewCity
            // 
            resources.ApplyResources(this.lblTxtViewCity, "lblTxtViewCity");
            this.lblTxtViewCity.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewCity.Name = "lblTxtViewCity";
            // 
            // pnlViewCountyState
            // 
            this.pnlViewCountyState.Controls.Add(this.lblViewCountyState);
            this.pnlViewCountyState.Controls.Add(this.lblTxtViewCountyState);
            resources.ApplyResources(this.pnlViewCountyState, "pnlViewCountyState");
            this.pnlViewCountyState.Name = "pnlViewCountyState";
            // 
            // lblViewCountyState
            // 
            resources.ApplyResources(this.lblViewCountyState, "lblViewCountyState");
            this.lblViewCountyState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewCountyState.Name = "lblViewCountyState";
            // 
            // lblTxtViewCountyState
            // 
            resources.ApplyResources(this.lblTxtViewCountyState, "lblTxtViewCountyState");
            this.lblTxtViewCountyState.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewCountyState.Name = "lblTxtViewCountyState";
            // 
            // pnlViewNation
            // 
            this.pnlViewNation.Controls.Add(this.lblViewNation);
            this.pnlViewNation.Controls.Add(this.lblTxtViewNation);
            resources.ApplyResources(this.pnlViewNation, "pnlViewNation");
            this.pnlViewNation.Name = "pnlViewNation";
            // 
            // lblViewNation
            // 
            resources.ApplyResources(this.lblViewNation, "lblViewNation");
            this.lblViewNation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewNation.Name = "lblViewNation";
            // 
            // lblTxtViewNation
            // 
            resources.ApplyResources(this.lblTxtViewNation, "lblTxtViewNation");
            this.lblTxtViewNation.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewNation.Name = "lblTxtViewNation";
            // 
            // pnlViewPhone
            // 
            this.pnlViewPhone.Controls.Add(this.lblViewPhone);
            this.pnlViewPhone.Controls.Add(this.lblTxtViewPhone);
            resources.ApplyResources(this.pnlViewPhone, "pnlViewPhone");
            this.pnlViewPhone.Name = "pnlViewPhone";
            // 
            // lblViewPhone
            // 
            resources.ApplyResources(this.lblViewPhone, "lblViewPhone");
            this.lblViewPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewPhone.Name = "lblViewPhone";
            // 
            // lblTxtViewPhone
            // 
            resources.ApplyResources(this.lblTxtViewPhone, "lblTxtViewPhone");
            this.lblTxtViewPhone.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewPhone.Name = "lblTxtViewPhone";
            // 
            // pnlViewMobile
            // 
            this.pnlViewMobile.Controls.Add(this.lblViewMobile);
            this.pnlViewMobile.Controls.Add(this.lblTxtViewMobile);
            resources.ApplyResources(this.pnlViewMobile, "pnlViewMobile");
            this.pnlViewMobile.Name = "pnlViewMobile";
            // 
            // lblViewMobile
            // 
            resources.ApplyResources(this.lblViewMobile, "lblViewMobile");
            this.lblViewMobile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewMobile.Name = "lblViewMobile";
            // 
            // lblTxtViewMobile
            // 
            resources.ApplyResources(this.lblTxtViewMobile, "lblTxtViewMobile");
            this.lblTxtViewMobile.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewMobile.Name = "lblTxtViewMobile";
            // 
            // pnlView1stMail
            // 
            this.pnlView1stMail.Controls.Add(this.lblView1stMail);
            this.pnlView1stMail.Controls.Add(this.lblTxtView1stMail);
            resources.ApplyResources(this.pnlView1stMail, "pnlView1stMail");
            this.pnlView1stMail.Name = "pnlView1stMail";
            // 
            // lblView1stMail
            // 
            resources.ApplyResources(this.lblView1stMail, "lblView1stMail");
            this.lblView1stMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblView1stMail.Name = "lblView1stMail";
            // 
            // lblTxtView1stMail
            // 
            resources.ApplyResources(this.lblTxtView1stMail, "lblTxtView1stMail");
            this.lblTxtView1stMail.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtView1stMail.Name = "lblTxtView1stMail";
            // 
            // pnlView2ndMail
            // 
            this.pnlView2ndMail.Controls.Add(this.lblView2ndMail);
            this.pnlView2ndMail.Controls.Add(this.lblTxtView2ndMail);
            resources.ApplyResources(this.pnlView2ndMail, "pnlView2ndMail");
            this.pnlView2ndMail.Name = "pnlView2ndMail";
            // 
            // lblView2ndMail
            // 
            resources.ApplyResources(this.lblView2ndMail, "lblView2ndMail");
            this.lblView2ndMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblView2ndMail.Name = "lblView2ndMail";
            // 
            // lblTxtView2ndMail
            // 
            resources.ApplyResources(this.lblTxtView2ndMail, "lblTxtView2ndMail");
            this.lblTxtView2ndMail.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtView2ndMail.Name = "lblTxtView2ndMail";
            // 
            // pnlViewWebSite
            // 
            this.pnlViewWebSite.Controls.Add(this.lblViewWebSite);
            this.pnlViewWebSite.Controls.Add(this.lblTxtViewWebSite);
            resources.ApplyResources(this.pnlViewWebSite, "pnlViewWebSite");
            this.pnlViewWebSite.Name = "pnlViewWebSite";
            // 
            // lblViewWebSite
            // 
            resources.ApplyResources(this.lblViewWebSite, "lblViewWebSite");
            this.lblViewWebSite.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblViewWebSite.Name = "lblViewWebSite";
            // 
            // lblTxtViewWebSite
            // 
            resources.ApplyResources(this.lblTxtViewWebSite, "lblTxtViewWebSite");
            this.lblTxtViewWebSite.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lblTxtViewWebSite.Name = "lblTxtViewWebSite";
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblInfo.Name = "lblInfo";
            // 
            // LogoButtonPanel
            // 
            resources.ApplyResources(this.LogoButtonPanel, "LogoButtonPanel");
            this.LogoButtonPanel.Name = "LogoButtonPanel";
            // 
            // ModifyButtonPanel
            // 
            resources.ApplyResources(this.ModifyButtonPanel, "ModifyButtonPanel");
            this.ModifyButtonPanel.Name = "ModifyButtonPanel";
            // 
            // UserDataForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "UserDataForm";
            this.BackButtonPanel.ResumeLayout(false);
            this.BackButtonPanel.PerformLayout();
            this.RegistrDataPanel.ResumeLayout(false);
            this.pnlRegPrivacy.ResumeLayout(false);
            this.pnlRegPrivacy.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlRegRagSociale.ResumeLayout(false);
            this.pnlRegRagSociale.PerformLayout();
            this.pnlRegCognome.ResumeLayout(false);
            this.pnlRegCognome.PerformLayout();
            this.pnlRegName.ResumeLayout(false);
            this.pnlRegName.PerformLayout();
            this.pnlRegAddress.ResumeLayout(false);
            this.pnlRegAddress.PerformLayout();
            this.pnlRegZipCode.ResumeLayout(false);
            this.pnlRegZipCode.PerformLayout();
            this.pnlRegCity.ResumeLayout(false);
            this.pnlRegCity.PerformLayout();
            this.pnlRegCountyState.ResumeLayout(false);
            this.pnlRegCountyState.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.pnlRegWebSite.ResumeLayout(false);
            this.pnlRegWebSite.PerformLayout();
            this.pnlRegConf2ndMail.ResumeLayout(false);
            this.pnlRegConf2ndMail.PerformLayout();
            this.pnlReg2ndMail.ResumeLayout(false);
            this.pnlReg2ndMail.PerformLayout();
            this.pnlRegConf1StMail.ResumeLayout(false);
            this.pnlRegConf1StMail.PerformLayout();
            this.pnlReg1stMail.ResumeLayout(false);
            this.pnlReg1stMail.PerformLayout();
            this.pnlRegPhone.ResumeLayout(false);
            this.pnlRegPhone.PerformLayout();
            this.pnlRegMobile.ResumeLayout(false);
            this.pnlRegMobile.PerformLayout();
            this.pnlRegNation.ResumeLayout(false);
            this.pnlRegNation.PerformLayout();
            this.ViewDataPanel.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            this.panel26.ResumeLayout(false);
            this.panel26.PerformLayout();
            this.panel27.ResumeLayout(false);
            this.panel27.PerformLayout();
            this.panel28.ResumeLayout(false);
            this.panel28.PerformLayout();
            this.pnlViewRagSociale.ResumeLayout(false);
            this.pnlViewRagSociale.PerformLayout();
            this.pnlViewNome.ResumeLayout(false);
            this.pnlViewNome.PerformLayout();
            this.pnlViewAddress.ResumeLayout(false);
            this.pnlViewAddress.PerformLayout();
            this.pnlViewCognome.ResumeLayout(false);
            this.pnlViewCognome.PerformLayout();
            this.pnlViewZipCode.ResumeLayout(false);
            this.pnlViewZipCode.PerformLayout();
            this.pnlViewCity.ResumeLayout(false);
            this.pnlViewCity.PerformLayout();
            this.pnlViewCountyState.ResumeLayout(false);
            this.pnlViewCountyState.PerformLayout();
            this.pnlViewNation.ResumeLayout(false);
            this.pnlViewNation.PerformLayout();
            this.pnlViewPhone.ResumeLayout(false);
            this.pnlViewPhone.PerformLayout();
            this.pnlViewMobile.ResumeLayout(false);
            this.pnlViewMobile.PerformLayout();
            this.pnlView1stMail.ResumeLayout(false);
            this.pnlView1stMail.PerformLayout();
            this.pnlView2ndMail.ResumeLayout(false);
            this.pnlView2ndMail.PerformLayout();
            this.pnlViewWebSite.ResumeLayout(false);
            this.pnlViewWebSite.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlRegWebSite;
        protected System.Windows.Forms.TextBox txtRegWebSite;
        private System.Windows.Forms.Panel pnlRegCountyState;
        protected System.Windows.Forms.TextBox txtRegCountyState;
        private System.Windows.Forms.Panel pnlRegCity;
        protected System.Windows.Forms.TextBox txtRegCity;
        private System.Windows.Forms.Panel pnlRegRagSociale;
        protected System.Windows.Forms.TextBox txtRegRagSociale;
        private System.Windows.Forms.Panel pnlRegZipCode;
        protected System.Windows.Forms.TextBox txtRegZipCode;
        private System.Windows.Forms.Panel pnlRegNation;
        private System.Windows.Forms.Panel pnlRegAddress;
        protected System.Windows.Forms.TextBox txtRegAddress;
        private System.Windows.Forms.Panel pnlRegName;
        protected System.Windows.Forms.TextBox txtRegNome;
        private System.Windows.Forms.Panel pnlRegPhone;
        protected System.Windows.Forms.TextBox txtRegPhone;
        private System.Windows.Forms.Panel pnlReg1stMail;
        protected System.Windows.Forms.TextBox txtReg1stMail;
        private System.Windows.Forms.Panel pnlReg2ndMail;
        protected System.Windows.Forms.TextBox txtReg2ndMail;
        protected System.Windows.Forms.CheckBox chkPrivacy;
        protected System.Windows.Forms.Label lblRegWebSite;
        protected System.Windows.Forms.Label lblRegCountyState;
        protected System.Windows.Forms.Label lblRegCity;
        protected System.Windows.Forms.Label lblRegRagSociale;
        protected System.Windows.Forms.Label lblRegZipCode;
        protected System.Windows.Forms.Label lblRegNation;
        protected System.Windows.Forms.Label lblRegAddress;
        protected System.Windows.Forms.Label lblRegNome;
        protected System.Windows.Forms.Label lblRegPhone;
        protected System.Windows.Forms.Label lblReg1stMail;
        protected System.Windows.Forms.Label lblReg2ndMail;
        protected System.Windows.Forms.TableLayoutPanel RegistrDataPanel;
        private System.Windows.Forms.Panel pnlRegCognome;
        protected System.Windows.Forms.TextBox txtRegCognome;
        protected System.Windows.Forms.Label lblRegCognome;
        private System.Windows.Forms.Panel pnlRegMobile;
        protected System.Windows.Forms.TextBox txtRegMobile;
        protected System.Windows.Forms.Label lblRegMobile;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label7;
        protected System.Windows.Forms.Label lblRegPrivacy1;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        protected System.Windows.Forms.TextBox txtRegConf2ndMail;
        protected System.Windows.Forms.Label lblRegConf2ndMail;
        protected System.Windows.Forms.TextBox txtRegConf1stMail;
        protected System.Windows.Forms.Label lblRegConf1stMail;
        protected System.Windows.Forms.Label lblRegPrivacy3;
        public System.EventHandler lblRagSociale_Leave { get; set; }
        public string LogoImageFilePath { get; set; }
        protected System.Windows.Forms.Label lblInfo;
        protected System.Windows.Forms.TextBox txtRegNation;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Panel pnlRegConf2ndMail;
        protected System.Windows.Forms.Panel pnlRegConf1StMail;
        protected System.Windows.Forms.Panel panel12;
        protected System.Windows.Forms.Panel LogoButtonPanel;
        protected System.Windows.Forms.Label lblRegPrivacy2;
        protected System.Windows.Forms.Panel ModifyButtonPanel;
        protected System.Windows.Forms.TableLayoutPanel ViewDataPanel;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Panel panel18;
        protected System.Windows.Forms.Label lblViewRagSociale;
        protected System.Windows.Forms.Label lblViewCognome;
        protected System.Windows.Forms.Label lblViewNome;
        protected System.Windows.Forms.Label lblViewZipCode;
        protected System.Windows.Forms.Label lblViewCity;
        protected System.Windows.Forms.Label lblViewCountyState;
        protected System.Windows.Forms.Panel panel26;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.Panel panel28;
        protected System.Windows.Forms.Label lblViewWebSite;
        protected System.Windows.Forms.Label lblView2ndMail;
        protected System.Windows.Forms.Label lblView1stMail;
        protected System.Windows.Forms.Label lblViewPhone;
        protected System.Windows.Forms.Label lblViewMobile;
        protected System.Windows.Forms.Label lblViewNation;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        protected System.Windows.Forms.Label lblTxtViewRagSociale;
        protected System.Windows.Forms.Label lblTxtViewNome;
        protected System.Windows.Forms.Label lblTxtViewCognome;
        protected System.Windows.Forms.Label lblTxtViewAddress;
        protected System.Windows.Forms.Label lblTxtViewZipCode;
        protected System.Windows.Forms.Label lblTxtViewCity;
        protected System.Windows.Forms.Label lblTxtViewCountyState;
        protected System.Windows.Forms.Label lblTxtView1stMail;
        protected System.Windows.Forms.Label lblTxtViewPhone;
        protected System.Windows.Forms.Label lblTxtViewMobile;
        protected System.Windows.Forms.Label lblTxtViewNation;
        protected System.Windows.Forms.Label lblTxtView2ndMail;
        protected System.Windows.Forms.Label lblTxtViewWebSite;
        private System.Windows.Forms.FlowLayoutPanel pnlViewRagSociale;
        private System.Windows.Forms.FlowLayoutPanel pnlViewNome;
        private System.Windows.Forms.FlowLayoutPanel pnlViewAddress;
        protected System.Windows.Forms.Label lblViewAddress;
        private System.Windows.Forms.FlowLayoutPanel pnlViewCognome;
        private System.Windows.Forms.FlowLayoutPanel pnlViewZipCode;
        private System.Windows.Forms.FlowLayoutPanel pnlViewCity;
        private System.Windows.Forms.FlowLayoutPanel pnlViewCountyState;
        private System.Windows.Forms.FlowLayoutPanel pnlViewNation;
        private System.Windows.Forms.FlowLayoutPanel pnlViewPhone;
        private System.Windows.Forms.FlowLayoutPanel pnlViewMobile;
        private System.Windows.Forms.FlowLayoutPanel pnlView1stMail;
        private System.Windows.Forms.FlowLayoutPanel pnlView2ndMail;
        private System.Windows.Forms.FlowLayoutPanel pnlViewWebSite;
        protected System.Windows.Forms.FlowLayoutPanel pnlRegPrivacy;
    }
}
