using System;
using System.Runtime.InteropServices;

namespace KSuiteCommon.Devices.KTag
{
    /// <summary>
    /// Constants here are codes exchanged with the device and must keep their numeric values.
    /// </summary>
    public class LoaderDefs : GlobalDevicesDefs.Loader
    {
        public const Int32 _TD_STATUS_NOT_VALID = 2;
        public const Int32 _TD_CHECKSUM_ERROR = 3;
        public const Int32 _TD_DATA_NOT_VALID = 4;
        public const Int32 _TD_IMPORTFILESIZE = 5;
        public const Int32 _TD_IMPORTFILENAMESIZE = 6;
        public const Int32 _TD_EXPORTFILESIZE = 7;

        /// <summary>
        /// Contract codes are single bits, so several can be combined in one mask, for example 1 |
        /// 8 = 9 for car and bike.
        /// </summary>
        public const Int32 LOADER_AUTOCONTRACTENABLED = 1;
        public const Int32 LOADER_TRUCKCONTRACTENABLED = 2;
        public const Int32 LOADER_LCVCONTRACTENABLED = 4;
        public const Int32 LOADER_BIKECONTRACTENABLED = 8;
        public const Int32 LOADER_BOATCONTRACTENABLED = 0x10;
        public const Int32 LOADER_TRACTORCONTRACTENABLED = 0x20;
        /// <summary>
        /// The counter bit 0x8000 lies well above the contract bits, so it can be tested on its
        /// own.
        /// </summary>
        public const Int32 LOADER_COUNTERENABLED = 32768;


        /// <summary>
        /// Chip codes are sequential and zero means unknown, so a new chip takes the next free
        /// number.
        /// </summary>
        public const Int32 MICRO_UNKNOWN = 0;
        public const Int32 MICRO_MPC555 = 1;
        public const Int32 MICRO_MPC561 = 2;
        public const Int32 MICRO_MPC563 = 3;
        public const Int32 MICRO_MPC565 = 4;
        public const Int32 MICRO_ST10C167 = 5;
        public const Int32 MICRO_ST10F275 = 6;
        public const Int32 MICRO_ST10F280 = 7;
        public const Int32 MICRO_TC1796 = 8;
        public const Int32 MICRO_ST10F296 = 9;
        public const Int32 MICRO_C167CRLM = 10;
        public const Int32 MICRO_TC1766 = 11;
        public const Int32 MICRO_ST10F273 = 12;
        public const Int32 MICRO_TC1792 = 13;
        public const Int32 MICRO_ST10F269 = 14;
        public const Int32 MICRO_TC1767 = 15;
        public const Int32 MICRO_TC1797 = 16;
        public const Int32 MICRO_TC1796L = 17;
        public const Int32 MICRO_MPC5565 = 18;
        public const Int32 MICRO_MPC5554 = 19;
        public const Int32 MICRO_MPC5566 = 20;
        public const Int32 MICRO_MPC5553 = 21;
        public const Int32 MICRO_SH7055 = 22;
        public const Int32 MICRO_SH7058 = 23;
        public const Int32 MICRO_MH7202 = 24;
        public const Int32 MICRO_MH7203 = 25;
        public const Int32 MICRO_MPC5534 = 26;          
        public const Int32 MICRO_SH7059 = 27;
        public const Int32 MICRO_SH7052 = 28;
        public const Int32 MICRO_SH7054 = 29;
        public const Int32 MICRO_MH8305F = 30;
        public const Int32 MICRO_MH82XXF = 31;
        public const Int32 MICRO_MH8304F = 32;
        public const Int32 MICRO_MC68300 = 33;
        public const Int32 MICRO_MC68F375 = 34;
        public const Int32 MICRO_TC1762 = 35;
        public const Int32 MICRO_MH8102F = 36;
        public const Int32 MICRO_MC9S12XS256 = 37;
        public const Int32 MICRO_MH8306F = 38;
        public const Int32 MICRO_MH8106F = 39;
        public const Int32 MICRO_MH8105F = 40;
        public const Int32 MICRO_MH8X02F = 41;
        public const Int32 MICRO_SH72513 = 42;
        public const Int32 MICRO_SH72546R = 43;
        public const Int32 MICRO_ST10F168 = 44;
        public const Int32 MICRO_SH72544R = 45;
        public const Int32 MICRO_M32R196 = 46;
        public const Int32 MICRO_MC9S12XS128 = 47;
        public const Int32 MICRO_TC1796_VAGSIMOS_E2P_SSC0 = 48;
        public const Int32 MICRO_TC1796_VAGSIMOS_E2P_SSC1 = 49;
        public const Int32 MICRO_MC9S12XE256 = 50;
        public const Int32 MICRO_MH5XXXF = 51;
        public const Int32 MICRO_TC1724 = 52;
        public const Int32 MICRO_TC1728 = 53;
        public const Int32 MICRO_TC1793 = 54;
        public const Int32 MICRO_MC68HC916R3 = 55;
        public const Int32 MICRO_TC1782 = 56;



