/*
 * Adds a strip of code-added buttons and a second, internal logo to the bar of image panels that
 * KSuiteForm provides. The constructor runs the designer setup, stores the internal logo file
 * name, then loads the themed images, so the panels must exist before any image is assigned.
 * Subclasses place BaseButton instances with AddButton, which records each one in a private list
 * and in ButtonsContainer, and empty both with ClearButtons. On resize, ApplySize lets the base
 * class resize the form and then resets the font of every BaseButton in the container.
 */
using KSuiteLanguage;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using System.Net.Cache;
using log4net;

namespace KSuiteCommon
{
    public partial class BaseButtonForm : KSuiteForm
    {
        /// <summary>
        /// File name of the image for InternalLogoPanel; LoadGraphicsTheme reads it, so it has to
        /// be set before that call.
        /// </summary>
        protected string InternalLogoName { get; set; }

        /// <summary>
        /// Holds the same buttons as ButtonsContainer.Controls; AddButton and ClearButtons change
        /// both together.
        /// </summary>
        private List<BaseButton> Buttons = new List<BaseButton>();

        public BaseButtonForm():this("S_Logo.bin", null, "S_Logo_Settings.bin")
        {
        }
        public BaseButtonForm(string FormLogo, string FormTitleID, string InternalLogo) :
                            base(FormLogo, FormTitleID, KSuiteGlobals.KSuiteStaticGlobals.FORM_LOGO_IMAGE_X, KSuiteGlobals.KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y)
        {
            InitializeComponent();
            // Must come before LoadGraphicsTheme, which reads InternalLogoName to load the logo
            // image.
            InternalLogoName = InternalLogo;
            LoadGraphicsTheme();
        }

        public override void ApplySize(WindowSizeManager.Size i_size)
        {
            base.ApplySize(i_size);
            ChangeFontSize(i_size);
        }

        /// <summary>
        /// Runs at construction. When the form loads, KSuiteForm.LoadGraphics assigns the home,
        /// store, back and save images again, so after load the save panel shows the not-enabled
        /// image. The separator and internal logo images are set only here.
        /// </summary>
        private void LoadGraphicsTheme()
        {
            BackHomePanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Home_Button.bin");
            BackHomePanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            StoreButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Store_Button.bin");
            StoreButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;

            AnnullaButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Back_Button.bin");
            AnnullaButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            SaveButtonPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Confirm_Button.bin");
            SaveButtonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            
            VerticalSeparatorPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin("C_Vertical_Separator.bin");
            VerticalSeparatorPanel.BackgroundImageLayout = ImageLayout.Stretch;

            InternalLogoPanel.BackgroundImage = KSuiteGlobals.KSuiteStaticGlobals.SetImageBin(InternalLogoName);
            InternalLogoPanel.BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected void AddButton(BaseButton i_button)
        {
            // The button uses the form's own Localizer, and TabStop is off so Tab never moves
            // focus onto it.
            i_button.Localizer = Localizer;
            i_button.TabStop = false;
            Buttons.Add(i_button);
            ButtonsContainer.Controls.Add(i_button);
        }

        protected void ClearButtons()
        {
            Buttons.Clear();
            ButtonsContainer.Controls.Clear();
        }

        private void ChangeFontSize(WindowSizeManager.Size i_size)
        {
            if (ButtonsContainer != null)
            {
                // Only BaseButton children are changed; any other control in the container keeps
                // its font.
                foreach (BaseButton button in ButtonsContainer.Controls.OfType<BaseButton>())
                {
                    button.Font = KSuiteGlobals.KSuiteStaticGlobals.FontRegularSize16;
                }
            }
        }
    }
}
