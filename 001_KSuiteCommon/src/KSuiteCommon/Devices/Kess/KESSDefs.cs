using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using KSuiteGlobals;
using GlobalDevicesDefs;
using log4net;

namespace KSuiteCommon.Devices.Kess
{
	/// <summary>
	/// Constants and marshalled structures describing programmer tool options, file record layout
	/// and file header fields. The boolean On/Off pairs below match the bool fields of s_KF, s_RW
	/// and s_RSA.
	/// </summary>
	public class KESSDefs : GlobalDevicesDefs.Kess
	{
		#region Constants

		//Comandi Kess per modalitÃ
        public const Boolean	K_RSA_ON			= true;
        public const Boolean	K_RSA_OFF			= false;
        public const Boolean	K_RD_ON				= true;
        public const Boolean	K_RD_OFF			= false;
        public const Boolean	K_RD_CKS_ON			= true;
        public const Boolean	K_RD_CKS_OFF		= false;
        public const Boolean	K_RD_CKS_LOCK_ON	= true;
		public const Boolean	K_RD_CKS_LOCK_OFF	= false;
		public const Boolean	K_WR_ON				= true;
		public const Boolean	K_WR_OFF			= false;
        public const Boolean	K_WR_CKS_ON			= true;
        public const Boolean	K_WR_CKS_OFF		= false;
        public const Boolean	K_LOAD_ORI_NO		= false;
        public const Boolean	K_LOAD_ORI_YES		= true;
        public const Boolean	K_INFO_ON			= true;
        public const Boolean	K_INFO_OFF			= false;
        public const Boolean	K_COUNTER_ON		= true;
        public const Boolean	K_COUNTER_OFF		= false;
        public const Boolean	K_SCRAMBLE_ON		= true;
        public const Boolean	K_SCRAMBLE_OFF		= false;
		
		//Comando per DWLORI
		public const Byte		K_DWLORI_OFF	= 0;
		/// <summary>
		/// Values for s_KF.DwlOri, which is an Int32, so these Byte values widen on assignment.
		/// K_DWLORI_OFF (0) disables it.
		/// </summary>
		public const Byte		K_DWLORI_HD		= 1;
		public const Byte		K_DWLORI_BD		= 2;
		
		//Comandi Kess per tipo veicolo
        public const Byte K_VEHICLE_CAR		= 0x01;
        /// <summary>
        /// Each vehicle type is a single bit, so types can be OR-ed into one mask. For example, car
        /// | truck = 0x05.
        /// </summary>
        public const Byte K_VEHICLE_BIKE		= 0x02;
        public const Byte K_VEHICLE_TRUCK	= 0x04;
        public const Byte K_VEHICLE_TRACTOR	= 0x08;
        public const Byte K_VEHICLE_BOAT		= 0x10;
		
		/// <summary>
		/// Single-bit flags, like the contract flags below. None of the KV2_ values overlap, so
		/// they can be combined and tested with &amp;.
		/// </summary>
		public const Int32 KV2_COUNTERENABLED			= 0x4000;
		public const Int32 KV2_DECOFFENABLED			= 0x8000;
		
		//Composizioni di records
		public const Byte REC0_LEN = 20;		//20 Record 0 Length
		public const Byte REC1_LEN = 146;		//146 Record 1 Length
		public const Byte REC2_LEN = 20;		//20 Record 2 Length
		public const Byte REC3_LEN = 18;		//18 Record 3 Length
		public const Byte REC4_LEN = 24;		//24 Record 4 Length
		public const Byte REC5_LEN = 24;		//24 Record 5 Length
		public const Byte REC6_LEN = 24;		//24 Record 6 Length
		public const Byte REC7_LEN = 24;		//24 Record 7 Length
		public const Byte REC8_LEN = 24;		//24 Record 8 Length
		public const Byte REC9_LEN = 24;		//24 Record 9 Length
		public const Byte REC25_LEN = 144;		//144 Record 25 Length

