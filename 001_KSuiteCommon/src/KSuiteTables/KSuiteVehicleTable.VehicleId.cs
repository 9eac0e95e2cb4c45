/*
 * Finds the ID of the vehicle record that matches a full description of vehicle, engine, output
 * figures and ECU, scoped to one of two protocol columns picked by a tab selector. It reads
 * RecordList and the comparison setting scIgnore, both declared elsewhere in the
 * KSuiteVehicleTable partial class or its KSuiteTables base. One LINQ filter chain per tab narrows
 * the records field by field, and the ID of the first surviving record is returned.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace KSuiteTables {
    public partial class KSuiteVehicleTable : KSuiteTables {
        /// <summary>
        /// Every argument must match its record field for a record to count. Text fields compare
        /// with scIgnore, and the numeric fields (cm3, cui, KW, PS, HP, Nm, Ftlb) must be exactly
        /// equal. Prt is compared with plain string Equals, which is ordinal and case-sensitive.
        /// Because the calls are x.Field.Equals(arg), a null record field throws
        /// NullReferenceException, while a null argument just fails to match.
        /// </summary>
        public int GetVehicleId(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType, string Fuel, string ModelYear,
                                string Version,
                                string EmissionStandardEuro, string EmissionStandardTier, string EngineManufacturer, string EngineModel, string EngineCode, int cm3, int cui, int KW, int PS, int HP,
                                int Nm, int Ftlb, string ECUBrand, string ECUVersion,
                                string ECUType, string Prt) {
            // SelTab picks which protocol column scopes the search: 1 selects KESSv2Protocol and 2
            // selects KTAGProtocol.
            switch (SelTab) {
                // The KESSv2 search first drops records whose KESSv2Protocol is exactly "No". The
                // final filter then requires KESSv2Protocol to equal Prt.
                case 1:
                    // First() throws InvalidOperationException when nothing matches. When several
                    // records match, the one earliest in RecordList wins. For example, if two rows
                    // differ only in Version, passing either Version value gives that row's ID.
                    return
                        RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
                                  .Where(x => x.Brand.Equals(Brand, scIgnore))
                                  .Where(x => x.Model.Equals(Model, scIgnore))
                                  .Where(x => x.ModelGeneration.Equals(ModelGeneration, scIgnore))
                                  .Where(x => x.ModelCode.Equals(ModelCode, scIgnore))
                                  .Where(x => x.ModelType.Equals(ModelType, scIgnore))
                                  .Where(x => x.Fuel.Equals(Fuel, scIgnore))
                                  .Where(x => x.ModelYear.Equals(ModelYear, scIgnore))
                                  .Where(x => x.Version.Equals(Version, scIgnore))
                                  .Where(x => x.EmissionStandardEuro.Equals(EmissionStandardEuro, scIgnore))
                                  .Where(x => x.EmissionStandardTier.Equals(EmissionStandardTier, scIgnore))
                                  .Where(x => x.EngineManufacturer.Equals(EngineManufacturer, scIgnore))
                                  .Where(x => x.EngineModel.Equals(EngineModel, scIgnore))
                                  .Where(x => x.EngineCode.Equals(EngineCode, scIgnore))
                                  .Where(x => x.cm3 == cm3)
                                  .Where(x => x.cui == cui)
                                  .Where(x => x.KW == KW)
                                  .Where(x => x.PS == PS)
                                  .Where(x => x.HP == HP)
                                  .Where(x => x.Nm == Nm)
                                  .Where(x => x.ftlb == Ftlb)
                                  .Where(x => x.EcuBrand.Equals(ECUBrand, scIgnore))
                                  .Where(x => x.EcuVersion.Equals(ECUVersion, scIgnore))
                                  .Where(x => x.ECUType.Equals(ECUType, scIgnore))
                                  .Where(x => x.KESSv2Protocol.Equals(Prt))
                                  .Select(x => x.ID).First();
                // The KTAG search mirrors tab 1 filter for filter, but both protocol checks read
                // KTAGProtocol instead of KESSv2Protocol.
                case 2:
                    // As in tab 1, an exact "No" is excluded before Prt is matched, and an empty
                    // match set makes First() throw rather than return a value.
                    return
                        RecordList.Where(x => !x.KTAGProtocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
                                  .Where(x => x.Brand.Equals(Brand, scIgnore))
                                  .Where(x => x.Model.Equals(Model, scIgnore))
                                  .Where(x => x.ModelGeneration.Equals(ModelGeneration, scIgnore))
                                  .Where(x => x.ModelCode.Equals(ModelCode, scIgnore))
                                  .Where(x => x.ModelType.Equals(ModelType, scIgnore))
                                  .Where(x => x.Fuel.Equals(Fuel, scIgnore))
                                  .Where(x => x.ModelYear.Equals(ModelYear, scIgnore))
                                  .Where(x => x.Version.Equals(Version, scIgnore))
                                  .Where(x => x.EmissionStandardEuro.Equals(EmissionStandardEuro, scIgnore))
                                  .Where(x => x.EmissionStandardTier.Equals(EmissionStandardTier, scIgnore))
                                  .Where(x => x.EngineManufacturer.Equals(EngineManufacturer, scIgnore))
                                  .Where(x => x.EngineModel.Equals(EngineModel, scIgnore))
                                  .Where(x => x.EngineCode.Equals(EngineCode, scIgnore))
                                  .Where(x => x.cm3 == cm3)
                                  .Where(x => x.cui == cui)
                                  .Where(x => x.KW == KW)
                                  .Where(x => x.PS == PS)
                                  .Where(x => x.HP == HP)
                                  .Where(x => x.Nm == Nm)
                                  .Where(x => x.ftlb == Ftlb)
                                  .Where(x => x.EcuBrand.Equals(ECUBrand, scIgnore))
                                  .Where(x => x.EcuVersion.Equals(ECUVersion, scIgnore))
                                  .Where(x => x.ECUType.Equals(ECUType, scIgnore))
                                  .Where(x => x.KTAGProtocol.Equals(Prt))
                                  .Select(x => x.ID).First();
                // Any SelTab other than 1 or 2, such as 0 or 3, skips the lookup entirely and
                // returns 0.
                default:
                    return 0;
            }
        }
    }
}
