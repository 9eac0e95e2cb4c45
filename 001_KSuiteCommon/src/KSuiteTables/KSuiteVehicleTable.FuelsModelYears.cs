/*
 * Answers step-by-step lookups over the vehicle records in RecordList: GetFuelList returns the
 * distinct fuels for one exact vehicle selection, and GetModelYearList returns the distinct model
 * years once a fuel is also chosen. Both compare every text filter using scIgnore and let SelTab
 * choose the record pool. SelTab 0 takes all records, 1 takes only those whose KESSv2Protocol is
 * not "No", and 2 takes only those whose KTAGProtocol is not "No". A fuel from the first list is
 * the natural input to the second, which then returns years for a subset of the records the first
 * scanned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable: KSuiteTables
    {
        /// <summary>
        /// A record is kept only if all six filters match it. A null filter never equals a record
        /// value, so it gives an empty list rather than null.
        /// </summary>
        public List<string> GetFuelList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType)
        {
            switch (SelTab)
            {
                // Example: three matching records with fuels Diesel, Diesel and Petrol give the
                // list Diesel, Petrol after Distinct.
                case 0:
                    return (from x in RecordList where x.VehicleType.Equals(VehicleType, scIgnore) 
                                                          where x.Brand.Equals(Brand, scIgnore) 
                                                          where x.Model.Equals(Model, scIgnore)
                                                          where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                                                          where x.ModelCode.Equals(ModelCode, scIgnore)
                                                          where x.ModelType.Equals(ModelType, scIgnore)
                                    select x.Fuel).Distinct().ToList();
                // The "No" check uses the default ordinal Equals, not scIgnore, so only that exact
                // spelling excludes a record. In the example above, setting the Petrol record's
                // KESSv2Protocol to "No" leaves only Diesel.
                case 1:
                    return (from x in RecordList
                                    where !x.KESSv2Protocol.Equals("No")
                                    where x.VehicleType.Equals(VehicleType, scIgnore)
                                    where x.Brand.Equals(Brand, scIgnore)
                                    where x.Model.Equals(Model, scIgnore)
                                    where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                                    where x.ModelCode.Equals(ModelCode, scIgnore)
                                    where x.ModelType.Equals(ModelType, scIgnore)
                                    select x.Fuel).Distinct().ToList();
                // Filters the same way as case 1 but keys on KTAGProtocol, so a record can appear
                // under one tab and not the other.
                case 2:
                    return (from x in RecordList
                                     where !x.KTAGProtocol.Equals("No")
                                     where x.VehicleType.Equals(VehicleType, scIgnore)
                                     where x.Brand.Equals(Brand, scIgnore)
                                     where x.Model.Equals(Model, scIgnore)
                                     where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                                     where x.ModelCode.Equals(ModelCode, scIgnore)
                                     where x.ModelType.Equals(ModelType, scIgnore)
                                     select x.Fuel).Distinct().ToList();
                // Any SelTab outside 0 to 2 returns null instead of an empty list, so callers must
                // check for null separately from no matches.
                default:
                    return null;
            }   
        }
        /// <summary>
        /// Uses the same SelTab pools and six filters as GetFuelList, adds an exact Fuel match,
        /// then removes duplicate ModelYear strings.
        /// </summary>
        public List<string> GetModelYearList(int SelTab, string VehicleType, string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType, string Fuel)
        {
            switch (SelTab)
            {
                case 0:
                    return (from x in RecordList where x.VehicleType.Equals(VehicleType, scIgnore)
                                                          where x.Brand.Equals(Brand, scIgnore)
                                                          where x.Model.Equals(Model, scIgnore)
                                                          where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                                                          where x.ModelCode.Equals(ModelCode, scIgnore)
                                                          where x.ModelType.Equals(ModelType, scIgnore)
                                                          where x.Fuel.Equals(Fuel, scIgnore)
                                    select x.ModelYear).Distinct().ToList();
                case 1:
                    return (from x in RecordList
                            where !x.KESSv2Protocol.Equals("No")
                            where x.VehicleType.Equals(VehicleType, scIgnore)
                            where x.Brand.Equals(Brand, scIgnore)
                            where x.Model.Equals(Model, scIgnore)
                            where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                            where x.ModelCode.Equals(ModelCode, scIgnore)
                            where x.ModelType.Equals(ModelType, scIgnore)
                            where x.Fuel.Equals(Fuel, scIgnore)
                            select x.ModelYear).Distinct().ToList();
                case 2:
                    return (from x in RecordList
                             where !x.KTAGProtocol.Equals("No")
                             where x.VehicleType.Equals(VehicleType, scIgnore)
                             where x.Brand.Equals(Brand, scIgnore)
                             where x.Model.Equals(Model, scIgnore)
                             where x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                             where x.ModelCode.Equals(ModelCode, scIgnore)
                             where x.ModelType.Equals(ModelType, scIgnore)
                             where x.Fuel.Equals(Fuel, scIgnore)
                             select x.ModelYear).Distinct().ToList();
                // As in GetFuelList, an unknown SelTab gives null rather than an empty list.
                default:
                    return null;
            }
        }
    }
}
