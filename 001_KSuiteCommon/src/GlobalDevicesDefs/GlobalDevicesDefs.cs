/*
 * Defines numeric codes and filter strings for device modes and translates one numbering into
 * another. Loader holds two integer schemes: loader modes (L_MODE_*, 0 to 13) and firmware modes
 * (1 to 61, plus 70). DSModeTOAlienMode looks a firmware mode up in the static Modes table and
 * returns the matching loader mode; most Tricore variants collapse to L_MODE_BOOT3C. Kess and
 * XCore hold their own separate codes and a label. AlienDS bundles a loader mode, a plugin array
 * and a firmware mode into one value, and its fields are the only mutable state here.
 */
using System.Collections.Generic;

namespace GlobalDevicesDefs
{
    /// <summary>
    /// Four integer modes numbered 1 to 4, plus three filter strings that line up with OBDII,
    /// BOOT3C and BOOTST; K_MODE_GEARBOX has no filter string.
    /// </summary>
    public class Kess
    {
        public const int K_MODE_BOOT3C = 1;
        public const int K_MODE_BOOTST = 2;
        public const int K_MODE_OBDII = 3;
        public const int K_MODE_GEARBOX = 4;

        public const string K_MODE_FILTER_OBD = "OBD";
        public const string K_MODE_FILTER_BOOT3C = "TRICORE";
        public const string K_MODE_FILTER_BOOTST = "ST";
    }

    /// <summary>
    /// Two separate code groups that both start at 0, so a value means something only together with
    /// its group: 0 is XCORE_NOT_FOUND in the first group and XCORE_PRESENT in the second.
    /// </summary>
    public class XCore
    {
        public const int XCORE_NOT_FOUND = 0;
        public const int XCORE_FOUND = 1;
        public const int XCORE_BOOT_FOUND = 2;

        public const int XCORE_PRESENT = 0;
        public const int XCORE_NOT_PRESENT = 1;
        public const int XCORE_TIME_EXPIRING = 2;
        public const int XCORE_TIME_EXPIRED = 3;

        public const string XCORE_LABEL = "xCore K";
    }
    public class Loader
    {
        #region Loader modes
        /// <summary>
        /// Loader modes run from 0 to 13 without gaps; these are the values that DSModeTOAlienMode
        /// returns.
        /// </summary>
        public const int L_MODE_NO_CONNECTION = 0;
        public const int L_MODE_BDM = 1;
        public const int L_MODE_BOOT3C = 2;
        public const int L_MODE_BOOTST = 3;
        public const int L_MODE_BOOTMIT = 4;
        public const int L_MODE_JTAGMPC = 5;
        public const int L_MODE_JTAGREN = 6;
        public const int L_MODE_BDM68K = 7;
        public const int L_MODE_BOOTM32R = 8;
        public const int L_MODE_BDMHC12 = 9;
        public const int L_MODE_BDMHC16 = 10;
        public const int L_MODE_NEC76F = 11;
        public const int L_MODE_JTAGSPC = 12;
        public const int L_MODE_TESTCE = 13;
        #endregion

        #region APPID filter defines
        /// <summary>
        /// Each filter string pairs by name suffix with one loader mode above; L_MODE_NO_CONNECTION
        /// and L_MODE_TESTCE have no filter string.
        /// </summary>
        public const string L_MODE_FILTER_BDM68K = "MOTOROLA MC68xxx";
        public const string L_MODE_FILTER_BDMHC12 = "MOTOROLA HC12";
        public const string L_MODE_FILTER_BDM = "MOTOROLA MPC5xx";
        public const string L_MODE_FILTER_BDMHC16 = "MOTOROLA HC16";
        public const string L_MODE_FILTER_BOOTST = "ST10";
        public const string L_MODE_FILTER_BOOT3C = "INFINEON TRICORE";
        public const string L_MODE_FILTER_BOOTMIT = "MITSUBISHI MHxxx";
        public const string L_MODE_FILTER_BOOTM32R = "RENESAS M32";
        public const string L_MODE_FILTER_JTAGSPC = "FREESCALE MPC5xxx";
        public const string L_MODE_FILTER_JTAGMPC = "MOTOROLA NEXUS MPC5xxx";
        public const string L_MODE_FILTER_JTAGREN = "RENESAS SH705xx";
        public const string L_MODE_FILTER_NEC76F = "NEC 76Fxxxx";
        #endregion