		/// <summary>
		/// Byte offsets inside the records. Options at 16 and abilitations at 18 leave two bytes
		/// for the options field of record 1. REC2_VALUE_OFFSET 18 in a 20-byte record leaves two
		/// bytes for the value.
		/// </summary>
		public const Byte REC0_NUMBER_OFFSET		= 16;	//Posizione indice record files correnti
		public const Byte REC1_OPTIONS_OFFSET		= 16;	//Posizione bit opzioni
		public const Byte REC1_ABILITATIONS_OFFSET	= 18;	//Posizione bit abilitazioni
		public const Byte REC2_VALUE_OFFSET			= 18;
		
		/// <summary>
		/// Keys are FILEINFO_ ids (9 = FILEINFO_HARDWARE, 13 = FILEINFO_TELAIO, 20 =
		/// FILEINFO_IMPIANTO). The IDS_ values can be used here before their declaration only
		/// because they are const. As static readonly fields they would still be null when this
		/// initializer runs.
		/// </summary>
		public static Dictionary<Int32, String> HeaderFields = new Dictionary<Int32, String>()
		{
			{FILEINFO_HARDWARE, IDS_HW_NUMBER},
			{FILEINFO_SOFTWARE, IDS_SW_NUMBER },
			{FILEINFO_TELAIO, IDS_VIN_NUMBER },
			{FILEINFO_VERSOFTWARE, IDS_VER_SW},
			{FILEINFO_RICAMBIO, IDS_RICAMBIO },		// Ricambio
			{FILEINFO_MOTORE, IDS_MOTORE},	// Motore
			{FILEINFO_VERHARDWARE, IDS_VER_HW },	// VERSIONE HARDWARE
			{FILEINFO_UPDATESW, IDS_UPDATESW},	// AGGIORNAMENTO SW
			{FILEINFO_IMPIANTO, IDS_IMPIANTO}	// IMPIANTO
				};

		public const Boolean	K_SLAVE_READY_ON			= true;
		public const Boolean	K_SLAVE_READY_OFF			= false;

		public const Int32 KV2_AUTOCONTRACTENABLED		= 0x0008;
		public const Int32 KV2_BIKECONTRACTENABLED		= 0x0010;
		public const Int32 KV2_TRUCKCONTRACTENABLED		= 0x0020;
		public const Int32 KV2_LCVCONTRACTENABLED		= 0x0040;
		public const Int32 KV2_TRACTORCONTRACTENABLED	= 0x0100;
		public const Int32 KV2_BOATCONTRACTENABLED		= 0x0200;


		/// <summary>
		/// Each string equals its own constant name.
		/// </summary>
		public const String IDS_HW_NUMBER = "IDS_HW_NUMBER";
		public const String IDS_SW_NUMBER = "IDS_SW_NUMBER";
		public const String IDS_VIN_NUMBER = "IDS_VIN_NUMBER";
		public const String IDS_VER_SW = "IDS_VER_SW";
		public const String IDS_RICAMBIO = "IDS_RICAMBIO";
		public const String IDS_MOTORE = "IDS_MOTORE";
		public const String IDS_VER_HW = "IDS_VER_HW";
		public const String IDS_UPDATESW = "IDS_UPDATESW";
		public const String IDS_IMPIANTO = "IDS_IMPIANTO";
		
		#endregion Constants

		#region Enums
		#region Files Info IDs

