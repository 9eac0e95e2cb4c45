/*
 * Returns the distinct engines, as manufacturer, model and code, of the records in RecordList that
 * match a full set of vehicle fields, sorted for display. SelTab picks one of three pipelines that
 * differ only in an optional first filter on KESSv2Protocol or KTAGProtocol. Each pipeline
 * filters, projects to a three-value anonymous type, removes duplicates, sorts, builds
 * EngineObject instances and copies them into a new list. RecordList is only read here, and the
 * query runs when ToList is called. Callers must handle both an empty list for no matches and null
 * for an unknown SelTab.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using KSuiteCommon;

#endregion

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// Every string argument must equal its record field for that record to count, so a caller
        /// has to supply the complete vehicle selection. For example, say four records match: three
        /// with engine values (A, M, C) and one with (A, M, D). Distinct collapses the three into
        /// one, and the list holds two EngineObjects, (A, M, C) followed by (A, M, D).
        /// </summary>
        public List<EngineObject> GetEngineList(int SelTab, 
                                                string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType,
                                                string Fuel, string ModelYear, string Version, string EmissionStandardEuro, string EmissionStandardTier)
        {
            // Only the values 0, 1 and 2 are handled. Cases 1 and 2 add a protocol filter in front
            // of the same field match and projection that case 0 uses.
            switch (SelTab)
            {
                // A record matches only when all eleven fields equal the arguments under scIgnore.
                // Equals is called on the record's field, so a null field there throws. No field
                // acts as a wildcard. Distinct compares the anonymous type by the values of all
                // three members, so each manufacturer, model and code combination appears once.
                // The result is ordered by EngineManufacturer, then EngineModel, then EngineCode.
                // When nothing matches, the result is an empty list, not null.
                case 0: { return RecordList.Where(x => { return (x.VehicleType.Equals(VehicleType,scIgnore) 
                                                        &&  x.Brand.Equals(Brand,scIgnore))
                                                        &&  x.Model.Equals(Model,scIgnore) 
                                                        &&  x.ModelGeneration.Equals(ModelGeneration,scIgnore)
                                                        &&  x.ModelCode.Equals(ModelCode,scIgnore)
                                                        &&  x.ModelType.Equals(ModelType,scIgnore)
                                                        &&  x.Fuel.Equals(Fuel,scIgnore)
                                                        &&  x.ModelYear.Equals(ModelYear,scIgnore)
                                                        &&  x.Version.Equals(Version,scIgnore) 
                                                        &&  x.EmissionStandardEuro.Equals(EmissionStandardEuro,scIgnore)
                                                        &&  x.EmissionStandardTier.Equals(EmissionStandardTier,scIgnore);

                                            }).Select(x => new { EngineManufacturer = x.EngineManufacturer, EngineModel = x.EngineModel, EngineCode = x.EngineCode})
                                            .Distinct()
                                            .OrderBy(x => x.EngineManufacturer)
                                            .ThenBy(x => x.EngineModel)
                                            .ThenBy(x => x.EngineCode)
                                            .Select(x => new EngineObject(x.EngineManufacturer,x.EngineModel,x.EngineCode))
                                            .ToList();
                                }
                case 1: {
                    // The first Where runs before the field match for each record. A record whose
                    // KESSv2Protocol is null therefore throws, even if its other fields would not
                    // match. The comparison with "No" uses the plain string Equals, which is
                    // ordinal and case-sensitive, unlike the field match. Only the exact value
                    // "No" removes a record, so "no" or "NO" is kept. After this filter, the
                    // matching, Distinct and ordering work exactly as in case 0.
                    return RecordList.Where(x => { return !x.KESSv2Protocol.Equals("No"); }).Where(x => { return (x.VehicleType.Equals(VehicleType,scIgnore) 
                                                        &&  x.Brand.Equals(Brand,scIgnore))
                                                        &&  x.Model.Equals(Model,scIgnore) 
                                                        &&  x.ModelGeneration.Equals(ModelGeneration,scIgnore)
                                                        &&  x.ModelCode.Equals(ModelCode,scIgnore)
                                                        &&  x.ModelType.Equals(ModelType,scIgnore)
                                                        &&  x.Fuel.Equals(Fuel,scIgnore)
                                                        &&  x.ModelYear.Equals(ModelYear,scIgnore)
                                                        &&  x.Version.Equals(Version,scIgnore) 
                                                        &&  x.EmissionStandardEuro.Equals(EmissionStandardEuro,scIgnore)
                                                        &&  x.EmissionStandardTier.Equals(EmissionStandardTier,scIgnore);

                                            }).Select(x => new { EngineManufacturer = x.EngineManufacturer, EngineModel = x.EngineModel, EngineCode = x.EngineCode})
                                            .Distinct()
                                            .OrderBy(x => x.EngineManufacturer)
                                            .ThenBy(x => x.EngineModel)
                                            .ThenBy(x => x.EngineCode)
                                            .Select(x => new EngineObject(x.EngineManufacturer,x.EngineModel,x.EngineCode))
                                            .ToList();
                    }
                case 2: {
                    // This is the same as case 1, but the excluding field is KTAGProtocol. A null
                    // KTAGProtocol throws, and only the exact, case-sensitive value "No" removes
                    // the record.
                    return RecordList.Where(x => { return !x.KTAGProtocol.Equals("No"); }).Where(x => { return (x.VehicleType.Equals(VehicleType,scIgnore) 
                                                        &&  x.Brand.Equals(Brand,scIgnore))
                                                        &&  x.Model.Equals(Model,scIgnore) 
                                                        &&  x.ModelGeneration.Equals(ModelGeneration,scIgnore)
                                                        &&  x.ModelCode.Equals(ModelCode,scIgnore)
                                                        &&  x.ModelType.Equals(ModelType,scIgnore)
                                                        &&  x.Fuel.Equals(Fuel,scIgnore)
                                                        &&  x.ModelYear.Equals(ModelYear,scIgnore)
                                                        &&  x.Version.Equals(Version,scIgnore) 
                                                        &&  x.EmissionStandardEuro.Equals(EmissionStandardEuro,scIgnore)
                                                        &&  x.EmissionStandardTier.Equals(EmissionStandardTier,scIgnore);

                                            }).Select(x => new { EngineManufacturer = x.EngineManufacturer, EngineModel = x.EngineModel, EngineCode = x.EngineCode})
                                            .Distinct()
                                            .OrderBy(x => x.EngineManufacturer)
                                            .ThenBy(x => x.EngineModel)
                                            .ThenBy(x => x.EngineCode)
                                            .Select(x => new EngineObject(x.EngineManufacturer,x.EngineModel,x.EngineCode))
                                            .ToList();
                    }
                // Any other SelTab value returns null rather than an empty list, so null means an
                // unhandled tab and not "no engines found".
                default:
                    return null;
            }
        }
    }
}
