/*
 * Defines property-only row structures and KSuiteTables, which holds integer codes, a lookup table
 * of KtagModes and a database path. Each mode entry pairs a display label with a numeric id and an
 * SQL condition fragment. GetKtagModeFromFiltro turns a label into its id. SetDbDataPath stores
 * the path that derived classes read through DbDataPath.
 */
using System;
using System.ComponentModel.Design;
using System.Resources;
using System.Security;
using System.Linq;
using System.Data.SQLite;


namespace KSuiteTables
{
    /// <summary>
    /// Because this is a struct, assignment copies every property. Numeric properties default to 0
    /// and string properties to null until set.
    /// </summary>
    public struct s_VehicleData
    {
        public int ID { get; set; }
        public string VehicleType { get; set; }
        public string ECUType { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string ModelDetails { get; set; }
        public string ModelGeneration { get; set; }
        public string ModelCode { get; set; }
        public string ModelType { get; set; }
        public string ModelYear { get; set; }
        public string Version { get; set; }
        public string EngineManufacturer { get; set; }
        public string EngineModel { get; set; }
        public string EngineCode { get; set; }
        public string Fuel { get; set; }
        public string EmissionStandardEuro { get; set; }
        public string EmissionStandardTier { get; set; }
        public int cm3 { get; set; }
        public int cui { get; set; }
        public int KW { get; set; }
        public int PS { get; set; }
        public int HP { get; set; }
        public int Nm { get; set; }
        public int ftlb { get; set; }
        public string EcuBrand { get; set; }
        public string EcuVersion { get; set; }
        public string TransmissionType { get; set; }

        public string Kessv2Read { get; set; }
        public bool Kessv2Unlock { get; set; }
        public bool Kessv2UnlockWithKTag { get; set; }
        public string KESSv2Protocol { get; set; }
        public int KESSv2ProtocolInt { get; set; }
        public string KESSv2ComingSoon { get; set; }
        public string KTAGGroup { get; set; }
        public string KTAGProtocol { get; set; }
        public string KTAGProtocolForUnlock { get; set; }
        public int KTAGProtocolInt { get; set; }
        public string KTAGComingSoon { get; set; }
        public string KTAGEcuClone { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
    }

    public struct s_CableData
    {
        public int ID { get; set; }
        public string IdCable { get; set; }
        public string Cat { get; set; }
        public string Desc { get; set; }
        public string LinkStore { get; set; }
    }

    public struct s_ComingSoonPrt
    {
        public string Group { get; set; }
        public int Prt { get; set; }
        public string FamDesc { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
    }

    public struct s_BootTricorePrt
    {
        public string ID { get; set; }
        public string Centralina { get; set; }
        public string Info { get; set; }
        public string Help { get; set; }
        public string Kess { get; set; }
        public string KG { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
    }

    public struct s_BootTricorePlugin
    {
        public string BootId { get; set; }
        public string PluginId { get; set; }
        public string Help { get; set; }
        public string Descrizione { get; set; }
    }

    public struct s_BootSTPrt
    {
        public string ID { get; set; }
        public string Centralina { get; set; }
        public string Info { get; set; }
        public string Help { get; set; }
        public string Kess { get; set; }
        public string KG { get; set; }
        public string Plugin { get; set; }
        public string Enabled { get; set; }
        public string EnabledIconName { get; set; }
    }


    public class KSuiteTables
    {
        /// <summary>
        /// Mutable struct: KtagModes[i].Id = x changes the array entry in place, but changing a
        /// copy taken from the array does not.
        /// </summary>
        public struct ModeDescIndexQuery
        {
            // constructor
            public ModeDescIndexQuery(string Lab, int ID, string Query)
            {
                Label = Lab; 
                Id = ID; 
                QueryCase = Query;
            }

            public string Label;
            public int Id;
            public string QueryCase;
        };
        
        /// <summary>
        /// Vehicle type codes; 0 means all vehicles rather than one type.
        /// </summary>
        public const int ID_ALL_VEHICLES = 0;
        public const int ID_CAR = 1;
        public const int ID_BIKE = 2;
        public const int ID_TRUCK = 3;
        public const int ID_TRACTOR = 4;
        public const int ID_BOAT = 5;

        /// <summary>
        /// Each constant group reuses values from 0 upward, so a number is meaningful only together
        /// with its group.
        /// </summary>
        public const int VEHICLES = 0;
        public const int PROTOCOLS = 1;
        public const int GROUPS = 2;



        public const int DEV_NO_DEVICE = 0;
        public const int DEV_KESS = 1;
        public const int DEV_LOADER = 2;

		public const int ID_ALL_ECU = 0;
		public const int ID_ECM_ECU = 1;
		public const int ID_TCM_ECU = 2;
		public const int ID_PATCH = 3;
       
        protected string DbDataPath = String.Empty;
        protected StringComparison scIgnore = StringComparison.OrdinalIgnoreCase;


        /// <summary>
        /// As an instance field, each KSuiteTables object gets its own array. Ids run from 1 to 12,
        /// each used once, but not in listed order. Every QueryCase starts with AND, so it can only
        /// follow an existing WHERE condition.
        /// </summary>
        protected ModeDescIndexQuery[] KtagModes = 
        {    
            new ModeDescIndexQuery ("MOTOROLA MC68xxx", 7, "AND KTAGGROUP = 'MOTOROLA MC68xxx'"),
            new ModeDescIndexQuery ("MOTOROLA HC12", 9, "AND KTAGGROUP = 'MOTOROLA HC12'"),
            new ModeDescIndexQuery ("MOTOROLA MPC5xx", 1, "AND KTAGGROUP = 'MOTOROLA MPC5xx'"),
            new ModeDescIndexQuery ("MOTOROLA HC16", 10, "AND KTAGGROUP = 'MOTOROLA HC16'"),
            new ModeDescIndexQuery ("ST10", 3, "AND KTAGGROUP = 'ST10'"),
            new ModeDescIndexQuery ("INFINEON TRICORE", 2, "AND KTAGGROUP = 'INFINEON TRICORE'"),
            new ModeDescIndexQuery ("MITSUBISHI MHxxx", 4, "AND KTAGGROUP = 'MITSUBISHI MHxxx'"),
            new ModeDescIndexQuery ("RENESAS M32", 8, "AND KTAGGROUP = 'RENESAS M32'"),
            new ModeDescIndexQuery ("FREESCALE MPC5xxx", 12, "AND KTAGGROUP = 'FREESCALE MPC5xxx'"),
            new ModeDescIndexQuery ("MOTOROLA NEXUS MPC5xxx", 5, "AND KTAGGROUP = 'MOTOROLA NEXUS MPC5xxx'"),
            new ModeDescIndexQuery ("RENESAS SH705xx", 6, "AND KTAGGROUP = 'RENESAS SH705xx'"),
			new ModeDescIndexQuery ("NEC 76Fxxxx", 11, "AND KTAGGROUP = 'NEC 76Fxxxx'")         
        };

        /// <summary>
        /// Compares Label ordinally while ignoring case, so "st10" returns 3 and "infineon tricore"
        /// returns 2. An unknown or null ModeFilter matches nothing, and First then throws
        /// InvalidOperationException.
        /// </summary>
        public int GetKtagModeFromFiltro(string ModeFilter)
        {         
            // Get first item with name
            return KtagModes.First(x => x.Label.Equals(ModeFilter, StringComparison.OrdinalIgnoreCase)).Id;
        }


        /// <summary>
        /// Setup the table path for reading xml data.
        /// </summary>
        /// <param name="DatabasePath">Database path.</param>
        public void SetDbDataPath(string DatabasePath)
        {
            // The path is stored as given, with no check. DbDataPath stays empty until this is
            // called.
            DbDataPath = DatabasePath;
        }
    }
}