        #region FW defines
        /// <summary>
        /// Firmware modes, used as the keys of Modes; NO_CONNECTION (0) has no entry there.
        /// </summary>
        public const int NO_CONNECTION = 0;

        public const int MPC500_MODE = 1;
        public const int ST10_MODE = 2;
        public const int TRICORE_MODE = 3;
        public const int TRICORE_BOSCHMEDC17_MODE = 4;
        /// <summary>
        /// SPECIAL_HW_MODE and SPECIAL_SAGEM_S2000RPM_RENAULT share the value 5, so they cannot be
        /// told apart, and both translate through the single key-5 entry to L_MODE_BOOTST.
        /// </summary>
        public const int SPECIAL_HW_MODE = 5;
        public const int SPECIAL_SAGEM_S2000RPM_RENAULT = 5;
        public const int MPC5500_MODE = 6;
        public const int SH7050_MODE = 7;
        public const int MH7MH8_MODE = 8;
        public const int MC68K_MODE = 9;
        public const int HC12_MODE = 10;
        public const int TRICORE_SIEMENSSDI6PORSCHE_MODE = 11;
        public const int TRICORE_BOSCHEDC17TPROT8BMW_MODE = 12;
        public const int TRICORE_BOSCHMEDC17TPROT8VAG_MODE = 13;
        public const int TRICORE_KLINE_MODE = 14;
        public const int TRICORE_BOSCHMEDC17TPROT11FAL_MODE = 15;
        public const int TRICORE_FOMOCOSID208_MODE = 16;
        public const int M32R_MODE = 17;
        public const int TRICORE_VAG_SIMOS_MODE = 18;
        public const int TRICORE_BOSCHMEDC17TPROT11KIA_MODE = 19;
        public const int TRICORE_BOSCHMEDC17TPROT12FORD_MODE = 20;
        public const int HC16_MODE = 21;
        public const int TRICORE_BOSCHEDC17GPTBMW_MODE = 22;
        public const int TRICORE_BOSCHMEDC17GPTVAG_MODE = 23;
        public const int TRICORE_BOSCHEDC17TPROT9VOLVO_MODE = 24;
        public const int TRICORE_BOSCHMEDC17GPTJAGUARLANDROVER_MODE = 25;
        public const int TRICORE_BOSCHMEDC17GPTOPEL_MODE = 26;
        public const int TRICORE_BOSCHMEDC17GPTMERCEDES_MODE = 27;
        public const int TRICORE_BOSCHMEDC17GPTFORD = 28;
        public const int TRICORE_BOSCHMEDC17GPTFCA = 29;
        public const int TRICORE_BOSCHMEDC17GPTMCLAREN = 30;
        public const int TRICORE_BOSCHMEDC17GPTRENAULT = 31;
        public const int TRICORE_BOSCHMEDC17GPTNISSAN = 32;
        public const int TRICORE_BOSCHMEDC17GPTASTONMARTIN = 33;
        public const int TRICORE_BOSCHMEDC17GPTPSA = 34;
        public const int TRICORE_BOSCHMEDC17GPTHONDA = 35;
        public const int NEC_76F00XX_MODE = 36;
        public const int MOTOROLA_MPC5600_MODE = 37;
        public const int TRICORE_BOSCHMEDC17GPTDUCATI_MODE = 38;
        public const int TRICORE_BOSCHMEDC17GPTTOYOTA_MODE = 39;
        public const int TRICORE_BOSCHMEDC17GPTMAN_MODE = 40;
        public const int TRICORE_BOSCHMEDC17GPTKIAHYUNDAI_MODE = 41;
        public const int TRICORE_BOSCHMEDC17GPTSUZUKI_MODE = 42;
        public const int MOTOROLA_MPC5500_BAM_MODE = 43;
        public const int MOTOROLA_MPC5600_BAM_MODE = 44;
        public const int TRICORE_BOSCHMEDC17GPTCHEVROLETGMC_MODE = 45;
        public const int TRICORE_TEMIC_MCM_ACM_OBD_MB_MODE = 46;
        public const int TRICORE_BOSCHMEDC17GPTUAZ_MODE = 47;
        public const int MOTOROLA_MPC5700_BAM_MODE = 48;
        public const int TRICORE_SIEMENSBMW_MODE = 49;
        public const int TRICORE_SIEMENSVAG_MODE = 50;
        public const int TRICORE_SIEMENSMERCEDES_MODE = 51;
        public const int TRICORE_SIEMENSPSA_MODE = 52;
        public const int TRICORE_SIEMENSGENPROTVOLVO_MODE = 53;
        public const int TRICORE_SIEMENSGENPROTMEB_MODE = 54;
        public const int TRICORE_SIEMENSGENPROTRENAULT_MODE = 55;
        public const int MOTOROLA_MPC5500_BAM_CONTINENTALFCA = 56;
        public const int MOTOROLA_MPC5600_BAM_CONTINENTALFCA = 57;
        public const int TRICORE_CONTINENTALSSMPORSCHE_SDI21 = 58;
        public const int RENESAS_SH725XX_JTAG_MODE = 59;
        public const int TRICORE_CONTINENTALSIM2K = 60;
        public const int TRICORE_BOSCHMEDC17TPROT13VMMOTORI_MODE = 61;
        /// <summary>
        /// Values 62 to 69 are not defined; TESTCE_MODE stands apart at 70 and maps to
        /// L_MODE_TESTCE.
        /// </summary>
        public const int TESTCE_MODE = 70;