		/// <summary>
		/// Ids run contiguously from 0 to 43, and FL_ID_DIM (44) is their count. An array sized
		/// FL_ID_DIM holds one slot per id, so a new id needs FL_ID_DIM raised.
		/// </summary>
		public const Int32 FILEINFO_VERSFILE			= 0;
		public const Int32 FILEINFO_PARENTNAME			= 1;
		public const Int32 FILEINFO_PARENTVER			= 2;
		public const Int32 FILEINFO_DATA				= 3;
		public const Int32 FILEINFO_ORA					= 4;
		public const Int32 FILEINFO_MARCA				= 5;
		public const Int32 FILEINFO_MODELLO				= 6;
		public const Int32 FILEINFO_TIPO				= 7;
		public const Int32 FILEINFO_PROTOCOLLO			= 8;
		public const Int32 FILEINFO_HARDWARE			= 9;
		public const Int32 FILEINFO_SOFTWARE			= 10;
		public const Int32 FILEINFO_DATAHW				= 11;
		public const Int32 FILEINFO_DATASW				= 12;
		public const Int32 FILEINFO_TELAIO				= 13;
		public const Int32 FILEINFO_VERSOFTWARE			= 14;
		public const Int32 FILEINFO_RICAMBIO			= 15;
		public const Int32 FILEINFO_MOTORE				= 16;
		public const Int32 FILEINFO_VERHARDWARE			= 17;
		public const Int32 FILEINFO_UPDATESW			= 18;
		public const Int32 FILEINFO_INTERNAL			= 19;
		public const Int32 FILEINFO_IMPIANTO			= 20;
		public const Int32 FILEINFO_CODCLIENTE			= 21;
		public const Int32 FILEINFO_CODGRUPPO			= 22;
		public const Int32 FILEINFO_CODSPIN				= 23;
		public const Int32 FILEINFO_CODGENIUS			= 24;
		public const Int32 FILEINFO_SIGNADDRESS			= 25;	//Access control
		public const Int32 FILEINFO_SIGNVALUE			= 26;
		public const Int32 FILEINFO_ISPARTIAL			= 27;	//Payment control
		public const Int32 FILEINFO_STARTADDRESS		= 28;	
		public const Int32 FILEINFO_PARSIZE				= 29;
		public const Int32 FILEINFO_EPROMSIZE			= 30;
		public const Int32 FILEINFO_ISREAD				= 31;
		public const Int32 FILEINFO_PAYVALUE			= 32;
		public const Int32 FILEINFO_TYPE				= 33;	//Utilities parameters
		public const Int32 FILEINFO_DATENEW				= 34;
		public const Int32 FILEINFO_DATEMOD				= 35;
		public const Int32 FILEINFO_CAPFLAGS			= 36;
		public const Int32 FILEINFO_FLSHPNTNUP			= 37;	//Flash point management
		public const Int32 FILEINFO_FLSHPNTOPT			= 38;
		public const Int32 FILEINFO_FLSHPNTFAMILY		= 39;
		public const Int32 FILEINFO_RACECODE			= 40;	//Race code
		public const Int32 FILEINFO_SON					= 41;	//Custom sound
		public const Int32 FILEINFO_NOTES				= 42;	//Custom note
		public const Int32 FILEINFO_HWGENIUS			= 43;	//Custom Hw code
		public const Int32 FL_ID_DIM					= 44;
		#endregion Files Info IDs

		#endregion Enums
		#region Struct KESSDefs

		/// <summary>
		/// Pack = 1 removes all padding, so this structure is exactly 2 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
		public struct s_ABL
		{
			[MarshalAs(UnmanagedType.U1)]
			public Byte		G_PosBit;					//Posizione bit iniziale abilitazioni
			[MarshalAs(UnmanagedType.U1)]
			public Byte		G_PosByte;					//Posizione caratteri abilitazioni
		};

		/// <summary>
		/// 4 + 4 + 100 × 24 = 2408 bytes. BlockTable must hold exactly 100 elements when
		/// marshalled; an embedded array of another length fails marshalling.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
		public struct s_KB
		{
			[MarshalAs(UnmanagedType.I4)]
			public Int32	GeniusFam;		//Genius familiy
			[MarshalAs(UnmanagedType.I4)]
			public Int32	NumTables;		//Number of memory block tables
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
			public s_BKTAB[]	BlockTable;		//Block table
		};

