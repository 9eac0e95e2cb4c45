/*
 * Lists the distinct version entries for one fully specified vehicle, with the tab index choosing
 * which records count. RecordList is filtered on eight descriptive fields, after an optional first
 * step that drops records whose protocol column reads "No". Each match is then reduced to its
 * version and emission standards, duplicates are removed, and each remaining triple becomes a
 * VersionObject.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using KSuiteCommon;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// Each text argument must match its field under the scIgnore comparison. A null argument
        /// matches no record, because string.Equals returns false for a null value, so the result
        /// is an empty list.
        /// </summary>
        public List<VersionObject> GetVersionList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType, string Fuel, string ModelYear)
        {
            // Index 0 uses every matching record, 1 only those with a KESSv2 protocol and 2 only
            // those with a KTAG protocol. Any other index returns null rather than an empty list.
            switch (SelTab)
            {
                case 0:  
                    // Distinct compares all three projected values, so records that differ only in
                    // other fields give one entry. Each OrderBy re-sorts the whole sequence
                    // stably, so the last sort decides the order: by EmissionStandardTier, then
                    // EmissionStandardEuro, then Version. For example, (B, Euro5, Tier2) comes
                    // before (A, Euro6, Tier3).
                    return RecordList.Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
                                     .Where(x => x.Brand.Equals(Brand, scIgnore))
                                     .Where(x => x.Model.Equals(Model, scIgnore))
                                     .Where(x => x.ModelGeneration.Equals(ModelGeneration, scIgnore))
                                     .Where(x => x.ModelCode.Equals(ModelCode, scIgnore))
                                     .Where(x => x.ModelType.Equals(ModelType, scIgnore))
                                     .Where(x => x.Fuel.Equals(Fuel, scIgnore))
                                     .Where(x => x.ModelYear.Equals(ModelYear, scIgnore))  
                                     .Select(x => new { x.Version, x.EmissionStandardEuro, x.EmissionStandardTier })
                                     .Distinct().OrderBy(x => x.Version).OrderBy(x => x.EmissionStandardEuro).OrderBy(x => x.EmissionStandardTier).Select(x => new VersionObject(x.Version,x.EmissionStandardEuro,x.EmissionStandardTier)).ToList();
                    
                case 1:
                    // Only the exact, case-sensitive text "No" excludes a record here, unlike the
                    // scIgnore matches below.
                    return RecordList.Where(x => !x.KESSv2Protocol.Equals("No"))
                                     .Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
                                     .Where(x => x.Brand.Equals(Brand, scIgnore))
                                     .Where(x => x.Model.Equals(Model, scIgnore))
                                     .Where(x => x.ModelGeneration.Equals(ModelGeneration, scIgnore))
                                     .Where(x => x.ModelCode.Equals(ModelCode, scIgnore))
                                     .Where(x => x.ModelType.Equals(ModelType, scIgnore))
                                     .Where(x => x.Fuel.Equals(Fuel, scIgnore))
                                     .Where(x => x.ModelYear.Equals(ModelYear, scIgnore))
                                     .Select(x => new { x.Version, x.EmissionStandardEuro, x.EmissionStandardTier })
                                     .Distinct().OrderBy(x => x.Version).OrderBy(x => x.EmissionStandardEuro).OrderBy(x => x.EmissionStandardTier).Select(x => new VersionObject(x.Version, x.EmissionStandardEuro, x.EmissionStandardTier)).ToList();
                    
                case 2:
                    // The same steps as the KESSv2 case, but the exclusion reads KTAGProtocol.
                    return RecordList.Where(x => !x.KTAGProtocol.Equals("No"))
                                     .Where(x => x.VehicleType.Equals(VehicleType, scIgnore))
                                     .Where(x => x.Brand.Equals(Brand, scIgnore))
                                     .Where(x => x.Model.Equals(Model, scIgnore))
                                     .Where(x => x.ModelGeneration.Equals(ModelGeneration, scIgnore))
                                     .Where(x => x.ModelCode.Equals(ModelCode, scIgnore))
                                     .Where(x => x.ModelType.Equals(ModelType, scIgnore))
                                     .Where(x => x.Fuel.Equals(Fuel, scIgnore))
                                     .Where(x => x.ModelYear.Equals(ModelYear, scIgnore))
                                     .Select(x => new { x.Version, x.EmissionStandardEuro, x.EmissionStandardTier })
                                     .Distinct().OrderBy(x => x.Version).OrderBy(x => x.EmissionStandardEuro).OrderBy(x => x.EmissionStandardTier).Select(x => new VersionObject(x.Version, x.EmissionStandardEuro, x.EmissionStandardTier)).ToList();
                    
                default:
                    return null;
            }
        }
    }
}