        /// <summary>
        /// A plain dictionary lookup. For example, TRICORE_BOSCHMEDC17_MODE (4) yields
        /// L_MODE_BOOT3C (2), and HC16_MODE (21) yields L_MODE_BDMHC16 (10). An argument that is
        /// not a key, such as NO_CONNECTION or 65, throws KeyNotFoundException instead of returning
        /// a default.
        /// </summary>
        public static int DSModeTOAlienMode(int DSMode)
        {
            return Modes[DSMode];
        }

        /// <summary>
        /// Holds one entry for each firmware key from 1 through 61 plus 70, 62 in all. MPC5500
        /// variants go to L_MODE_JTAGMPC, while MPC5600 and MPC5700 variants go to L_MODE_JTAGSPC,
        /// and no entry yields L_MODE_NO_CONNECTION. A collection initializer calls Add for each
        /// entry, so a repeated key would throw while the class initializes and leave Loader
        /// unusable. Adding SPECIAL_SAGEM_S2000RPM_RENAULT next to SPECIAL_HW_MODE would be such a
        /// repeat.
        /// </summary>
        static Dictionary<int, int> Modes = new Dictionary<int, int>() {
                {MPC500_MODE,L_MODE_BDM},
                {ST10_MODE,L_MODE_BOOTST},
                {TRICORE_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17_MODE,L_MODE_BOOT3C},
                {SPECIAL_HW_MODE,L_MODE_BOOTST},
                {MPC5500_MODE,L_MODE_JTAGMPC},
                {SH7050_MODE,L_MODE_JTAGREN},
                {MH7MH8_MODE,L_MODE_BOOTMIT},
                {MC68K_MODE,L_MODE_BDM68K},
                {HC12_MODE,L_MODE_BDMHC12},
                {TRICORE_SIEMENSSDI6PORSCHE_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHEDC17TPROT8BMW_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17TPROT8VAG_MODE,L_MODE_BOOT3C},
                {TRICORE_KLINE_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17TPROT11FAL_MODE,L_MODE_BOOT3C},
                {TRICORE_FOMOCOSID208_MODE,L_MODE_BOOT3C},
                {M32R_MODE,L_MODE_BOOTM32R},
                {TRICORE_VAG_SIMOS_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17TPROT11KIA_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17TPROT12FORD_MODE,L_MODE_BOOT3C},
                {HC16_MODE,L_MODE_BDMHC16},
                {TRICORE_BOSCHEDC17GPTBMW_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTVAG_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHEDC17TPROT9VOLVO_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTJAGUARLANDROVER_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTOPEL_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTMERCEDES_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTFORD,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTFCA,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTMCLAREN,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTRENAULT,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTNISSAN,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTASTONMARTIN,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTPSA,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTHONDA,L_MODE_BOOT3C},
                {NEC_76F00XX_MODE,L_MODE_NEC76F},
                {MOTOROLA_MPC5600_MODE,L_MODE_JTAGSPC},
                {TRICORE_BOSCHMEDC17GPTDUCATI_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTTOYOTA_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTMAN_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTKIAHYUNDAI_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTSUZUKI_MODE,L_MODE_BOOT3C},
                {MOTOROLA_MPC5500_BAM_MODE,L_MODE_JTAGMPC},
                {MOTOROLA_MPC5600_BAM_MODE,L_MODE_JTAGSPC},
                {TRICORE_BOSCHMEDC17GPTCHEVROLETGMC_MODE,L_MODE_BOOT3C},
                {TRICORE_TEMIC_MCM_ACM_OBD_MB_MODE,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17GPTUAZ_MODE,L_MODE_BOOT3C},
                {MOTOROLA_MPC5700_BAM_MODE,L_MODE_JTAGSPC},
                {TRICORE_SIEMENSBMW_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSVAG_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSMERCEDES_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSPSA_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSGENPROTVOLVO_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSGENPROTMEB_MODE,L_MODE_BOOT3C},
                {TRICORE_SIEMENSGENPROTRENAULT_MODE,L_MODE_BOOT3C},
                {MOTOROLA_MPC5500_BAM_CONTINENTALFCA,L_MODE_JTAGMPC},
                {MOTOROLA_MPC5600_BAM_CONTINENTALFCA,L_MODE_JTAGSPC},
                {TRICORE_CONTINENTALSSMPORSCHE_SDI21,L_MODE_BOOT3C},
                {RENESAS_SH725XX_JTAG_MODE,L_MODE_JTAGREN},
                {TRICORE_CONTINENTALSIM2K,L_MODE_BOOT3C},
                {TRICORE_BOSCHMEDC17TPROT13VMMOTORI_MODE,L_MODE_BOOT3C},
                {TESTCE_MODE,L_MODE_TESTCE}
            };

        /// <summary>
        /// Value type that bundles a loader mode, a plugin array and a firmware mode. Copies of the
        /// struct duplicate AlienMode and DsMode but share one Plugin array, and default(AlienDS)
        /// leaves Plugin null.
        /// </summary>
        public struct AlienDS
        {
            public int AlienMode;
            public int[] Plugin;
            public int DsMode;
            /// <summary>
            /// Stores the array reference passed in, so later changes to the caller's array show
            /// through Plugin; new AlienDS(Loader.DSModeTOAlienMode(m), plg, m) fills both modes
            /// consistently from one firmware mode m.
            /// </summary>
            public AlienDS(int Alien, int[] Plg, int DS)
            {
                AlienMode = Alien;
                Plugin = Plg;
                DsMode = DS;
            }
        }
        #endregion FW defines
    }


}
