/*
 * Looks up which ECUs fit one exact vehicle description held in the table's RecordList. GetECUList
 * applies one filter per vehicle attribute: string fields are compared using the scIgnore
 * comparison and numeric fields by exact equality. It then reduces the matching records to
 * distinct (EcuBrand, EcuVersion, ECUType) triples, sorts them and wraps each in an ECUObject.
 * SelTab picks one of three copies of that query, and tabs 1 and 2 first drop records whose
 * KESSv2Protocol or KTAGProtocol is "No".
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;


using KSuiteCommon;


using log4net;

using System.Data.SQLite;
using System.Data;


namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// Every argument must match; there is no wildcard value. A null string argument matches no
        /// record, because string.Equals with a null argument returns false, and a numeric 0
        /// matches only records holding 0. Example: two matching records both carrying ("A", "1",
        /// "X") give one ECUObject. A triple ("A", "9", "Z") comes before ("B", "0", "Y"), because
        /// EcuBrand is compared first and EcuVersion only breaks ties.
        /// </summary>
        public List<ECUObject> GetECUList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType, string Fuel, string ModelYear, string Version,
                                          string EmissionStandardEuro, string EmissionStandardTier, string EngineManufacturer, string EngineModel, string EngineCode, Int32 cm3, Int32 cui, Int32 KW, Int32 PS,
                                          Int32 HP, Int32 Nm, Int32 Ftlb)
        {
            // Each case builds and runs its own query. The Where steps run lazily, record by
            // record, so a record that fails an early filter never reaches the later predicates. A
            // record that reaches a string predicate with that field null throws
            // NullReferenceException out of ToList, because Equals is called on the record's field
            // and not on the argument.
            switch (SelTab)
            {
                // Distinct works on anonymous-type value equality, so ECU strings that differ only
                // in case stay as separate entries. The order is by EcuBrand, then EcuVersion, then
                // ECUType. ToList runs the query at once, so later changes to RecordList do not
                // affect the returned list.
                case 0: return RecordList.Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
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
                                         .Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType })
                                         .Distinct().OrderBy(x => x.EcuBrand).ThenBy(x => x.EcuVersion).ThenBy(x => x.ECUType)
                                         .Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();

                // Equals("No") here uses the default ordinal, case-sensitive comparison, unlike
                // the scIgnore filters below. So only the exact text "No" is dropped, while "no"
                // or an empty string passes. Example: a record with KESSv2Protocol "No" and
                // KTAGProtocol "Yes" appears in tabs 0 and 2 but not in tab 1.
                case 1: return RecordList.Where(x => !x.KESSv2Protocol.Equals("No"))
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
                                         .Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType })
                                         .Distinct().OrderBy(x => x.EcuBrand).ThenBy(x => x.EcuVersion).ThenBy(x => x.ECUType)
                                         .Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();

                // Apart from the KTAGProtocol check, this query is the same as the one in case 0.
                // A change to the filters, the projection or the sort order must be made in all
                // three cases, or the tabs will list different ECUs for the same vehicle.
                case 2: return RecordList.Where(x => !x.KTAGProtocol.Equals("No"))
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
                                         .Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType })
                                         .Distinct().OrderBy(x => x.EcuBrand).ThenBy(x => x.EcuVersion).ThenBy(x => x.ECUType)
                                         .Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();

                // Any other SelTab, including negative values, returns null rather than an empty
                // list. Callers must check for null before iterating, while a valid tab with no
                // matching records returns an empty list.
                default: return null;
            }
        }
    }
}
