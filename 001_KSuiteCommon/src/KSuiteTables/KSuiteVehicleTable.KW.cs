/*
 * Builds the list of distinct engine figures (cm3, cui, KW, PS, HP, Nm, ft-lb) for one fully
 * specified vehicle, taken from the table's RecordList. GetKWList picks a row filter by tab
 * number. It keeps only rows whose fourteen descriptive fields all match the arguments under the
 * scIgnore comparison. It then reduces each row to its seven figures, drops duplicates, sorts them
 * and wraps each in a KWObject. Tabs 1 and 2 first drop rows whose protocol column is "No", while
 * tab 0 has no such filter. The LINQ chain is lazy until ToList, so RecordList is read when the
 * method is called, and each call returns a new list.
 */
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// 仕様リスト
        /// </summary>
        public List<KWObject> GetKWList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType,
            string Fuel, string ModelYear, string Version, string EmissionStandardEuro, string EmissionStandardTier, string EngineManufacturer, string EngineModel, string EngineCode)
        {
            // Each case ends in a return, so no case falls through. Any SelTab value outside 0 to
            // 2 reaches default.
            switch (SelTab)
            {
                case 0: //通常TAB
                    // Every argument must match, and none of them acts as a wildcard. A null
                    // argument matches no row, because string.Equals with a null value returns
                    // false, so the result is then an empty list rather than null.
                    var List_Norm = RecordList.Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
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
                        .Where(x => x.EngineCode.Equals(EngineCode, scIgnore));
                    // Distinct compares all seven values of the anonymous type together. Two rows
                    // differing only in ft-lb both stay. cm3 is the main order, with cui, KW, PS,
                    // HP, Nm and then ftlb breaking ties in turn.
                    return List_Norm.Select(x => new { x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb })
                        .Distinct()
                        .OrderBy(x => x.cm3)
                        .ThenBy(x => x.cui)
                        .ThenBy(x => x.KW)
                        .ThenBy(x => x.PS)
                        .ThenBy(x => x.HP)
                        .ThenBy(x => x.Nm)
                        .ThenBy(x => x.ftlb)
                        .Select(x => new KWObject(x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb))
                        .ToList();
                case 1: //KESSTAB
                    // The "No" test uses the plain Equals overload, which is ordinal and
                    // case-sensitive, not scIgnore. A row holding "no" or "NO" is therefore kept,
                    // and any value other than exactly "No" counts as supported.
                    var List_KESS = RecordList.Where(x => !x.KESSv2Protocol.Equals("No"))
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
                        .Where(x => x.EngineCode.Equals(EngineCode, scIgnore));
                    // The sort chain here gives the same result as tab 0, with cm3 as the main
                    // order.
                    return List_KESS.Select(x => new { x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb })
                        .Distinct()
                        .OrderBy(x => x.cm3)
                        .ThenBy(x => x.cui)
                        .ThenBy(x => x.KW)
                        .ThenBy(x => x.PS)
                        .ThenBy(x => x.HP)
                        .ThenBy(x => x.Nm)
                        .ThenBy(x => x.ftlb)
                        .Select(x => new KWObject(x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb))
                        .ToList();
                case 2: //KTAGTAB
                    // Works like tab 1 but checks the KTAGProtocol column. A row dropped here can
                    // still appear on tab 1, and the reverse, because each tab checks only its own
                    // protocol column.
                    var List_KTAG = RecordList.Where(x => !x.KTAGProtocol.Equals("No"))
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
                        .Where(x => x.EngineCode.Equals(EngineCode, scIgnore));
                    // Example: suppose three matching rows give (1968, 120, 110, 150, 148, 320,
                    // 236) twice and (1598, 98, 77, 105, 104, 250, 184) once. Distinct leaves two
                    // entries, and sorting puts the 1598 one first, so two KWObjects come back in
                    // that order.
                    return List_KTAG.Select(x => new { x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb })
                        .Distinct()
                        .OrderBy(x => x.cm3)
                        .ThenBy(x => x.cui)
                        .ThenBy(x => x.KW)
                        .ThenBy(x => x.PS)
                        .ThenBy(x => x.HP)
                        .ThenBy(x => x.Nm)
                        .ThenBy(x => x.ftlb)
                        .Select(x => new KWObject(x.cm3, x.cui, x.KW, x.PS, x.HP, x.Nm, x.ftlb))
                        .ToList();

                // Callers must tell null, meaning an unknown tab, apart from an empty list,
                // meaning a known tab with no matching rows.
                default:
                    return null;
            }
        }
    }
}
