/*
 * Drives a selection screen that has three tab panels, a search box and a loading step behind a
 * splash screen. On load it runs LoadData through a LongOperationHelper splash, then picks the
 * starting tab from the device register: KTag devices first, then KESSV2, otherwise the KSuite
 * tab. Each keystroke in the search box restarts a one-shot 500 ms timer whose callback marshals
 * SearchText onto the UI thread, so a burst of typing yields one search. SelectedTab, set by the
 * Select*Tab methods, decides which info and grid-column hooks HideGridTable and SearchBox_Click
 * call, and subclasses fill those virtual hooks.
 */
using KSuiteCommon.Devices;
using KSuiteGlobals;
using System;
using System.Text;

using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;

namespace KSuiteCommon
{
	public class BaseSelectionForm : KSuiteForm 
	{
		#region --- Members ---
		/// <summary>
		/// SelectedTab starts at NO_TAB, and the switches in HideGridTable and SearchBox_Click
		/// handle it and TAB_KSUITE alike through their default branch.
		/// </summary>
		public const int NO_TAB   = -1;
		public const int TAB_KSUITE = 0;
		public const int TAB_KESS = 1;
		public const int TAB_KTAG = 2;

		protected int SelectedTab = NO_TAB;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel SearchBoxPanel;
		protected System.Windows.Forms.Panel KessButtonPanel;
		protected System.Windows.Forms.Panel LoaderButtonPanel;
		protected System.Windows.Forms.Panel KSuiteButtonPanel;
		protected System.Windows.Forms.TextBox SearchBox;

		// Timer for the search droplist
		protected System.Threading.Timer timer;

		// Helper loading manager
		protected LongOperationHelper m_loadingHelper;

		#endregion
		
