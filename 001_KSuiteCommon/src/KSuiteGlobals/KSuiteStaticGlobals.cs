/*
 * Holds the process-wide state shared by the launcher and its forms: resource file names, folder
 * paths, fonts, device communication objects and small helpers for windows, images, languages and
 * zip archives. The order of setup calls matters: SetWorkingFolder builds every path,
 * VerifyWorkingFolder checks and completes the folder tree, and LoadCustomFont then registers the
 * font file and builds the shared Font fields through SetFontSize. Image lookups combine a bare
 * file name with ResourceDir, so they only work after the paths are set. Several getters and
 * SetFontSize read WindowSizeManager.Instance.CurrentSize, so their results follow the window size
 * chosen at that moment. Most members are static and shared by every caller; only the translation
 * object and SetLanguage belong to an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using KSuiteCommon;
using KSuiteDatabase;
using System.Drawing;
using KESSCommunication;
using KTAGCommunication;
using XCORECommunication;
using KSuiteService;
using Ionic.Zip;
using System.Diagnostics;
using System.Reflection;
using System.Drawing.Text;
using KSuiteCustomizations;

namespace KSuiteGlobals
{
    /// <summary>
    /// Mixes static members, shared by the whole process, with a few instance members (m_LOC, LOC,
    /// CreateLOCObject, SetLanguage) that need an object of this class or of a subclass.
    /// </summary>
    public class KSuiteStaticGlobals
    {
        #region Costanti
        #region Costanti recupero form off-screen
        /// <summary>
        /// Win32 message and hit-test values sent by MoveBorderlessWindow; together they report a
        /// left-button press on the title bar, which makes Windows start moving the window.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// P/Invoke to user32 ReleaseCapture; the result is marshalled as a Win32 BOOL and
        /// MoveBorderlessWindow only sends its message when this returns true.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ReleaseCapture();
        #endregion

        #region Costanti immagini speciali
        //Immagini ISOLATE
        public const string IMG_SPLASH_KSUITE = "C_SplashKSuite.gif";
        /// <summary>
        /// Image constants hold bare file names with no folder; SetImage looks them up under
        /// Res\img and SetImageBin under Res\bin, so a name only resolves through the loader that
        /// matches where the file is stored.
        /// </summary>
        public const string IMG_SPLASH_KTAG = "C_SplashKTag.gif";
        public const string IMG_SPLASH_KESS = "C_SplashKess.gif";
        public const string IMG_SPLASH_SKIP_PANEL = "S_SplashSkipUpdate.bin";
        public const string IMG_BADGE_RED = "S_BadgeRed.bin";
        public const string IMG_BADGE_YELLOW = "S_BadgeYellow.bin";
        public const string IMG_FLAG_ACTIVE = "C_Flag_Active.bin";
        public const string IMG_FLAG_INACTIVE = "C_Flag_Inactive.bin";
        public const string IMG_CHECKBOX_RED = "S_CheckBox_Red.bin";
        public const string IMG_CHECKBOX_GREEN = "S_CheckBox_Green.bin";
        public const string IMG_KSUITE_FORM_LOGO = "S_Logo.bin";
        public const string IMG_KESS_FORM_LOGO = "K_Logo.bin";
        public const string IMG_KTAG_FORM_LOGO = "L_Logo.bin";
        // Immagini GENERICHE KSuite
        public const string IMG_OBNOVEL_LOGO_IMAGE = "C_Logo.bin";
        public const string IMG_BACKGROUND_IMAGE_1 = "S_Background1.bin";
        public const string IMG_BACKGROUND_IMAGE_2 = "S_Background2.bin";
        public const string IMG_BACKGROUND_IMAGE_1_800X400 = "S_Background1_800x400.bin";
        public const string IMG_BACKGROUND_IMAGE_2_800X400 = "S_Background2_800x400.bin";
        public const string IMG_BACKGROUND_PANEL_SMALL = "C_Background_Panel_Small.bin";
        public const string IMG_BACKGROUND_PANEL_NO_BOTTOM = "C_Background_Panel_No_Bottom.bin";
        public const string IMG_BACKGROUND_PANEL_MONOLINE = "C_Background_Panel_MonoLine.bin";
        public const string IMG_BACKGROUND_PANEL_MULTILINE = "C_Background_Panel_MultiLine.bin";
        public const string IMG_BACKGROUND_PANEL_MULTILINE_SMALL = "C_Background_Panel_MultiLine_Small.bin";
        public const string IMG_BACKGROUND_POPUP = "C_Background_Popup.bin";
        public const string IMG_BACKGROUND_MASK_PC = "C_Background_Maskera_Pc.bin";
        public const string IMG_INTERNAL_LOGO_SETTINGS = "S_Logo_Settings.bin";
        public const string IMG_INTERNAL_LOGO_SUPPORT = "S_Logo_Support.bin";
        public const string IMG_INTERNAL_LOGO_LOG = "S_Logo_Log.bin";
        public const string IMG_INTERNAL_LOGO_LANGUAGES = "S_Logo_Languages.bin";
        public const string IMG_INTERNAL_LOGO_UNITS_OF_MEASURE = "S_Logo_Units_Of_Measure.bin";
        public const string IMG_INTERNAL_LOGO_RELEASE_NOTE = "S_Logo_Release_Note.bin";
        public const string IMG_INTERNAL_LOGO_LEGAL = "S_Logo_Legal.bin";
        public const string IMG_INTERNAL_LOGO_ECM = "S_Logo_Ecm.bin";
        public const string IMG_INTERNAL_LOGO_KESS = "S_Logo_Kess.bin";
        public const string IMG_INTERNAL_LOGO_KTAG = "S_Logo_KTag.bin";
        public const string IMG_INTERNAL_LOGO_RESOLUTION = "S_Logo_Risoluzione.bin";
        public const string IMG_UPGRADE_LOGO = "C_Upgrade_Logo.bin";
        public const string IMG_BUTTON_CANCEL_REG = "C_Annulla_Button.bin";
        public const string IMG_BUTTON_CANCEL_REG_HOVER = "C_Annulla_Button_Hover.bin";
        public const string IMG_BUTTON_LOGO_REG = "S_Reg_Logo_Inattivo.bin";
        public const string IMG_BUTTON_LOGO_REG_HOVER = "S_Reg_Logo_Attivo.bin";
        public const string IMG_LOGO_CUST_REG = "S_Assistenza_Aliena_Logo.bin";
        public const string IMG_BUTTON_MODIFY_REG = "S_Modifica_Account.bin";
        public const string IMG_BUTTON_MODIFY_REG_HOVER = "S_Modifica_Account_Attivo.bin";
        public const string IMG_BUTTON_KESS_EXE_ENABLED = "S_Kess_Selected.bin";
        public const string IMG_BUTTON_KESS_EXE_DISABLED = "S_Kess.bin";
        public const string IMG_BUTTON_KTAG_EXE_ENABLED = "S_Ktag_Selected.bin";
        public const string IMG_BUTTON_KTAG_EXE_DISABLED = "S_Ktag.bin";
        public const string IMG_BUTTON_BACKGROUND = "C_Button_Background.bin";
        public const string IMG_BUTTON_BACKGROUND_HOVER = "C_Button_Background_Hover.bin";
        public const string IMG_BUTTON_GENERIC = "C_Button_Generic.bin";
        public const string IMG_BUTTON_GENERIC_HOVER = "C_Button_Generic_Hover.bin";
        public const string IMG_BUTTON_GENERIC_NOT_ENABLED = "C_Button_Generic_Not_Enabled.bin";
        public const string IMG_BUTTON_UNDER = "C_Button_Under.bin";
        public const string IMG_BUTTON_CONFIRM_LITTLE = "C_Confirm_Button_Little.bin";
        public const string IMG_BUTTON_CONFIRM_HOVER_LITTLE = "C_Confirm_Button_Hover_Little.bin";
        public const string IMG_BUTTON_ANNULLA_LITTLE = "C_Annulla_Button_Little.bin";
        public const string IMG_BUTTON_ANNULLA_HOVER_LITTLE = "C_Annulla_Button_Hover_Little.bin";
        public const string IMG_BUTTON_BACK_LITTLE = "C_Back_Button_Little.bin";
        public const string IMG_BUTTON_BACK_HOVER_LITTLE = "C_Back_Button_Hover_Little.bin";
        public const string IMG_BUTTON_XC_ATTIVA_LITTLE = "K_XCAttiva_Button_Little.bin";
        public const string IMG_BUTTON_XC_ATTIVA_HOVER_LITTLE = "K_XCAttiva_Button_Hover_Little.bin";
        public const string IMG_BUTTON_XC_RICARICA_LITTLE = "K_XCRicarica_Button_Little.bin";
        public const string IMG_BUTTON_XC_RICARICA_HOVER_LITTLE = "K_XCRicarica_Button_Hover_Little.bin";
        public const string IMG_BUTTON_HOME = "C_Home_Button.bin";
        public const string IMG_BUTTON_HOME_HOVER = "C_Home_Button_Hover.bin";
        public const string IMG_BUTTON_STORE = "C_Store_Button.bin";
        public const string IMG_BUTTON_STORE_HOVER = "C_Store_Button_Hover.bin";
        public const string IMG_BUTTON_STORE_NOT_ENABLED = "C_Store_Button_Not_Enabled.bin";
        public const string IMG_BUTTON_BACK = "C_Back_Button.bin";
        public const string IMG_BUTTON_BACK_HOVER = "C_Back_Button_Hover.bin";
        public const string IMG_BUTTON_ANNULLA = "C_Annulla_Button.bin";
        public const string IMG_BUTTON_ANNULLA_HOVER = "C_Annulla_Button_Hover.bin";
        public const string IMG_BUTTON_CONFIRM = "C_Confirm_Button.bin";
        public const string IMG_BUTTON_CONFIRM_NOT_ENABLED = "C_Confirm_Button_Not_Enabled.bin";
        public const string IMG_BUTTON_CONFIRM_HOVER = "C_Confirm_Button_Hover.bin";
        public const string IMG_BUTTON_MANUAL = "C_Manual_Button.bin";
        public const string IMG_BUTTON_MANUAL_HOVER = "C_Manual_Button_Hover.bin";
        public const string IMG_BUTTON_MANUAL_NOT_ENABLED = "C_Manual_Button_Not_Enabled.bin";
        public const string IMG_BUTTON_LANGUAGE_ITA = "S_Button_It.bin";
        public const string IMG_BUTTON_LANGUAGE_ITA_DISABLED = "S_Button_It_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_ITA_SELECTED = "S_Button_It_Selected.bin";
        public const string IMG_BUTTON_LANGUAGE_ENG = "S_Button_En.bin";
        public const string IMG_BUTTON_LANGUAGE_ENG_DISABLED = "S_Button_En_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_ENG_SELECTED = "S_Button_En_Selected.bin";
        public const string IMG_BUTTON_LANGUAGE_FRA = "S_Button_Fr.bin";
        public const string IMG_BUTTON_LANGUAGE_FRA_DISABLED = "S_Button_Fr_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_FRA_SELECTED = "S_Button_Fr_Selected.bin";
        public const string IMG_BUTTON_LANGUAGE_DEU = "S_Button_De.bin";
        public const string IMG_BUTTON_LANGUAGE_DEU_DISABLED = "S_Button_De_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_DEU_SELECTED = "S_Button_De_Selected.bin";
        public const string IMG_BUTTON_LANGUAGE_ESP = "S_Button_Es.bin";
        public const string IMG_BUTTON_LANGUAGE_ESP_DISABLED = "S_Button_Es_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_ESP_SELECTED = "S_Button_Es_Selected.bin";
        public const string IMG_BUTTON_LANGUAGE_POR = "S_Button_Pr.bin";
        public const string IMG_BUTTON_LANGUAGE_POR_DISABLED = "S_Button_Pr_Disabled.bin";
        public const string IMG_BUTTON_LANGUAGE_POR_SELECTED = "S_Button_Pr_Selected.bin";
        public const string IMG_BUTTON_VEHICLE_LIST = "S_ButtonVehicleList.bin";
        public const string IMG_BUTTON_HISTORY = "S_ButtonHistory.bin";
        public const string IMG_BUTTON_NOTIFY = "S_ButtonNotify.bin";
        public const string IMG_BUTTON_PROTOCOL_LIST = "S_ButtonProtocol.bin";
        public const string IMG_BUTTON_SLAVE_MANAGEMENT = "S_ButtonSlaveManagment.bin";
        public const string IMG_BUTTON_SUPPORT = "S_ButtonSupport.bin";
        public const string IMG_BUTTON_UTILITY = "S_ButtonUtility.bin";
        public const string IMG_BUTTON_SETTINGS = "S_ButtonSettings.bin";
        public const string IMG_BUTTON_DOWNLOAD = "S_ButtonDownload.bin";
        public const string IMG_BUTTON_TAB_KSUITE_NOT_ACTIVE = "C_Tab_KSuite_Inattivo.bin";
        public const string IMG_BUTTON_TAB_KSUITE_ACTIVE = "C_Tab_KSuite_Attivo.bin";
        public const string IMG_BUTTON_TAB_KESS_NOT_ACTIVE = "C_Tab_Kess_Inattivo.bin";
        public const string IMG_BUTTON_TAB_KESS_ACTIVE = "C_Tab_Kess_Attivo.bin";
        public const string IMG_BUTTON_TAB_KTAG_NOT_ACTIVE = "C_Tab_KTag_Inattivo.bin";
        public const string IMG_BUTTON_TAB_KTAG_ACTIVE = "C_Tab_KTag_Attivo.bin";
        public const string IMG_BUTTON_TAB_ECM_NOT_ACTIVE = "C_Tab_Ecm_Inattivo.bin";
        public const string IMG_BUTTON_TAB_ECM_ACTIVE = "C_Tab_Ecm_Attivo.bin";
        public const string IMG_BUTTON_SEARCH_BOX = "C_SearchBox.bin";
        public const string IMG_VERTICAL_SEPARATOR = "C_Vertical_Separator.bin";
        public const string IMG_VERTICAL_BRACE = "C_Brace.bin";
        public const string IMG_HORIZONTAL_SEPARATOR = "C_Horizontal_Separator.bin";
        //Immagini per fasi di programmazione
        public const string IMG_CLONE_PHASE_1 = "L_Clone_ECU_1.bin";
        public const string IMG_CLONE_PHASE_2 = "L_Clone_ECU_2.bin";
        public const string IMG_CLONE_PHASE_3 = "L_Clone_ECU_3.bin";
        #endregion

        #region KTAG
        /// <summary>
        /// Each chooser button has three names in a row, for the normal, hover and disabled state,
        /// so adding a button means adding all three.
        /// </summary>
        public const string IMG_BUTTON_KTAG_CAR = "L_Car.bin";
        public const string IMG_BUTTON_KTAG_CAR_HOVER = "L_Car_hover.bin";
        public const string IMG_BUTTON_KTAG_CAR_DISABLED = "L_Car_disabled.bin";
        public const string IMG_BUTTON_KTAG_BIKE = "L_Bike.bin";
        public const string IMG_BUTTON_KTAG_BIKE_HOVER = "L_Bike_hover.bin";
        public const string IMG_BUTTON_KTAG_BIKE_DISABLED = "L_Bike_disabled.bin";
        public const string IMG_BUTTON_KTAG_TRUCK = "L_Truck.bin";
        public const string IMG_BUTTON_KTAG_TRUCK_HOVER = "L_Truck_hover.bin";
        public const string IMG_BUTTON_KTAG_TRUCK_DISABLED = "L_Truck_disabled.bin";
        public const string IMG_BUTTON_KTAG_TRACTOR = "L_Tractor.bin";
        public const string IMG_BUTTON_KTAG_TRACTOR_HOVER = "L_Tractor_hover.bin";
        public const string IMG_BUTTON_KTAG_TRACTOR_DISABLED = "L_Tractor_disabled.bin";
        public const string IMG_BUTTON_KTAG_BOAT = "L_Boat.bin";
        public const string IMG_BUTTON_KTAG_BOAT_HOVER = "L_Boat_hover.bin";
        public const string IMG_BUTTON_KTAG_BOAT_DISABLED = "L_Boat_disabled.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC5XX = "L_MOTOROLA_MPC5xx.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC5XX_HOVER = "L_MOTOROLA_MPC5xx_hover.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC5XX_DISABLED = "L_MOTOROLA_MPC5xx_disabled.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPCNEXUSSELECT = "L_MOTOROLA_NEXUS_MPC5xxx.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPCNEXUSSELECT_HOVER = "L_MOTOROLA_NEXUS_MPC5xxx_hover.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPCNEXUSSELECT_DISABLED = "L_MOTOROLA_NEXUS_MPC5xxx_disabled.bin";
        public const string IMG_BUTTON_KTAG_RENEASSH705XSELECT = "L_RENESAS_SH705xx.bin";
        public const string IMG_BUTTON_KTAG_RENEASSH705XSELECT_HOVER = "L_RENESAS_SH705xx_hover.bin";
        public const string IMG_BUTTON_KTAG_RENEASSH705XSELECT_DISABLED = "L_RENESAS_SH705xx_disabled.bin";
        public const string IMG_BUTTON_KTAG_MITSUBISHIMHXXSELECT = "L_MITSUBISHI_MHxxx.bin";
        public const string IMG_BUTTON_KTAG_MITSUBISHIMHXXSELECT_HOVER = "L_MITSUBISHI_MHxxx_hover.bin";
        public const string IMG_BUTTON_KTAG_MITSUBISHIMHXXSELECT_DISABLED = "L_MITSUBISHI_MHxxx_disabled.bin";
        public const string IMG_BUTTON_KTAG_TRICORESELECT = "L_INFINEON_TRICORE-ST.bin";
        public const string IMG_BUTTON_KTAG_TRICORESELECT_HOVER = "L_INFINEON_TRICORE-ST_hover.bin";
        public const string IMG_BUTTON_KTAG_TRICORESELECT_DISABLED = "L_INFINEON_TRICORE-ST_disabled.bin";
        public const string IMG_BUTTON_KTAG_BOOTSTSELECT = "L_BOOT_ST.bin";
        public const string IMG_BUTTON_KTAG_BOOTSTSELECT_HOVER = "L_BOOT_ST_hover.bin";
        public const string IMG_BUTTON_KTAG_BOOTSTSELECT_DISABLED = "L_BOOT_ST_disabled.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLA68KSELECT = "L_MOTOROLA_68000HC.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLA68KSELECT_HOVER = "L_MOTOROLA_68000HC_hover.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLA68KSELECT_DISABLED = "L_MOTOROLA_68000HC_disabled.bin";
        public const string IMG_BUTTON_KTAG_RENESASM32SELECT = "L_RENESAS_M32.bin";
        public const string IMG_BUTTON_KTAG_RENESASM32SELECT_HOVER = "L_RENESAS_M32_hover.bin";
        public const string IMG_BUTTON_KTAG_RENESASM32SELECT_DISABLED = "L_RENESAS_M32_disabled.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAHC12SELECT = "L_MOTOROLA_HC12.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAHC12SELECT_HOVER = "L_MOTOROLA_HC12_hover.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAHC12SELECT_DISABLED = "L_MOTOROLA_HC12_disabled.bin";
        public const string IMG_BUTTON_KTAG_NDBNECSELECT = "L_NDB_NEC.bin";
        public const string IMG_BUTTON_KTAG_NDBNECSELECT_HOVER = "L_NDB_NEC_hover.bin";
        public const string IMG_BUTTON_KTAG_NDBNECSELECT_DISABLED = "L_NDB_NEC_disabled.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC56XXXSELECT = "L_MOTOROLA_MPC56.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC56XXXSELECT_HOVER = "L_MOTOROLA_MPC56_hover.bin";
        public const string IMG_BUTTON_KTAG_MOTOROLAMPC56XXXSELECT_DISABLED = "L_MOTOROLA_MPC56_disabled.bin";
        public const string IMG_BUTTON_KTAG_COMINGSOONSELECT = "L_COMING_SOON.bin";
        public const string IMG_BUTTON_KTAG_COMINGSOONSELECT_HOVER = "L_COMING_SOON_hover.bin";
        public const string IMG_BUTTON_KTAG_COMINGSOONSELECT_DISABLED = "L_COMING_SOON_disabled.bin";
        #endregion

        #region KESS
        /// <summary>
        /// Same three-state pattern as the KTAG buttons, one triple per vehicle or protocol button.
        /// </summary>
        public const string IMG_BUTTON_KESS_CAR = "K_Car.bin";
        public const string IMG_BUTTON_KESS_CAR_HOVER = "K_Car_hover.bin";
        public const string IMG_BUTTON_KESS_CAR_DISABLED = "K_Car_disabled.bin";
        public const string IMG_BUTTON_KESS_BIKE = "K_Bike.bin";
        public const string IMG_BUTTON_KESS_BIKE_HOVER = "K_Bike_hover.bin";
        public const string IMG_BUTTON_KESS_BIKE_DISABLED = "K_Bike_disabled.bin";
        public const string IMG_BUTTON_KESS_TRUCK = "K_Truck.bin";
        public const string IMG_BUTTON_KESS_TRUCK_HOVER = "K_Truck_hover.bin";
        public const string IMG_BUTTON_KESS_TRUCK_DISABLED = "K_Truck_disabled.bin";
        public const string IMG_BUTTON_KESS_TRACTOR = "K_Tractor.bin";
        public const string IMG_BUTTON_KESS_TRACTOR_HOVER = "K_Tractor_hover.bin";
        public const string IMG_BUTTON_KESS_TRACTOR_DISABLED = "K_Tractor_disabled.bin";
        public const string IMG_BUTTON_KESS_BOAT = "K_Boat.bin";
        public const string IMG_BUTTON_KESS_BOAT_HOVER = "K_Boat_hover.bin";
        public const string IMG_BUTTON_KESS_BOAT_DISABLED = "K_Boat_disabled.bin";
        public const string IMG_BUTTON_KESS_PROTOCOL = "K_Button_protocol.bin";
        public const string IMG_BUTTON_KESS_PROTOCOL_HOVER = "K_Button_protocol_hover.bin";
        public const string IMG_BUTTON_KESS_PROTOCOL_DISABLED = "K_Button_protocol_disabled.bin";
        #endregion

        #region XCORE
        public const string IMG_CABLE_144300T108 = "L_Cavo_144300T108.bin";
        #endregion
        #endregion

        #region Dimensioni del testo e delle immagini per le Form
        #region Dimensioni finestra KSuite
        /// <summary>
        /// Public and writable, unlike the constants above; the starting values match the Medium
        /// and Large layout, and SetGraphicConstantValues overwrites them when the window size
        /// changes.
        /// </summary>
        public static int FORM_LOGO_IMAGE_X = 64;
        public static int FORM_LOGO_IMAGE_Y = 12;
        #endregion

        #region Multiresolution
        #region Ricalcolo pixel tasti premuti

        /// <summary>
        /// Static and writable, so a change made by any code is seen by every other user of these
        /// rectangles.
        /// </summary>
        public static Rectangle IMAGE_OUTER_SCREEN = new Rectangle(0, 0,639, 535);
        public static Rectangle IMAGE_INNER_SCREEN = new Rectangle(0, 0, 585, 350);
        public static Size IMAGE_INNER_POINT = new Size(24, 32);

        /// <summary>
        /// Reference layout size for each window size; Large and Medium share 1366x768, and only
        /// Small has its own 960x540 template.
        /// </summary>
        public static readonly Dictionary<WindowSizeManager.Size, Size> SIZE_OF_TEMPLATE = new Dictionary<WindowSizeManager.Size, Size>{
            {WindowSizeManager.Size.Large, new Size(1366, 768)},
            {WindowSizeManager.Size.Medium, new Size(1366, 768)},
            {WindowSizeManager.Size.Small, new Size(960, 540)}
        };

        /// <summary>
        /// Kept as a field holding a struct, so setting UnitsMeasure.kw writes straight into the
        /// shared value, while a copy taken into a local variable does not write back.
        /// </summary>
        public static UnitsOfMeasure UnitsMeasure = new UnitsOfMeasure();
        public struct UnitsOfMeasure
        {
            public bool cm3, cui, kw, ps, hp, nm, ftlb;
            /// <summary>
            /// Counts the flags that are true, from 0 to 7; with only kw and hp set the getter adds
            /// one twice and returns 2.
            /// </summary>
            public int numberOfUnits
            {
                get
                {
                    int i = 0;
                    if (cm3)
                        i++;
                    if (cui)
                        i++;
                    if (kw)
                        i++;
                    if (ps)
                        i++;
                    if (hp)
                        i++;
                    if (nm)
                        i++;
                    if (ftlb)
                        i++;
                    return i;
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Costanti gestione KM-LM
        //Struttura KM-LM
        public struct s_TOOL_MODE_DESC
        {
            /// <summary>
            /// Mode is the key that GetKessModeDescription and GetLoaderModeDescription match
            /// against; LongDesc or ShortDesc is what they return.
            /// </summary>
            public int Mode;
            public string LongDesc; //Descrizione modalità estesa
            public string ShortDesc; //Descrizione modalità breve
            public string WBSTipo; //Codice WBS per questa modalità

            public s_TOOL_MODE_DESC(int IDMode, string LDesc, string SDesc, string Wbs)
            {
                Mode = IDMode;
                LongDesc = LDesc;
                ShortDesc = SDesc;
                WBSTipo = Wbs;
            }
        }
        /// <summary>
        /// KESS mode table; lookups match on Mode, not on array position, so the order of entries
        /// does not affect results.
        /// </summary>
        private static s_TOOL_MODE_DESC[] KMD = new s_TOOL_MODE_DESC[]
			{
				new s_TOOL_MODE_DESC(1, "BOOTLOADER TRICORE", "TRICORE", "TRICORE"), 
				new s_TOOL_MODE_DESC(2, "BOOTLOADER ST10Fxxx", "BOOT ST", "ST"), 
				new s_TOOL_MODE_DESC(3, "OBDII", "OBDII", "OBD"), 
				new s_TOOL_MODE_DESC(4, "GEARBOX", "GEARBOX","DSG")
			};

        /// <summary>
        /// Loader mode table, listed out of numeric order; lookups match on Mode. The same number
        /// means something else here than in KMD, for example 1 is BDM MPC5XX here but BOOTLOADER
        /// TRICORE in KMD.
        /// </summary>
        private static s_TOOL_MODE_DESC[] LMD = new s_TOOL_MODE_DESC[]
			{
				new s_TOOL_MODE_DESC(7, "BDM 68K", "BDM 68K", "BDM_68K"),
				new s_TOOL_MODE_DESC(9, "BDM HC12", "BDM HC12", "BDM_HC12"),
				new s_TOOL_MODE_DESC(10, "BDM HC16", "BDM HC16", "BDM_HC16"),
				new s_TOOL_MODE_DESC(1, "BDM MPC5XX", "BDM MPC", "BDM_MPC"),
				new s_TOOL_MODE_DESC(8, "BOOTLOADER M32R", "BOOT M32R", "M32R"), 
				new s_TOOL_MODE_DESC(4, "BOOTLOADER MITSUBISHI", "BOOT MIT", "MITSUBISHI"), 
				new s_TOOL_MODE_DESC(3, "BOOTLOADER ST10Fxxx", "BOOT ST", "ST"), 
                new s_TOOL_MODE_DESC(2, "BOOTLOADER TRICORE", "TRICORE", "TRICORE"), 
                new s_TOOL_MODE_DESC(5, "JTAG MPC5XXX", "JTAG MPC", "NEXUS"), 
                new s_TOOL_MODE_DESC(6, "JTAG RENESAS", "JTAG REN", "RENESAS"), 
                new s_TOOL_MODE_DESC(13, "TEST CE", "TEST CE", "TEST CE")
			};
        #endregion
        #region Codici lingua
        /// <summary>
        /// Maps each culture name constant to a three-letter code; the keys are the LANG_ID_
        /// constants declared further down, which as constants are ready before this initializer
        /// runs. Indexing with any other key throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> CodiciLingua = new Dictionary<string, string>()
            {
                { LANG_ID_IT, "ITA" },
                { LANG_ID_EN, "ENU" },
                { LANG_ID_PR, "PTB" },
                { LANG_ID_FR, "FRA" },
                { LANG_ID_DE, "DEU" },
                { LANG_ID_ES, "ESN" }
            };

        #endregion

        #region Costanti Globali di Path e Sizes
        /// <summary>
        /// All these paths are filled in by SetWorkingFolder; before that call ResourceDir is empty
        /// and the others are null.
        /// </summary>
        public static string ResourceDir = "";
        public static string BackupDir;
        public static string DllDir;
        public static string UpdateDir;
        public static string TempDir;
        public static string WebTmpDir;
        public static string HelpDir;
        public static string BinDir;
        public static string DataDir;
        public static string FileDir;
        public static string ImgDir;
        public static string OriDir;
        public static string FontDir;
        public static string FontPath;
        public static string SystemDatabasePath = string.Empty;
        public static string NationsCSVFilePath = string.Empty;
        #endregion

        #region Classi globali
        /// <summary>
        /// Created once when the class is first used and shared by every form; the communication
        /// and service objects live for the whole process.
        /// </summary>
        public static KSuiteCustomizations.KSuiteCustomizations CustomizeGraphics = new KSuiteCustomizations.KSuiteCustomizations();
        public static KSuiteLanguage.KSuiteLanguage AlienLanguages = new KSuiteLanguage.KSuiteLanguage();
        public static KsuiteDatabase Database = new KsuiteDatabase();
        public static KESSCommunication.KESSCommunication KCmd = new KESSCommunication.KESSCommunication();
        public static KTAGCommunication.KTAGCommunication LCmd = new KTAGCommunication.KTAGCommunication();
        public static XCORECommunication.XCORECommunication XCmd = new XCORECommunication.XCORECommunication();
        public static KSuiteKessServices KV2WBS = new KSuiteKessServices();
        public static KSuiteKtagServices LWBS = new KSuiteKtagServices();
        /// <summary>
        /// Stays null until some code assigns it.
        /// </summary>
        public static byte[] XCoreApp;
        /// <summary>
        /// Cache used by SetImageBin, keyed by the exact file name; entries are only added here and
        /// never removed, so each Image stays in memory for the life of the process.
        /// </summary>
        private static Dictionary<string, Image> m_imageCache = new Dictionary<string, Image>();
        #endregion

        #region Costanti gestione Custom
        private KSuiteCustomizations.KSuiteCustomizations.s_Custom[] CustomTable = new KSuiteCustomizations.KSuiteCustomizations.s_Custom[0];
        #region Tabella graphic customization
        public const uint ID_CUSTOM_OBNOVEL = 212577311u;
        public const uint ID_CUSTOM_LORRILIA = 4238835167u;
        public const uint ID_CUSTOM_LORVOLIN = 1974461196u;
        public const uint ID_CUSTOM_CELESTE = 2874795256u;
        #endregion
		#endregion
        #region Tipi di dispositivo
        public const int DEV_NO_DEVICE = 0;
        public const int DEV_KESS = 1;
        public const int DEV_LOADER = 2;
        #endregion
        #region Gestione font produttore strumento
        /// <summary>
        /// Holds the font file loaded by LoadCustomFont; SetFontSize takes the family name from its
        /// first entry.
        /// </summary>
        private static System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();
        private const string FontName = "Lato-Regular.ttf";
        /// <summary>
        /// Each Font field stays null until SetFontSize runs, and each call to SetFontSize replaces
        /// all of them.
        /// </summary>
        public static Font FontRegularSize9;
        public static Font FontRegularSize10;
        public static Font FontRegularSize11;
        public static Font FontRegularSize13;
        public static Font FontRegularSize15;
        public static Font FontRegularSize16;
        public static Font FontRegularSize18;
        public static Font FontRegularSize20;
        public static Font FontBoldSize10;
        public static Font FontBoldSize105;
        public static Font FontBoldSize11;
        public static Font FontBoldSize12;
        public static Font FontBoldSize14;

        #endregion
        #region Gestione Semafori tipo componenti
        /// <summary>
        /// Each semaphore getter reads the current window size on every access, so callers get the
        /// Small file name only while the Small layout is active; Medium, Large and any other value
        /// share the normal name.
        /// </summary>
        public static string IMG_SEMAPHORE_INFO
        {
            get
            {
                switch (WindowSizeManager.Instance.CurrentSize)
                {
                    case WindowSizeManager.Size.Small:
                        return "C_Info_Small.bin";
                    case WindowSizeManager.Size.Medium:
                    case WindowSizeManager.Size.Large:
                        return "C_Info.bin";
                    default:
                        return "C_Info.bin";
                }
            }
        }
        public static string IMG_SEMAPHORE_NO
        {
            get
            {
                switch (WindowSizeManager.Instance.CurrentSize)
                {
                    case WindowSizeManager.Size.Small:
                        return "C_No_Small.bin";
                    case WindowSizeManager.Size.Medium:
                    case WindowSizeManager.Size.Large:
                        return "C_No.bin";
                    default:
                        return "C_No.bin";
                }
            }
        }
        public static string IMG_SEMAPHORE_ENABLED
        {
            get
            {
                switch (WindowSizeManager.Instance.CurrentSize)
                {
                    case WindowSizeManager.Size.Small:
                        return "C_Enabled_Little_Small.bin";
                    case WindowSizeManager.Size.Medium:
                    case WindowSizeManager.Size.Large:
                        return "C_Enabled_Little.bin";
                    default:
                        return "C_Enabled_Little.bin";
                }
            }
        }
        public static string IMG_SEMAPHORE_DISABLED
        {
            get
            {
                switch (WindowSizeManager.Instance.CurrentSize)
                {
                    case WindowSizeManager.Size.Small:
                        return "C_Disabled_Little_Small.bin";
                    case WindowSizeManager.Size.Medium:
                    case WindowSizeManager.Size.Large:
                        return "C_Disabled_Little.bin";
                    default:
                        return "C_Disabled_Little.bin";
                }
            }
        }
        public static string IMG_SEMAPHORE_NOT_UPDATED
        {
            get
            {
                switch (WindowSizeManager.Instance.CurrentSize)
                {
                    case WindowSizeManager.Size.Small:
                        return "C_NotUpdated_Little_Small.bin";
                    case WindowSizeManager.Size.Medium:
                    case WindowSizeManager.Size.Large:
                        return "C_NotUpdated_Little.bin";
                    default:
                        return "C_NotUpdated_Little.bin";
                }
            }
        }
        #endregion
        #region Gestione del processo di SETUP
        /// <summary>
        /// The setup and executable names are bare file names; ProcessAlreadyRunning strips the
        /// extension before looking up a process by such a name.
        /// </summary>
        public const string KSUITE_SETUP_NAME = "K-Suite-3.0-Setup.exe";
        public const string SETUP_UPDATE_FOLDER = "Setup";				//Nome cartella estrazione setup

        //Nomi degli eseguibili
        public const string KSUITE_EXE_NAME = "K-Suite.exe";
        public const string KTAG_EXE_NAME = "K-TAG.exe";
        public const string KESS_EXE_NAME = "KESSv2.exe";

        //Db sotto dir DATA
        public const string SystemDatabase = "SystemData.s3d";
        /// <summary>
        /// Only SystemDatabase and NationsCSVFileName are combined with DataDir in this class, in
        /// SetWorkingFolder.
        /// </summary>
        public const string KessDeviceDatabase = "KessV2Device.s3db";
        public const string KTagDeviceDatabase = "KTagDevice.s3db";
        public const string VehiclesDatabase = "VehicleList.s3db";
        public const string NationsCSVFileName = "Nation.csv";
        #endregion
        #region Costanti linguaggio
        /// <summary>
        /// Culture names; they are the keys of CodiciLingua.
        /// </summary>
        public const string LANG_ID_EN = "en-US";
        public const string LANG_ID_IT = "it-IT";
        public const string LANG_ID_FR = "fr-FR";
        public const string LANG_ID_DE = "de-DE";
        public const string LANG_ID_ES = "es-ES";
        public const string LANG_ID_PR = "pt-BR";
        /// <summary>
        /// Static and null until assigned.
        /// </summary>
        public static string LanguageId;

        #endregion
        #region Costanti colonne database
        //Column Names per Veicoli su DB
        public const string COLUMN_TIPO_STRUMENTO = "TIPO_STRUMENTO";
        /// <summary>
        /// Column names written as plain strings, so they must match the database schema exactly.
        /// </summary>
        public const string COLUMN_TIPO_VEICOLO = "TIPO_VEICOLO";

        public const string COLUMN_LAST_MARCA = "LAST_MARCA";
        public const string COLUMN_LAST_MODELLO = "LAST_MODELLO";
        public const string COLUMN_LAST_MODELLO_GENERATION = "LAST_MODELLO_GENERATION";
        public const string COLUMN_LAST_MODELLO_CODE = "LAST_MODELLO_CODE";
        public const string COLUMN_LAST_MODELLO_TYPE = "LAST_MODELLO_TYPE";

        public const string COLUMN_LAST_FUEL = "LAST_FUEL";
        public const string COLUMN_LAST_ANNO = "LAST_ANNO";
        public const string COLUMN_LAST_VERSION = "LAST_VERSION";
        public const string COLUMN_LAST_CO2_EU = "LAST_CO2_EU";
        public const string COLUMN_LAST_CO2_US = "LAST_CO2_US";

        public const string COLUMN_LAST_ENG_MANUF = "LAST_ENG_MANUF";
        public const string COLUMN_LAST_ENG_MODEL = "LAST_ENG_MODEL";
        public const string COLUMN_LAST_ENG_CODE = "LAST_ENG_CODE";

        public const string COLUMN_LAST_CM3 = "LAST_CM3";
        public const string COLUMN_LAST_CUI = "LAST_CUI";
        public const string COLUMN_LAST_KW = "LAST_KW";
        public const string COLUMN_LAST_PS = "LAST_PS";
        public const string COLUMN_LAST_HP = "LAST_HP";
        public const string COLUMN_LAST_NM = "LAST_NM";
        public const string COLUMN_LAST_FTLB = "LAST_FTLB";


        public const string COLUMN_LAST_ECU_BRAND = "LAST_ECU_BRAND";
        public const string COLUMN_LAST_ECU_VERS = "LAST_ECU_VERS";
        public const string COLUMN_LAST_ECU_TYPE = "LAST_ECU_TYPE";

        public const string COLUMN_LAST_GROUP = "LAST_GROUP";
        public const string COLUMN_LAST_PRT = "LAST_PRT";
        #endregion

        #region Codici WBS prodotto KESS/KTAG
        public const string GOSWBSPACKAGE = "KESSV2GOSKSUITESEED";
        public const string TOSWBSPACKAGE = "KTAGGOSKSUITE11";
        #endregion

        #region Gestione link
        /// <summary>
        /// Format strings for string.Format; LinkManual expects six arguments, {0} to {5}, and
        /// LinkStore one.
        /// </summary>
        public const string LinkManual = "https://manuals.example/doc/default.aspx?pth={0}&otp={1}&lng={2}&mnl={3}&prd={4}&isn={5}";
        public const string LinkStore = "http://www.shop.example/{0}store/";
        #endregion
        #region Property
        
        #region Gestione traduzione prodotto
        /// <summary>
        /// Held per instance, so each object of this class builds its own translation object on
        /// first use.
        /// </summary>
        private KSuiteCommon.Translate m_LOC;

        /// <summary>
        /// Creates the translation object on first read and returns the same one afterwards; no
        /// lock is taken, so two threads reading it at once could each create one.
        /// </summary>
        public KSuiteCommon.Translate LOC
        {
            get
            {
                if (m_LOC == null)
                {
                    m_LOC = CreateLOCObject();
                }
                return m_LOC;
            }
        }

        /// <summary>
        /// Virtual so a subclass can point translation at other resources; the base version uses
        /// the launcher resource names.
        /// </summary>
        protected virtual KSuiteCommon.Translate CreateLOCObject()
        {
            return new KSuiteCommon.Translate("KSuiteLauncher", "Properties", "LauncherResources");
        }
        #endregion
        #endregion
        #region Metodi di Gestione Multi KTag
        public static bool ProcessAlreadyRunning(string ProcessName)
		{
			// GetProcessesByName wants the name without extension, so "K-TAG.exe" is searched as
			// "K-TAG"; the result is true only when exactly one such process exists, and false for
			// zero or for two or more.
			return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ProcessName)).Length == 1;
		}
        #endregion
        #region Settaggi percorsi per path relativo
        /// <summary>
        /// Must run before any method that reads the path fields, such as VerifyWorkingFolder,
        /// LoadCustomFont, SetImage, SetImageBin and ReadNationsFromCSVFile.
        /// </summary>
        public static void SetWorkingFolder(string StartupPath)
        {
            BackupDir = Path.Combine(StartupPath, "Backup");
            DllDir = Path.Combine(StartupPath, "Dll");
            HelpDir = Path.Combine(StartupPath, "Help");
            UpdateDir = Path.Combine(StartupPath, "Update");
            TempDir = Path.Combine(StartupPath, "Temp");
            WebTmpDir = Path.Combine(StartupPath, "WebTmp");
            ResourceDir = Path.Combine(StartupPath, "Res");
            // Built from ResourceDir, so ResourceDir has to be assigned on the line above first.
            BinDir = Path.Combine(ResourceDir, "bin");
            DataDir = Path.Combine(ResourceDir, "data");
            FileDir = Path.Combine(ResourceDir, "file");
            ImgDir = Path.Combine(ResourceDir, "img");
            OriDir = Path.Combine(ResourceDir, "ori");
            FontDir = Path.Combine(ResourceDir, "font");
            // Depends on FontDir, set just before; LoadCustomFont reads this path.
            FontPath = Path.Combine(FontDir, FontName);
            SystemDatabasePath = Path.Combine(DataDir, SystemDatabase);
            NationsCSVFilePath = Path.Combine(DataDir, NationsCSVFileName);
        }

        /// <summary>
        /// carica il FONT nell'app
        /// </summary>
        public static void LoadCustomFont()
        {
            // Reads FontPath, so SetWorkingFolder must have run; a missing font file makes
            // AddFontFile throw before any Font is built.
            pfc.AddFontFile(FontPath);

            // Builds the shared Font fields for the current window size right after the font
            // family becomes available.
            SetFontSize(WindowSizeManager.Instance.CurrentSize);
        }

        /// <summary>
        /// Small sets the logo offset to 45 and 8; Medium and Large both use 64 and 12. Any other
        /// value leaves the current offsets as they are.
        /// </summary>
        public static void SetGraphicConstantValues(WindowSizeManager.Size i_size)
        {
            switch (i_size)
            {
                case WindowSizeManager.Size.Small:
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_X = 45;
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y = 8;
                    break;
                case WindowSizeManager.Size.Medium:
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_X = 64;
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y = 12;
                    break;
                case WindowSizeManager.Size.Large:
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_X = 64;
                    KSuiteStaticGlobals.FORM_LOGO_IMAGE_Y = 12;
                    break;
            }
        }

        /// <summary>
        /// Zero, the default float value, means "not read yet"; SetFontSize uses that to read the
        /// DPI only once.
        /// </summary>
        private static float ScalingFactor { get; set; }

        /// <summary>
        /// Legge il fattore di scalamento dalle impostazioni del dispositivo
        /// </summary>
        private static void ReadScalingFactor()
        {
            // Starts at zero; if no Graphics can be made the method throws and SetFontSize falls
            // back to a factor of 1.
            float dpi = 0;

            // A throwaway Control supplies a Graphics for the screen DPI; both are disposed right
            // after DpiX is read.
            using (Control ctrl = new Control())
            {
                using (Graphics g = ctrl.CreateGraphics())
                {
                    dpi = g.DpiX;
                }
            }

            // The DPI is truncated before matching, so 120.0 gives 1.25 and 144.0 gives 1.5; any
            // value not listed, such as 192, falls back to 1.
            int truncatedDpi = (int)dpi;

            switch (truncatedDpi)
            {
                case 96:
                    ScalingFactor = 1f;
                    break;
                case 120:
                    ScalingFactor = 1.25f;
                    break;
                case 144:
                    ScalingFactor = 1.50f;
                    break;
                default:
                    ScalingFactor = 1f;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds every shared Font for the given window size by the name of the first family
        /// loaded into pfc, so LoadCustomFont must have run first. Each point size is divided by the DPI
        /// scaling factor so that text keeps the same pixel size on scaled displays. For example,
        /// 10 pt at 120 DPI becomes 10 / 1.25 = 8 pt. The Small layout also subtracts a fixed
        /// amount before dividing. For example, 16 becomes (16 - 5) / 1 = 11 pt at 96 DPI. The
        /// fonts being replaced are not disposed here.
        /// </summary>
        public static void SetFontSize(WindowSizeManager.Size i_size)
        {
            // Reads the DPI factor only on the first call; if reading fails, the factor is set to
            // 1 so later divisions never use zero.
            if (ScalingFactor == 0)
            {
                try
                {
                    ReadScalingFactor();
                }
                catch (Exception)
                {
                    ScalingFactor = 1f;
                }

            }
            switch (i_size)
            {

                // Small layout example at 120 DPI: FontRegularSize9 gets (9 - 2.5) / 1.25 = 5.2
                // pt.
                case WindowSizeManager.Size.Small:
                    FontRegularSize9 = new Font(pfc.Families[0].Name, (float)(9 - 2.5) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize10 = new Font(pfc.Families[0].Name, (float)(10 - 3) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize11 = new Font(pfc.Families[0].Name, (float)(11 - 3) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize13 = new Font(pfc.Families[0].Name, (float)(13 - 3) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize15 = new Font(pfc.Families[0].Name, (float)(15 - 4) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize16 = new Font(pfc.Families[0].Name, (float)(16 - 5) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize18 = new Font(pfc.Families[0].Name, (float)(18 - 5) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize20 = new Font(pfc.Families[0].Name, (float)(20 - 5) / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontBoldSize10 = new Font(pfc.Families[0].Name, (float)(10 - 3) / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize105 = new Font(pfc.Families[0].Name, (float)(10.5 - 3) / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize11 = new Font(pfc.Families[0].Name, (float)(11 - 3) / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize12 = new Font(pfc.Families[0].Name, (float)(12 - 3) / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize14 = new Font(pfc.Families[0].Name, (float)(14 - 4) / ScalingFactor, System.Drawing.FontStyle.Bold);
                    break;
                // Medium divides the nominal size only; at 144 DPI FontBoldSize12 becomes 12 / 1.5
                // = 8 pt.
                case WindowSizeManager.Size.Medium:
                    FontRegularSize9 = new Font(pfc.Families[0].Name, 9F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize10 = new Font(pfc.Families[0].Name, 10F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize11 = new Font(pfc.Families[0].Name, 11F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize13 = new Font(pfc.Families[0].Name, 13F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize15 = new Font(pfc.Families[0].Name, 15F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize16 = new Font(pfc.Families[0].Name, 16F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize18 = new Font(pfc.Families[0].Name, 18F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize20 = new Font(pfc.Families[0].Name, 20F / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontBoldSize10 = new Font(pfc.Families[0].Name, 10F / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize105 = new Font(pfc.Families[0].Name, (float)10.5 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize11 = new Font(pfc.Families[0].Name, 11F / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize12 = new Font(pfc.Families[0].Name, 12F / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize14 = new Font(pfc.Families[0].Name, 14F / ScalingFactor, System.Drawing.FontStyle.Bold);
                    break;
                case WindowSizeManager.Size.Large:
                    FontRegularSize9 = new Font(pfc.Families[0].Name, (float)9 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize10 = new Font(pfc.Families[0].Name, (float)10 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize11 = new Font(pfc.Families[0].Name, (float)11 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize13 = new Font(pfc.Families[0].Name, (float)13 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize15 = new Font(pfc.Families[0].Name, (float)15 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize16 = new Font(pfc.Families[0].Name, (float)15 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize18 = new Font(pfc.Families[0].Name, (float)18 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontRegularSize20 = new Font(pfc.Families[0].Name, (float)20 / ScalingFactor, System.Drawing.FontStyle.Regular);
                    FontBoldSize10 = new Font(pfc.Families[0].Name, (float)10 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize105 = new Font(pfc.Families[0].Name, (float)10.5 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize11 = new Font(pfc.Families[0].Name, (float)11 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize12 = new Font(pfc.Families[0].Name, (float)12 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    FontBoldSize14 = new Font(pfc.Families[0].Name, (float)14 / ScalingFactor, System.Drawing.FontStyle.Bold);
                    break;
            };

        }
        #endregion

        #region Controlli di validità per la struttura di lavoro
        /// <summary>
        /// Returns false without creating anything when the Res folder or the system database is
        /// missing. Otherwise it creates the Dll, Update, WebTmp and Help folders if needed; Backup
        /// and Temp are not created here.
        /// </summary>
        public static bool VerifyWorkingFolder()
        {
            if ((!Directory.Exists(ResourceDir)) || (!File.Exists(SystemDatabasePath)))
                return false;

            // Verifica che specifiche sottodirectory esistano
            if (!Directory.Exists(DllDir))
                Directory.CreateDirectory(DllDir);
            if (!Directory.Exists(UpdateDir))
                Directory.CreateDirectory(UpdateDir);
            if (!Directory.Exists(WebTmpDir))
                Directory.CreateDirectory(WebTmpDir);
            if (!Directory.Exists(HelpDir))
                Directory.CreateDirectory(HelpDir);

            return true;
        }
        #endregion

        #region Metodi di gestione linguaggi
        /// <summary>
        /// Instance method: sets the language on LOC, creating it if needed, retranslates all
        /// registered text, then pumps pending window messages so the new text is painted at once.
        /// </summary>
        public void SetLanguage(string LangId)
        {
            LOC.SetLanguage(LangId);
            LOC.TranslateAll();
            Application.DoEvents();
        }
        #endregion

        #region Descrizioni modalità di lavoro
        /// <summary>
        /// Returns the long or short text of the KESS mode whose Mode equals Id, or an empty string
        /// when none matches; for example Id 3 gives "OBDII" in both forms.
        /// </summary>
        public static string GetKessModeDescription(int Id, bool LongDesc)
        {
            string desc = string.Empty;

            // Any then First walks the table twice; if several entries shared a Mode, First would
            // return the earliest one.
            if (KMD.Any(x => x.Mode == Id))
            {
                var rec = KMD.First(x => x.Mode == Id);
                desc = LongDesc ? rec.LongDesc : rec.ShortDesc;
            }
            return desc;
        }

        /// <summary>
        /// Same lookup over the loader table; for example Id 1 gives "BDM MPC5XX" as long text and
        /// "BDM MPC" as short text, and an unknown Id gives an empty string.
        /// </summary>
        public static string GetLoaderModeDescription(int Id, bool LongDesc)
        {
            string desc = string.Empty;

            if (LMD.Any(x => x.Mode == Id))
            {
                var rec = LMD.First(x => x.Mode == Id);
                desc = LongDesc ? rec.LongDesc : rec.ShortDesc;
            }
            return desc;
        }
        #endregion

        #region Metodi di gestione form
        /// <summary>
        /// Call this from a mouse-down handler on a borderless form: the mouse capture is released
        /// and the window then receives a fake title-bar press, so Windows moves it with the mouse.
        /// </summary>
        public static void MoveBorderlessWindow(IntPtr Handle)
        {
            if (ReleaseCapture())
            {
                Messages.SendMessage(Handle, WM_NCLBUTTONDOWN, (IntPtr)HT_CAPTION, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Posiziona il controllo nel centro reale del suo controllo Padre
        /// </summary>
        /// <param name="control"></param>
        public static void CenterInParent(Control control)
        {
            // Without a parent, nothing changes. Coordinates are relative to the parent's client
            // area; for example a 200-wide control in a 600-wide client area gets Left = (600 -
            // 200) / 2 = 200. A control larger than the parent gets a negative offset.
            var parent = control.Parent;
            if (parent != null)
            {
                Rectangle parentRect = parent.ClientRectangle;
                control.Left = (parentRect.Width - control.Width) / 2;
                control.Top = (parentRect.Height - control.Height) / 2;
            }
        }

        /// <summary>
        /// Posiziona la Form specificata al centro reale della Owner
        /// </summary>
        /// <param name="ownedForm"></param>
        public static void CenterInOwner(Form ownedForm)
        {
            // Adds the owner's screen position to half the size difference; an owner at Left 100
            // with a client width of 800 and a 400-wide form gives Left = 100 + 200 = 300. Without
            // an owner, the form is not moved.
            var owner = ownedForm.Owner;
            if (owner != null)
            {
                Rectangle ownerRect = owner.ClientRectangle;
                ownedForm.Left = owner.Left + ((ownerRect.Width - ownedForm.Width) / 2);
                ownedForm.Top = owner.Top + ((ownerRect.Height - ownedForm.Height) / 2);
            }
        }

        /// <summary>
        /// Sposta la Form Owner per tenere conto dello spostamento della Form Modale
        /// </summary>
        /// <param name="Dialog"></param>
        /// <param name="RelativeAnchoredControl"></param>
        public static void MoveOwnerFromModal(Form Dialog, string RelativeAnchoredControl = "")
        {
            // Moves the owner so it follows the dialog; nothing happens when the dialog has no
            // owner.
            if (Dialog.Owner != null)
            {
                Point move = Point.Empty;
                if (!string.IsNullOrEmpty(RelativeAnchoredControl))
                {
                    // Looks the control up by its Name among the owner's direct children; an
                    // unknown name makes the indexer return null, and reading Location then
                    // throws.
                    move = Dialog.Owner.Controls[RelativeAnchoredControl].Location;
                    // Example: a control at (20, 30) gives move = (-20, 30), so the owner is
                    // placed at dialog X - 20 and dialog Y - 30. With no control name the owner
                    // takes the dialog's location exactly.
                    if (move.X > 0)
                        move.X = -(move.X);
                }
                Dialog.Owner.Location = new Point(Dialog.Location.X + move.X, Dialog.Location.Y - move.Y);
                // Processes pending messages so the moved owner repaints before the caller
                // continues.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Imposta una nuova immagine a partire da un file esterno alla cartella Res
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static Image SetImage(string FileName)
        {
            // Returns null for an empty name or a missing file under Res\img; otherwise every call
            // returns a new Image, with no caching, unlike SetImageBin.
            if (string.IsNullOrEmpty(FileName))
                return null;

            if (!File.Exists(Path.Combine(ResourceDir, "img", FileName)))
                return null;

            Image tempImage = null;
            string ext = Path.GetExtension(FileName);
            // The extension match is case-sensitive, so "x.GIF" takes the default Bitmap path
            // instead of the .gif branch.
            switch (ext)
            {
                case ".gif":
                    // Image.FromFile keeps the file open for as long as the Image lives, which
                    // keeps GIF animation frames available.
                    tempImage = Image.FromFile(Path.Combine(ResourceDir, "img", FileName), true);
                    break;
                default:
                    //Iniso, carico il file che contiene il bin dell'immagine ma non lo carico esternamente e tengo il lock chiuso
                    using (var tmpImage = new Bitmap(Path.Combine(ResourceDir, "img", FileName)))
                    {
                        //Poi prendo il riferimento dal secondo oggetto in memoria
                        tempImage = new Bitmap(tmpImage);
                    }
                    break;
            }
            return tempImage;
        }

        /// <summary>
        /// Imposta una nuova immagine a partire da un BIN in modo tale da inibire la modificabilità
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static Image SetImageBin(string FileName)
        {
            if (string.IsNullOrEmpty(FileName))
                return null;

            // A cache hit returns the same Image instance that earlier callers got, so disposing
            // it would break every other user of that name.
            if (!m_imageCache.ContainsKey(FileName))
            {
                // Neither a missing file nor a file that fails the signature check is cached, so
                // such names are read again from disk on each call. The file bytes are passed
                // through Crypt.MyCrypt, and only the result is accepted if it starts with a JPEG,
                // PNG or GIF signature.
                if (!File.Exists(Path.Combine(ResourceDir, "bin", FileName)))
                    return null;

                //Read the File Content in binary mode
                var data = System.IO.File.ReadAllBytes(Path.Combine(ResourceDir, "bin", FileName));
                //Encode with my Function
                var clearData = Crypt.MyCrypt(data);

                //Try restoring it aas an image File
                if ((clearData[0] == 255 && clearData[1] == 216) || //Jpeg image
                        (clearData[0] == 137 && clearData[1] == 80 && clearData[2] == 78 && clearData[3] == 71) || //PNG Image
                        (clearData[0] == 71 && clearData[1] == 73 && clearData[2] == 70 && clearData[3] == 56 && clearData[4] == 57))   //GIF Image
                {
                    // The cached Image reads its MemoryStream for as long as it is drawn or saved,
                    // so the stream is kept open with it.
                    var ms = new MemoryStream(clearData, 0, clearData.Length);
                    //Cache the image
                    m_imageCache.Add(FileName, Image.FromStream(ms));
                }
                else
                {
                    //This is not an Image :|
                    return null;
                }
            }
            // Only reached when the name is in the cache, either from before or from the branch
            // above.
            return m_imageCache[FileName];
        }

        /// <summary>
        /// Mostra il preload Overlay nella form specificata
        /// </summary>
        public static void ShowPreloadOverlay(Form Parent)
        {
            return;
        }

        /// <summary>
        /// Nasconde il preload overlay
        /// </summary>
        public static void HidePreloadOverlay()
        {
            return;
        }
        #endregion

        #region Metodi utente
        /// <summary>
        /// Returns the first ';'-separated field of every line, in file order, including a header
        /// line if there is one; "A;B" yields "A", and an empty line yields an empty string. The
        /// file must exist at NationsCSVFilePath, or the StreamReader constructor throws.
        /// </summary>
        public static List<String> ReadNationsFromCSVFile()
        {
            StreamReader reader = new StreamReader(NationsCSVFilePath);
            List<string> locations = new List<string>();
            char separator = ';';

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                string[] values = line.Split(separator);

                locations.Add(values[0]);
            }
            reader.Close();
            return locations;
        }
        #endregion

        #region Gestione dei file dati
        /// <summary>
        /// Opens the archive named ZipName, or starts a new one if the file does not exist, and
        /// adds or replaces the entry FileNameOnZip with the bytes, then saves.
        /// </summary>
        public static void ZipFile(byte[] DataToAdd, string ZipName, string FileNameOnZip, string Password)
        {
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipName))
            {
                // Zip64 is only used when sizes or counts need it, so small archives stay in the
                // plain zip format.
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                zip.ParallelDeflateThreshold = -1; // otherwise the .Save() is unforgivably slow
                // UpdateEntry replaces an entry with the same name instead of adding a second one.
                ZipEntry entry = zip.UpdateEntry(FileNameOnZip, DataToAdd);
                // A null or empty password leaves the entry unencrypted; any other value sets
                // WinZip AES-256 on this entry only.
                if (Password != null && !"".Equals(Password))
                {
                    entry.Encryption = EncryptionAlgorithm.WinZipAes256;
                    entry.Password = Password;
                }
                zip.Save();
            }
        }

        /// <summary>
        /// Stores the data in the fixed archive LastFiles.dev under the startup folder's res\file,
        /// creating that folder if needed, and keeps the archive at a small number of entries.
        /// </summary>
        public static void ArchiveFile(byte[] FileToAdd, string FileName, int Protocol, string Password)
        {
            string zipFolder = Application.StartupPath + "\\res\\file\\";
            if (!Directory.Exists(zipFolder)) { Directory.CreateDirectory(zipFolder); }

            string ZipName = zipFolder + "LastFiles.dev";

            // The protocol number becomes a three-digit extension; FileName "C:\x\dump.bin" with
            // Protocol 7 is stored as "dump.007", so the same file under another protocol gets a
            // separate entry.
            string ext = "." + Protocol.ToString("D3");
            string FileNameOnZip = Path.ChangeExtension(Path.GetFileName(FileName), ext);
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(ZipName))
            {
                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                zip.ParallelDeflateThreshold = -1; // otherwise the .Save() is unforgivably slow
                ZipEntry entry = zip.UpdateEntry(FileNameOnZip, FileToAdd);
                if (Password != null && !"".Equals(Password))
                {
                    entry.Encryption = EncryptionAlgorithm.WinZipAes256;
                    entry.Password = Password;
                }
                // When the count goes above 5 after this update, one entry, the one with the
                // earliest CreationTime, is removed, so a single call never removes more than one.
                if (zip.Count > 5)
                {
                    String tmpName = "";
                    tmpName = GetOldestFileNameInZip(zip);
                    // Guards the case where GetOldestFileNameInZip found no entry older than the
                    // current time and returned an empty name.
                    if (zip.ContainsEntry(tmpName))
                    {
                        zip.RemoveEntry(tmpName);
                    }
                }
                zip.Save();
            }
        }

        /// <summary>
        /// Scans every entry and keeps the one whose CreationTime is earliest and still before the
        /// current UTC time; returns an empty string if no entry qualifies.
        /// </summary>
        private static string GetOldestFileNameInZip(Ionic.Zip.ZipFile zip)
        {
            string tmpName = "";
            // Starting from the current UTC time means an entry is only chosen if it was created
            // before this call.
            DateTime oldestData = DateTime.UtcNow;
            foreach (ZipEntry entry in zip)
            {
                DateTime data = entry.CreationTime;
                if (data.CompareTo(oldestData) < 0)
                {
                    tmpName = entry.FileName;
                    oldestData = entry.CreationTime;
                }
            }
            return tmpName;
        }

        #endregion

        #region Gestione plugin
        private static Version VersionMultipleWindowSizes
        {
            // Lowest entry-assembly version that turns on multi-size windows; a new Version is
            // built on each read.
            get { return new Version(3, 3, 2); }
        }
        /// <summary>
        /// Legge la versione di Assembly per abilitare le funzionalità multi-risoluzione
        /// </summary>
        /// <returns></returns>
        public static bool HasFeatureMultipleWindowSizes()
        {
            return Assembly.GetEntryAssembly().GetName().Version.CompareTo(VersionMultipleWindowSizes) >= 0;
        }
        #endregion

        #region Gestione processo di caricamento Applicazione Launcher
        public static bool OnlyOneOpenForm
        {
            // Reads Application.OpenForms on each access, so the answer reflects the forms open at
            // that moment.
            get { return Application.OpenForms.Count == 1; }
        }
        public static bool NoOpenForm
        {
            // True only once every form in Application.OpenForms has closed.
            get { return Application.OpenForms.Count == 0; }
        }

        #endregion

    }
}