		/// <summary>
		/// Six Int32 fields, 24 bytes with no padding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
		public struct s_BKTAB
		{
            [MarshalAs(UnmanagedType.I4)]
            public Int32 G_PlugIn;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	G_BlockSize;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	G_Start;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	G_FileSize;

			[MarshalAs(UnmanagedType.I4)]
			public Int32	K_Start;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	K_FileSize;
		};

		/// <summary>
		/// 4 + 1 + 1 = 6 bytes. The I1 on NeedOri keeps the bool at one byte instead of the default
		/// 4-byte BOOL.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct s_CKS 
		{
			[MarshalAs(UnmanagedType.I4)]
			public Int32	Formula;			//Checksum formula number (0 means no checksum bytes)
			[MarshalAs(UnmanagedType.U1)]
			public Byte		Row;				//Row containing the checksum line (n.1 - 64)
			[MarshalAs(UnmanagedType.I1)]
			public bool		NeedOri;			//Wheter or not a original file must be loaded to calculate checkum
		};

	
		/// <summary>
		/// Field order fixes the native layout: 4 + 5 + 4 + 2 + 6 + 1 + 7 + 7 + 2408 = 2444 bytes.
		/// Reordering or retyping any field shifts every later offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct s_KF
		{
			[MarshalAs(UnmanagedType.I4)]
			public Int32	GeniusFam;		//Genius main code
			[MarshalAs(UnmanagedType.I1)]
			public bool	FamEnabled;		//Always set to false
			[MarshalAs(UnmanagedType.I1)]
			public bool		InfoEnabled;	//Utility info enabler
			[MarshalAs(UnmanagedType.I1)]
			public bool		CounterEnabled;	//Counter control enabler
			[MarshalAs(UnmanagedType.I1)]
			public bool		ScrambleEnabled;//Dump file scrambler enabler
			[MarshalAs(UnmanagedType.I1)]
			public bool		SlaveReady;		//Programmer ending status (not used, keep set to false)
			[MarshalAs(UnmanagedType.I4)]
			public Int32	DwlOri;			//Read file management (disabled / HD / BD)
			public s_ABL	ABL;			//Abilitation record structure
			public s_CKS	CKS;			//Checksum properties structure
			public s_RSA	RSA;			//Read signature verify structure
			public s_RW		READ;			//Read operation properties structure
			public s_RW		WRITE;			//Write operation properties structure
			public s_KB		BLK;			//Memory block table structure
		};
		

		/// <summary>
		/// Has no StructLayout attribute, so default packing applies and fields are aligned, unlike
		/// the Pack = 1 structures here.
		/// </summary>
		public struct s_KSEL
		{
			[MarshalAs(UnmanagedType.I4)]
			public Int32	Tool;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	KessFam;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	GeniusFam;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	BootID;
			[MarshalAs(UnmanagedType.I4)]
			public Int32	PlugIn;
			public String	ManualFolder;
			public String	ManualPrt;
		};

		/// <summary>
		/// A single one-byte field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct s_RSA 
		{
			[MarshalAs(UnmanagedType.I1)]
			public bool Enabled;		//Read signature verify enabler (true means enabled)
		};

		/// <summary>
		/// 1 + 1 + 1 + 4 = 7 bytes with Pack = 1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct s_RW
		{
			[MarshalAs(UnmanagedType.I1)]
			public bool Enabled;		//Read/Write operation enabler
			[MarshalAs(UnmanagedType.I1)]
			public bool Checksum;	//Checksum applying or verify enabler
			[MarshalAs(UnmanagedType.I1)]
			public bool Checksum_Lock; //Checksum bytes lock enabler
			[MarshalAs(UnmanagedType.I4)] 
			public Int32 UtilityID; //Utility used to read and write the file with Kess (Deutz, Ford pre2007,  Honda, Nissan, Siemens, Volvo, Can Am, Toyota, Hyunday, Ford 1 E026F, Ford 2 E018G, Ford AM7961, Ford AM29F017B) 	
		}
		#endregion Struct KESSDefs

	}
}