		#region --- Initialization ---

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			// The search timer belongs to the form, so it is released here together with the
			// designer components.
			if( disposing && ( timer != null ) )
			{
				timer.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Composited painting double-buffers the form and all its child controls, which
				// reduces flicker when the tab images are swapped.
				cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
				return cp;
			}
		}



		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseSelectionForm));
			this.SearchBoxPanel = new System.Windows.Forms.Panel();
			this.SearchBox = new System.Windows.Forms.TextBox();
			this.KessButtonPanel = new System.Windows.Forms.Panel();
			this.LoaderButtonPanel = new System.Windows.Forms.Panel();
			this.KSuiteButtonPanel = new System.Windows.Forms.Panel();
			this.BackButtonPanel.SuspendLayout();
			this.SearchBoxPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BackButtonPanel
			// 
			resources.ApplyResources(this.BackButtonPanel, "BackButtonPanel");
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
			this.SaveButtonPanel.Click += new System.EventHandler(this.SaveButtonPanel_Click);
			// 
			// StoreButtonPanel
			// 
			resources.ApplyResources(this.StoreButtonPanel, "StoreButtonPanel");
			this.StoreButtonPanel.Click += new System.EventHandler(this.StoreButtonPanel_Click);
			// 
			// BackHomePanel
			// 
			resources.ApplyResources(this.BackHomePanel, "BackHomePanel");
			this.BackHomePanel.Click += new System.EventHandler(this.BackHomeButton_Click);
			// 
			// ManualButtonPanel
			// 
			resources.ApplyResources(this.ManualButtonPanel, "ManualButtonPanel");
			// 
			// SearchBoxPanel
			// 
			resources.ApplyResources(this.SearchBoxPanel, "SearchBoxPanel");
			this.SearchBoxPanel.BackColor = System.Drawing.Color.Transparent;
			this.SearchBoxPanel.Controls.Add(this.SearchBox);
			this.SearchBoxPanel.Name = "SearchBoxPanel";
			// 
			// SearchBox
			// 
			resources.ApplyResources(this.SearchBox, "SearchBox");
			this.SearchBox.BackColor = System.Drawing.Color.White;
			this.SearchBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.SearchBox.Name = "SearchBox";
			this.SearchBox.TabStop = false;
			this.SearchBox.Click += new System.EventHandler(this.SearchBox_Click);
			this.SearchBox.TextChanged += new System.EventHandler(this.SearchBox_TextChanged);
			// 
			// KessButtonPanel
			// 
			this.KessButtonPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.KessButtonPanel, "KessButtonPanel");
			this.KessButtonPanel.Name = "KessButtonPanel";
			this.KessButtonPanel.Click += new System.EventHandler(this.KessButton_Click);
			// 
			// LoaderButtonPanel
			// 
			this.LoaderButtonPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.LoaderButtonPanel, "LoaderButtonPanel");
			this.LoaderButtonPanel.Name = "LoaderButtonPanel";
			this.LoaderButtonPanel.Click += new System.EventHandler(this.LoaderButton_Click);
			// 
			// KSuiteButtonPanel
			// 
			this.KSuiteButtonPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.KSuiteButtonPanel, "KSuiteButtonPanel");
			this.KSuiteButtonPanel.Name = "KSuiteButtonPanel";
			this.KSuiteButtonPanel.Click += new System.EventHandler(this.KSuiteButton_Click);
			// 
			// BaseSelectionForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.KSuiteButtonPanel);
			this.Controls.Add(this.LoaderButtonPanel);
			this.Controls.Add(this.KessButtonPanel);
			this.Controls.Add(this.SearchBoxPanel);
			this.Name = "BaseSelectionForm";
			this.Controls.SetChildIndex(this.FormLogoPanel, 0);
			this.Controls.SetChildIndex(this.FormTitleLabel, 0);
			this.Controls.SetChildIndex(this.SearchBoxPanel, 0);
			this.Controls.SetChildIndex(this.BackButtonPanel, 0);
			this.Controls.SetChildIndex(this.KessButtonPanel, 0);
			this.Controls.SetChildIndex(this.LoaderButtonPanel, 0);
			this.Controls.SetChildIndex(this.KSuiteButtonPanel, 0);
			this.Controls.SetChildIndex(this.AlienLogoPanel, 0);
			this.BackButtonPanel.ResumeLayout(false);
			this.SearchBoxPanel.ResumeLayout(false);
			this.SearchBoxPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		private void KessVehicleList_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Every DrawItem handler forwards to the shared ListBoxDrawItem, so all lists are
			// drawn the same way.
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender,e);
		}
		private void KessProtocolList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void KessBrandList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void KessPrtList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void LoaderGroupList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void KessAccessoriesList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void LoaderProtocolList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void LoaderBrandList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}
		private void LoaderPrtList_DrawItem(object sender, DrawItemEventArgs e)
		{
			KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
		}

		/// <summary>
		/// Returns null here. OnLoad queries it for KTag and KESSV2 devices to pick the starting
		/// tab, so subclasses override it to supply their register.
		/// </summary>
		protected virtual IDeviceRegister DeviceRegister
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region --- Events ---

		/// <summary>
		/// The constructor chain ends at the four-argument constructor: this one supplies the
		/// default logo and no title, and the next one adds the global logo position.
		/// </summary>
		public BaseSelectionForm()
            : this(
				"S_Logo.bin",
				null)
        {
        }

		public BaseSelectionForm(string FormLogo, string FormTitleID)
			: this(
				FormLogo,
				FormTitleID,
				KSuiteStaticGlobals.FORM_LOGO_IMAGE_X,
				KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y)
        {
        }

		public BaseSelectionForm(
			string FormLogo,
			String FormTitleID,
			int FormLogoX,
			int FormLogoY)
            : base(FormLogo, FormTitleID, FormLogoX, FormLogoY)
        {
            // InitializeComponent must run first, because LoadGraphicsTheme sets images on panels
            // that it creates.
            InitializeComponent();

            // Custom background and items
            LoadGraphicsTheme();

            // Launch search on a timer, to avoid multiple jobs when
            // user writes a new search string
            this.timer = new System.Threading.Timer(
                (object objectState) =>
                {
                    // Runs on a thread-pool thread. The timer is created with an infinite due time
                    // and period, so it stays idle until SearchBox_TextChanged arms it.
                    SearchFromTimer();
                },
                null,
                System.Threading.Timeout.Infinite,
                System.Threading.Timeout.Infinite); // dont start yet
        }


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e); // Note: this may already show a splashscreen
	
			// At design time no splash screen is shown and no data is loaded.
			if (!this.DesignMode)
			{
				// Show splash screen to loading phase while loading the vehicle list
				m_loadingHelper = new LongOperationHelper(Startup, SplashScreen.Theme.Loading);
				m_loadingHelper.Start();
                // Advance time bar to 100% progress
				m_loadingHelper.SetProgressPercentage(100, "");
			}

            if (this.DesignMode && DeviceRegister == null)
                return;

			// Switch to actual tab

			if (DeviceRegister.HasDevices<KTagDevice>())
			{				
				// KTag devices take priority: when both KTag and KESSV2 devices are registered,
				// the loader tab is selected.
				SelectLoaderTab();
			} 
			else if (DeviceRegister.HasDevices<KESSV2Device>())
			{				
				SelectKessTab();
			}
			else
			{				
				SelectKSuiteTab();
			}
		}

		/// <summary>
		/// This is the helper callback started in OnLoad. It reports 20% with the localized loading
		/// text, runs the LoadData hook, then reports 100%.
		/// </summary>
		private object Startup(LongOperationHelper i_helper)
		{		
			// Load database content -- updated: load data on splash screen!
			m_loadingHelper.SetProgressPercentage(20, Localizer.GetString("IDS_VEHICLE_LIST_LOADING"));

			LoadData();
		
			// Advance time bar to 100% progress
			m_loadingHelper.SetProgressPercentage(100, "");
			
			// Hide splash screen
			return null;      
		}

		/// <summary>
		/// Hook for subclasses to fill their lists; it is called from Startup while the splash
		/// screen is shown.
		/// </summary>
		protected virtual void LoadData()
		{
		}

		private void BackHomeButton_Click(object sender, EventArgs e)
        {
            // A caller of ShowDialog receives Cancel.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

		protected override void AnnullaButton_Click(object sender, EventArgs e)
		{
			// The base handling runs first; HideGridTable then resets the search and the info
			// view.
			base.AnnullaButton_Click(sender, e);
		
			// Forza il compenent perdere il focus dalla searchbox
			this.ActiveControl = this.FormTitleLabel;

			HideGridTable();
		}

		protected virtual void StoreButtonPanel_Click(object sender, EventArgs e)
		{
		}

        protected virtual void SaveButtonPanel_Click(object sender, EventArgs e)
        {
        }

		protected virtual void HideGridTable()
		{
			// Clearing a non-empty search string raises TextChanged, which arms the 500 ms timer
			// again, so one more search runs with an empty string.
			SearchBox.Text = "";	// Clear the search string
			AnnullaButtonPanel.Visible = false;
			
			// Update the vehicle list info
			switch (SelectedTab)
			{
				// NO_TAB and TAB_KSUITE both fall through to the default, which shows both info
				// views.
				case TAB_KESS: ViewKessInfo(); break;
				case TAB_KTAG: ViewLoaderInfo(); break;
				default: ViewBothInfo(); break;
			}
		}

		/// <summary>
		/// Every tab starts with its inactive image; the Select*Tab call in OnLoad swaps in the
		/// active image.
		/// </summary>
		private void LoadGraphicsTheme()
		{
			// KSuite inactive
			this.KSuiteButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KSuite_Inattivo.bin");
			this.KSuiteButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;

			// Kess inactive
			this.KessButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_Kess_Inattivo.bin");
			this.KessButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;

			// Loader inactive
			this.LoaderButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KTag_Inattivo.bin");
			this.LoaderButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
			
			// Searchbox
			this.SearchBoxPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_SearchBox.bin");
			this.SearchBoxPanel.BackgroundImageLayout = ImageLayout.Stretch;
			this.SearchBox.Font = KSuiteStaticGlobals.FontRegularSize15;
		}

		protected virtual void SearchBox_Click(object sender, EventArgs e)
		{
			// Filters are cleared only when the box is empty, so clicking back into an existing
			// search keeps its filters.
			if (SearchBox.Text == "")
			{
				// Vedi se compilando la search box deve azzerare qualche filtro
				ClearFilterString();
			}
			
			// Show the search button to reset and show the entire table
			AnnullaButtonPanel.Visible = true;

			// Each click applies the column layout for the current tab again.
			switch (SelectedTab)
			{			
				case TAB_KESS: ViewKessGridColumns(); break;
				case TAB_KTAG: ViewKTagGridColumns(); break;
				default: ViewAllGridColumns(); break;
			}
		}

		protected virtual void ClearFilterString()
		{	
		}

		/// <summary>
		/// Change restarts the countdown on every keystroke. For example, three letters typed 200
		/// ms apart start one search, 500 ms after the last letter, not three searches.
		/// </summary>
		protected void SearchBox_TextChanged(object sender, EventArgs e)
		{
			// Update and launch the search txt box
			timer.Change(500, Timeout.Infinite); // start after 500 milliseconds
		}

		#endregion
		#region --- View Category Events ---

		// Search box timer handler
		protected void SearchFromTimer()
		{
			// Timers are not UI aware, so call invoke
			// Chiama la funzione di ricerca nella superclasse
			if (this.InvokeRequired)
			{
				// SearchText runs only through Invoke, so a call made on the UI thread does
				// nothing here. Invoke blocks the timer thread until the search finishes.
				this.Invoke((Action)delegate
				{
								SearchText();
				});
			}
		}

        // Update the search result list - Valido per tutte le superclassi
		protected virtual void SearchText() 
        {
            // The default search only processes pending window messages; subclasses override it
            // with the real search.
            Application.DoEvents();
        }
	
		// Default event view.
		protected void KSuiteButton_Click(object sender, EventArgs e)
		{
			SelectKSuiteTab();
		}

		protected virtual void SelectKSuiteTab()
		{
			// Disabling the active tab's panel stops further clicks on it from selecting it again.
			// All three panels are reset each time, so the previous tab is left inactive whatever
			// it was.
			this.KSuiteButtonPanel.Enabled = false;
			this.KSuiteButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KSuite_Attivo.bin");

			this.KessButtonPanel.Enabled = true;
			this.KessButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_Kess_Inattivo.bin");

			this.LoaderButtonPanel.Enabled = true;
			this.LoaderButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KTag_Inattivo.bin");

			SelectedTab = TAB_KSUITE;
		}

		protected void KessButton_Click(object sender, EventArgs e)
		{
			SelectKessTab();
		}

		protected virtual void SelectKessTab()
		{
			this.KSuiteButtonPanel.Enabled = true;
			this.KSuiteButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KSuite_Inattivo.bin");

			this.KessButtonPanel.Enabled = false;
			this.KessButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_Kess_Attivo.bin");

			this.LoaderButtonPanel.Enabled = true;
			this.LoaderButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KTag_Inattivo.bin");

			SelectedTab = TAB_KESS;
		}

		protected void LoaderButton_Click(object sender, EventArgs e)
		{
			SelectLoaderTab();
		}

		protected virtual void SelectLoaderTab()
		{
			this.KSuiteButtonPanel.Enabled = true;
			this.KSuiteButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KSuite_Inattivo.bin");

			this.KessButtonPanel.Enabled = true;
			this.KessButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_Kess_Inattivo.bin");

			this.LoaderButtonPanel.Enabled = false;
			this.LoaderButtonPanel.BackgroundImage = KSuiteStaticGlobals.SetImageBin("C_Tab_KTag_Attivo.bin");

			SelectedTab = TAB_KTAG;
		}

		// Changes the vehicle list info on top of the vehicle list -- solo nel kessform
		protected virtual void ViewBothInfo()
		{	
		}

		// Changes the vehicle list info on top of the vehicle list -- solo nel kessform
		protected virtual void ViewKessInfo()
		{
		}

		// Changes the vehicle list info on top of the vehicle list -- solo nel kessform
		protected virtual void ViewLoaderInfo()
		{
		}

        protected virtual void ViewKessGridColumns()
        {
        }

        protected virtual void ViewKTagGridColumns()
        {
        }

        protected virtual void ViewAllGridColumns()
        {
        }

		private void ManualButtonPanel_Click(object sender, EventArgs e)
		{
		}
		#endregion
	}
}