        /// <summary>
        /// Flash codes are a separate numbering from the chip codes, so equal numbers in the two
        /// lists do not name the same part.
        /// </summary>
        public const Int32 EXTFLASH_UNKNOWN = 0;
        public const Int32 EXTFLASH_AM29BL802CB = 1;
        public const Int32 EXTFLASH_M58BW016DB = 2;
        public const Int32 EXTFLASH_AM29BDD160G = 3;
        public const Int32 EXTFLASH_DE28F800F3 = 4;
        public const Int32 EXTFLASH_AM29F800BB = 5;
        public const Int32 EXTFLASH_S29CD032G = 6;
        public const Int32 EXTFLASH_AM29F400BB = 7;
        public const Int32 EXTFLASH_S29CL016J = 8;
        public const Int32 EXTFLASH_AM29F200BB = 9;
        public const Int32 EXTFLASH_S29CD016G = 10;
        public const Int32 EXTFLASH_AM29BL162CB = 11;
        public const Int32 EXTFLASH_M58BW032FB = 12;
        public const Int32 EXTFLASH_AM29LV400BB = 13;
        public const Int32 EXTFLASH_AM29F400BT = 14;
        public const Int32 EXTFLASH_M58BW016FB = 15;
        public const Int32 EXTFLASH_INTEL28F200B = 16;
        public const Int32 EXTFLASH_S29CD016J = 17;
        public const Int32 EXTFLASH_S29CD032J = 18;
        public const Int32 EXTFLASH_S29AL004D = 19;
        public const Int32 EXTFLASH_INTEL28F400B = 20;
        public const Int32 EXTFLASH_INTEL28F800B = 21;
        public const Int32 EXTFLASH_AM29F010B = 22;
        public const Int32 EXTFLASH_S29AL016J_B = 23;

        /// <summary>
        /// This value is far outside the sequential range, so code that scans the list by count
        /// does not reach it.
        /// </summary>
        public const Int32 EXTFLASH_2x_DE28F800F3 = 0xF4;

        /// <summary>
        /// Values 1 to 5 fill the low bits picked out by MASK_TUNING, and the patch bits sit in the
        /// second byte.
        /// </summary>
        public const Int32 MICRO_MEMORY = 0x01;
        public const Int32 EXTFLASH_MEMORY = 0x02;
        public const Int32 MICROEXTFLASH_MEMORY = 0x03;
        public const Int32 MICRO_CKS_EXTFLASH_MEMORY = 0x04;
        public const Int32 EXTFLASH_CKS_MICRO_MEMORY = 0x05;
        public const Int32 MICRO_PATCHMEMORY = 0x0100;
        public const Int32 EXTFLASH_PATCHMEMORY = 0x0200;
        public const Int32 EEPROM_PATCHMEMORY = 0x0400;

        /// <summary>
        /// MASK_TUNING keeps one tuning selection from 0 to 7, while MASK_PATCH keeps patch bits
        /// that can be combined, for example 0x0300 is micro plus external flash.
        /// </summary>
        public const Int32 MASK_TUNING = 0x07;
        public const Int32 MASK_PATCH = 0x0700;


        public const byte TD_ECU_MODE = 1;
        public const byte TD_FILE_MODE = 0x02;

        public const byte SECTION_MICRO = 1;
        public const byte SECTION_FLASH = 2;
        public const byte SECTION_EEPROM = 3;

        /* Plugin flags parameters */
        public const int TD_PLGFLAGS_ISACTIVE = 0x00000001; //Plugin is installed
        /// <summary>
        /// Flag bits are tested one by one against dwFlags, except the clone field, which holds a
        /// value.
        /// </summary>
        public const int TD_PLGFLAGS_ISCOMPLETE = 0x00000002; //Plugin is complete otherwise is partial
        public const int TD_PLGFLAGS_ISNEWTRASDATA = 0x00000004; //Plugin is New from TestOrigin/TestChecksum
        public const int TD_PLGFLAGS_ISPATCHABLE = 0x00000008; //Plugin is patchable
        public const int TD_PLGFLAGS_ISPATCHFUNC = 0x00020000; //Plugin contain Patch Function
        /// <summary>
        /// The clone setting is a two-bit field, so mask dwFlags first and then compare with the
        /// CLONE values below; for example 0x00200000 gives info only.
        /// </summary>
        public const int TD_PLGFLAGS_CLONE_MASK = 0x00300000; //Plugin contain extra data form clone
        public const int TD_PLGFLAGS_CLONE_NO = 0x00000000; //Plugin is without clone allow
        public const int TD_PLGFLAGS_CLONE_YES = 0x00100000; //Plugin is with clone allow
        public const int TD_PLGFLAGS_CLONE_INFO = 0x00200000; //Plugin is only info about clone data
        /// <summary>
        /// These bits go in PlgFnc and combine in the same way, so 0x03 means OBD data plus PSW64.
        /// </summary>
        public const Int32 FAMILYFNC_OBDDATA = 0x01;
        public const Int32 FAMILYFNC_PSWC64 = 0x02;
        public const Int32 FAMILYFNC_EXTPSW = 0x04;

