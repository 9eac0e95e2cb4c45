/*
 * Finds the KESS v2 protocol entries for one fully specified vehicle and ECU, taking a tab index
 * to pick which records count. Each branch runs the same chain over RecordList: keep records whose
 * every descriptive field equals the given value, project the eight protocol and unlock fields,
 * drop repeated combinations, sort by KESSv2Protocol and wrap each in a
 * KSuiteCommon.KessV2InfoObject. The branches differ only in one extra first filter. RecordList
 * and scIgnore are shared state of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        #region GetKessPrtInfoList
        /// <summary>
        /// Every parameter is a required exact match, with no wildcard: a string must equal the
        /// record's field under scIgnore, and a number must be equal by ==. Passing 0 for cm3, for
        /// example, keeps only records whose cm3 is 0. Several parameter names differ from the
        /// record fields they test: Ftlb is compared with x.ftlb, and ECUBrand and ECUVersion with
        /// x.EcuBrand and x.EcuVersion. A valid SelTab always yields a list, which is empty when
        /// nothing matches.
        /// </summary>
        public List<KSuiteCommon.KessV2InfoObject> GetKessPrtInfoList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode,
                                                                string ModelType, string Fuel, string ModelYear, string Version, string EmissionStandardEuro, string EmissionStandardTier,
                                                                string EngineManufacturer, string EngineModel, string EngineCode,
                                                                int cm3, int cui, int KW, int PS, int HP, int Nm, int Ftlb,
                                                                string ECUBrand, string ECUVersion, string ECUType)
        {
            // SelTab is read only here. Values 0, 1 and 2 each pick one branch, and any other
            // value falls through to the default branch.
            switch (SelTab)
            {
                // Tab 0 has no extra filter, so records whose protocol fields hold "No" are also
                // returned.
                case 0:
                    // Each text test calls Equals on the record's own field, so every text field
                    // of every record in RecordList must be non-null before this runs. Distinct
                    // works on the anonymous type, which compares all eight projected members by
                    // value. For example, two matching records that differ only in a field left
                    // out of the projection become one result. The sort key is KESSv2Protocol
                    // alone, so entries with the same protocol but different unlock flags sit side
                    // by side. ToList runs the whole chain at once and returns a list that is
                    // separate from RecordList.
                    return RecordList.Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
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
                                            .Select(x => new
                                            {
                                                x.KESSv2Protocol,
                                                x.KESSv2ComingSoon,
                                                x.Enabled,
                                                x.EnabledIconName,
                                                x.Kessv2Read,
                                                x.Kessv2Unlock,
                                                x.Kessv2UnlockWithKTag,
                                                x.KTAGProtocolForUnlock
                                            })
                                            .Distinct()
                                            .OrderBy(x => x.KESSv2Protocol)
                                            .Select(x => new KSuiteCommon.KessV2InfoObject(x.KESSv2Protocol,
                                                                                          x.KESSv2ComingSoon,
                                                                                          x.Enabled,
                                                                                          x.EnabledIconName,
                                                                                          x.Kessv2Read,
                                                                                          x.Kessv2Unlock,
                                                                                          x.Kessv2UnlockWithKTag,
                                                                                          x.KTAGProtocolForUnlock))
                                            .ToList();
                // Tab 1 is the same query with KESSv2 records as its only extra filter.
                case 1:
                    // This filter drops records whose KESSv2Protocol equals the literal "No".
                    // Unlike the other text tests it calls Equals without scIgnore, so it uses the
                    // default string comparison. Because it runs first, the later field tests
                    // never see those records.
                    return RecordList.Where(x => !x.KESSv2Protocol.Equals("No"))
                                    .Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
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
                                    .Select(x => new
                                    {
                                        x.KESSv2Protocol,
                                        x.KESSv2ComingSoon,
                                        x.Enabled,
                                        x.EnabledIconName,
                                        x.Kessv2Read,
                                        x.Kessv2Unlock,
                                        x.Kessv2UnlockWithKTag,
                                        x.KTAGProtocolForUnlock
                                    })
                                    .Distinct()
                                    .OrderBy(x => x.KESSv2Protocol)
                                    .Select(x => new KSuiteCommon.KessV2InfoObject(x.KESSv2Protocol,
                                                                                  x.KESSv2ComingSoon,
                                                                                  x.Enabled,
                                                                                  x.EnabledIconName,
                                                                                  x.Kessv2Read,
                                                                                  x.Kessv2Unlock,
                                                                                  x.Kessv2UnlockWithKTag,
                                                                                  x.KTAGProtocolForUnlock))
                                    .ToList();
                // Tab 2 picks records by their KTAG protocol, yet it returns the same KESS v2
                // projection as tabs 0 and 1.
                case 2:
                    // This filter drops records whose KTAGProtocol equals the literal "No", again
                    // without scIgnore. KTAGProtocol itself is not among the projected fields. Two
                    // records that differ only in KTAGProtocol therefore become a single entry
                    // after Distinct. KTAGProtocolForUnlock is projected, so a difference in that
                    // field still keeps both entries. The sort is still by KESSv2Protocol, not by
                    // the KTAG field used for selection.
                    return RecordList.Where(x => !x.KTAGProtocol.Equals("No"))
                                    .Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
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
                                    .Select(x => new
                                    {
                                        x.KESSv2Protocol,
                                        x.KESSv2ComingSoon,
                                        x.Enabled,
                                        x.EnabledIconName,
                                        x.Kessv2Read,
                                        x.Kessv2Unlock,
                                        x.Kessv2UnlockWithKTag,
                                        x.KTAGProtocolForUnlock
                                    })
                                    .Distinct()
                                    .OrderBy(x => x.KESSv2Protocol)
                                    .Select(x => new KSuiteCommon.KessV2InfoObject(x.KESSv2Protocol,
                                                                                  x.KESSv2ComingSoon,
                                                                                  x.Enabled,
                                                                                  x.EnabledIconName,
                                                                                  x.Kessv2Read,
                                                                                  x.Kessv2Unlock,
                                                                                  x.Kessv2UnlockWithKTag,
                                                                                  x.KTAGProtocolForUnlock))
                                    .ToList();
                // Only a SelTab outside 0 to 2 reaches this branch, and it runs none of the
                // filters.
                default:
                    // The result here is null, not an empty list. Callers must tell this apart
                    // from a valid tab with no matches, which returns an empty list.
                    return null;
            }
        }
        #endregion
    }
}
