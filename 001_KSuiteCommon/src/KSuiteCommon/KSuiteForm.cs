/*
 * Base window for the suite's forms. It lays out a background, a form logo, an optional title, a
 * second logo and a bar of image panels for home, store, back, confirm and manual, and swaps panel
 * images on mouse hover. The constructors only record image file names and the logo position; the
 * images are read later, in LoadGraphics, which OnLoad calls, so a subclass can change the name
 * properties after construction and before load. CanBeCancelled decides whether Esc closes the
 * form and, through ApplyCanBeCancelled, whether the back and home panels and the control box are
 * shown. Subclasses supply behaviour by overriding the click hooks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using KSuiteLanguage;
using System.Runtime.InteropServices;

namespace KSuiteCommon
{
    public partial class KSuiteForm : BaseForm
    {
        /// <summary>
        /// Win32 import; SetLastError lets a caller read the failure code through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, ExactSpelling = true)]
        protected static extern bool CheckRemoteDebuggerPresent(
            IntPtr hProcess,
            ref bool isDebuggerPresent);

        /// <summary>
        /// These file names and the logo position are only read by LoadGraphics, so changing them
        /// after load has no visible effect until LoadGraphics runs again.
        /// </summary>
        protected string Back1ImageName {get; set;}
        protected string Back2ImageName {get; set;}
        protected string FormLogoName {get; set;}
        protected int FormLogoLocationX {get; set;}
        protected int FormLogoLocationY {get; set;}
        protected string FormTitleID {get; set;}
        protected string AlienLogoName {get; set;}

        /// <summary>
        /// True by default, so a form can be cancelled unless a subclass clears it.
        /// </summary>
        private bool m_canBeCancelled = true;
        /// <summary>
        /// Setting this only stores the value: FormClosesOnEscKey reads it on every check, but the
        /// panels and control box change only when ApplyCanBeCancelled is called.
        /// </summary>
        protected bool CanBeCancelled 
        {             
            get {return m_canBeCancelled;}
            set {m_canBeCancelled = value;}
        }

        /// <summary>
        /// With false, the back and home panels are hidden and the window loses its control box;
        /// with true, all three are shown again.
        /// </summary>
        protected void ApplyCanBeCancelled()
        {
            AnnullaButtonPanel.Visible = m_canBeCancelled;
            BackHomePanel.Visible = m_canBeCancelled;
            ControlBox = m_canBeCancelled;
        }
        protected override bool FormClosesOnEscKey
        {
            // Esc closes the form only when the base class allows it and the form is cancellable.
            get {return base.FormClosesOnEscKey && CanBeCancelled;}
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams withDoubleBuffering = base.CreateParams;
                // Adds the Win32 WS_EX_COMPOSITED style, so the window and its children are
                // painted together off-screen. The designer is left out.
                if (!DesignMode)
                    withDoubleBuffering.ExStyle |= 0x02000000;
                return withDoubleBuffering;
            }
        }

        public KSuiteForm() : this("S_Logo.bin", null)
        {
        }

        /// <summary>
        /// Places the form logo at the global default coordinates.
        /// </summary>
        public KSuiteForm(string FormLogo, string i_FormTitleID) : this(FormLogo,
                                                                        i_FormTitleID,
                                                                        KSuiteGlobals.KSuiteStaticGlobals.FORM_LOGO_IMAGE_X,
                                                                        KSuiteGlobals.KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y)
        {
        }
        public KSuiteForm(string FormLogo, string i_FormTitleID, int FormLogoX, int FormLogoY)
        {
            InitializeComponent();
            DoubleBuffered = true;
            Back1ImageName = "S_Background1.bin";
            Back2ImageName = "S_Background2.bin";
            AlienLogoName = "C_Logo.bin";

            FormLogoLocationX = FormLogoX;
            FormLogoLocationY = FormLogoY;

            FormLogoName = FormLogo;
            FormTitleID = i_FormTitleID;
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event first, so images set on these panels in a Load
            // handler are replaced by LoadGraphics.
            base.OnLoad(e);
            LoadGraphics();
        }

        protected virtual void LoadGraphics()
        {
            // Runs the parent class's graphics loading before this class assigns its own images.
            base.LoadGraphics();
            BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin(Back1ImageName);
            BackgroundImageLayout = ImageLayout.Stretch;

            BackButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin(Back2ImageName);
            BackButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;

            FormLogoPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin(FormLogoName);
            FormLogoPanel.BackgroundImageLayout = ImageLayout.Stretch;
            // The constructor's coordinates replace the position from the designer resources.
            FormLogoPanel.Location = new Point(FormLogoLocationX, FormLogoLocationY);
            
            // The title label is shown only when a title ID was given; otherwise it keeps its
            // designer visibility.
            if ( FormTitleID != null )
            {
                FormTitleLabel.Visible = true;
                FormTitleLabel.Font = KSuiteGlobals.KSuiteStaticGlobals.FontRegularSize20;
            }
            
            AlienLogoPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin(AlienLogoName);
            AlienLogoPanel.BackgroundImageLayout = ImageLayout.Stretch;

            BackHomePanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Home_Button.bin");
            BackHomePanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            StoreButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Store_Button.bin");
            StoreButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            AnnullaButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Back_Button.bin");
            AnnullaButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            // The confirm panel starts with its not-enabled image. The hover handlers switch it to
            // the enabled images only while SaveButtonPanel.Enabled is true, so enabling the panel
            // changes nothing on screen until the mouse next enters or leaves it.
            SaveButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Confirm_Button_Not_Enabled.bin");
            SaveButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            ManualButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Manual_Button.bin");
            ManualButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected virtual void ManualButtonPanel_Click(object sender, EventArgs e)
        {
            //this is an empty method its used to be overridden with ManualList
        }

        protected virtual void AnnullaButton_Click(object sender, EventArgs e)
        {
            //this is an empty method its used to be overridden by forms that don't want to do BackwardNavigation
        }

        #region Button Effects
        /// <summary>
        /// Each hover pair loads the hover image on enter and the normal image on leave, reading
        /// the file again on every event.
        /// </summary>
        private void BackHomePanel_MouseEnter(object sender, EventArgs e)
        {
            BackHomePanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Home_Button_Hover.bin");
        }
        
        private void BackHomePanel_MouseLeave(object sender, EventArgs e)
        {
            BackHomePanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Home_Button.bin");
        }

        private void StoreButtonPanel_MouseEnter(object sender, EventArgs e)
        {
            StoreButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Store_Button_Hover.bin");
        }

        private void StoreButtonPanel_MouseLeave(object sender, EventArgs e)
        {
            StoreButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Store_Button.bin");
        }

        /// <summary>
        /// Virtual, so a subclass can change how the back panel looks on hover.
        /// </summary>
        protected virtual void AnnullaButtonPanel_MouseEnter(object sender, EventArgs e)
        {
            AnnullaButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Back_Button_Hover.bin");
        }

        protected virtual void AnnullaButtonPanel_MouseLeave(object sender, EventArgs e)
        {
            AnnullaButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Back_Button.bin");
        }

        private void SaveButtonPanel_MouseEnter(object sender, EventArgs e)
        {
            // A disabled panel keeps its current image, for example the not-enabled image set in
            // LoadGraphics.
            if (SaveButtonPanel.Enabled)
                SaveButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Confirm_Button_Hover.bin");
        }

        private void SaveButtonPanel_MouseLeave(object sender, EventArgs e)
        {
            if (SaveButtonPanel.Enabled)
                SaveButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Confirm_Button.bin");
        }

        private void ManualButtonPanel_MouseEnter(object sender, EventArgs e)
        {
            // As for the confirm panel, the manual panel's image changes only while it is enabled.
            if (ManualButtonPanel.Enabled)
                ManualButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Manual_Button_Hover.bin");
        }

        private void ManualButtonPanel_MouseLeave(object sender, EventArgs e)
        {
            if (ManualButtonPanel.Enabled)
                ManualButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Manual_Button.bin");
        }
        #endregion

        public override void Localize()
        {
            base.Localize();
            // Runs after the base localization and sets the title text from FormTitleID.
            FormTitleLabel.Text = Localizer.GetString(FormTitleID);
        }


        private void SaveButtonPanel_Click(object sender, System.EventArgs e)
        {
            // A click on the confirm panel goes to SaveButtonAction, which subclasses can supply.
            SaveButtonAction();
        }

        private void KessVehicleList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Each of these DrawItem handlers casts the sender to ListBox and uses the shared
            // drawing routine, so they only work when attached to ListBox controls.
            KSuiteFormUtils.ListBoxDrawItem((ListBox)sender, e);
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

        public override void ApplySize(WindowSizeManager.Size i_size)
        {
            // Only forwards to the base class.
            base.ApplySize(i_size);
        }
    }
}