        /// <summary>
        /// Pack 1 removes all padding, so field order and sizes must match the device byte layout
        /// exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = (1))]
        public struct s_LF
        {    //Container of all flasher features (read only)
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Protocol;                  //Default high speed protocol code (more then one see enum)
            /// <summary>
            /// U1 marshals the bool as a single byte, which keeps the packed size in line with the
            /// device layout.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Enabled;                    //Flasher contract operation
            /// <summary>
            /// Nested structs are laid out inline in order, so changing any of them changes the
            /// offsets of every later field.
            /// </summary>
            public s_L_CKS CKS;						//Formula for Checksum value
            public s_L_RSA RSA;						//Formula for Security value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PlgFnc;                    //PlugIn features 0x01 - OBD Data , 0x02 - Use PSW64, 0x04 - use ext PSW64
            public s_L_PLUGIN PlugIn;				//Currect PlugIn infornation (plugin data)
        }

        /// <summary>
        /// This struct has no explicit layout and holds a managed string, so it is not part of the
        /// packed binary layout.
        /// </summary>
        public struct s_LSEL
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Mode;						//Selection Mode
            [MarshalAs(UnmanagedType.I4)]
            public Int32 BootID;					//Current BootID
            [MarshalAs(UnmanagedType.I4)]
            public Int32 PlugIn;					//Current PlugIn
            public String ManualFolder;
        }

        [StructLayout(LayoutKind.Sequential, Pack = (1))]
        public struct s_L_CKS
        {    //Formula for Checksum value
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Location;                  //Location of CKS in Microcontroller vector table
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Formula;                   //CKS formulas
            [MarshalAs(UnmanagedType.U1)]
            public byte Row;                       //Row selection for SVN (dependes on Brand family see enum)
            [MarshalAs(UnmanagedType.U1)]
            public bool NeedOri;                    //Need original for calculation
        }

        [StructLayout(LayoutKind.Sequential, Pack = (1))]
        public struct s_L_DEVICE
        {    //Structure for information about information device
            [MarshalAs(UnmanagedType.U1)]
            public byte bID;                      //ID of device
            /// <summary>
            /// Fixed-length character arrays must hold exactly SizeConst elements when marshalled,
            /// so shorter names need padding to 30.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public Char[] sName;                    //Device name
            [MarshalAs(UnmanagedType.U4)]
            public System.UInt32 dwSize;            //Device address space size
            [MarshalAs(UnmanagedType.U1)]
            public byte bScrambleType;            //Scramble type
            /// <summary>
            /// Despite its name, this field is two bytes wide, as the U2 marshalling shows.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 dwConnectionType;         //Connection Type ISO-TP
        }

        [StructLayout(LayoutKind.Sequential, Pack = (1))]
        public struct s_L_PLUGIN
        {    //Container of all plugin features (read only)
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wPrtCode;                 //Protocol
            /// <summary>
            /// This field is one byte wide despite its w prefix.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public byte wConnectionMode;           //ConnectionMode
            [MarshalAs(UnmanagedType.U2)]
            public System.UInt16 wID;               //Plugin ID
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 wVersion;                 //Plugin Version  
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwFlags;                  //Plugin Specific Status flags
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public Char[] sDataNew;                 //KESS v3 Version New
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public Char[] sDataMod;                 //KESS v3 Version Modified
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public Char[] sECUBrand;                //ECU Brand(s)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public Char[] sECUModel;                //ECU Model(s)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public Char[] sECUVehicleBrand;         //ECU Vehicle Brand(s)
            [MarshalAs(UnmanagedType.U1)]
            public byte bVehicleType;             //Vehicle Type
            /// <summary>
            /// The 40 characters fix this field's place in the layout, whatever reference values
            /// are written into it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public Char[] sChecksum;                //Original file references chechsums md5,sha1,sha256
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public Char[] sConnectionManual;        //Connection Manual (PDF)
            /// <summary>
            /// Three inline device records follow, so the map fields below come after all three of
            /// them.
            /// </summary>
            public s_L_DEVICE stMicro;              //Micro info container
            public s_L_DEVICE stExtFlash;           //Flash info container
            public s_L_DEVICE stEEPROM;             //EEPROM info container
            [MarshalAs(UnmanagedType.U2)]
            public UInt16 enMapLocation;            //Where is allocated map data - Micro, Flash, Internal
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwMapStartAddress;        //Map Start Address
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwMapEndAddress;          //Map End Address
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwMapSize;                //Selected Map Size
        }

        [StructLayout(LayoutKind.Sequential, Pack = (1))]
        public struct s_L_RSA
        {    //Formula for RSA secure value 
            [MarshalAs(UnmanagedType.U1)]
            public bool Enabled;                     //Scramble Activation for TestOrigin
        }
    }
}
