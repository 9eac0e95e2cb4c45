/*
 * Looks up the loader protocol entries for one fully specified vehicle and ECU in RecordList, with
 * SelTab choosing which records take part: all matches, only those whose KESSv2Protocol isn't
 * "No", or only those whose KTAGProtocol isn't "No". Each branch filters on the same vehicle,
 * engine, power and ECU criteria and reduces every match to its five KTAG columns. It then drops
 * duplicates and sorts before building KTagInfoObject items. The queries are deferred, so
 * RecordList is only read when ToList runs and the result reflects the records at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KSuiteTables
{
	public partial class KSuiteVehicleTable : KSuiteTables
	{
		/// <summary>
		/// Every string criterion is compared with scIgnore, and every numeric criterion must match
		/// exactly, so a record qualifies only if all twenty-four fields agree. Equals is called on
		/// the record's own field, so record string fields are expected to be non-null. No match,
		/// or an empty RecordList, yields an empty list rather than null.
		/// </summary>
		public List<KSuiteCommon.KTagInfoObject> GetLoaderPrtInfoList(
			int SelTab,
            string VehicleType,
            string Brand, 
            string Model,
            string ModelGeneration,
            string ModelCode,
            string ModelType,
            string Fuel,
            string ModelYear,
            string Version,
            string EmissionStandardEuro,
            string EmissionStandardTier,
            string EngineManufacturer,
            string EngineModel, 
            string EngineCode, 
            int cm3,
            int cui, 
			int KW, int PS, int HP, int Nm, int Ftlb,
			string ECUBrand, string ECUVersion, string ECUType)
		{
			// Only 0, 1 and 2 are handled; any other SelTab value reaches the default branch.
			switch (SelTab)
			{
				// Takes every record that meets the criteria, with no protocol exclusion.
				case 0:
					// The anonymous projection matters for Distinct below, which compares
					// anonymous objects by all five properties. Two records that differ only in
					// columns outside the projection, such as engine or ECU details, therefore
					// collapse into one entry.
					var matchingProtocols =
                        (from x in RecordList where x.VehicleType.Equals(VehicleType, scIgnore) &&
                                                    x.Brand.Equals(Brand, scIgnore) &&
                                                    x.Model.Equals(Model, scIgnore) &&
                                                    x.ModelGeneration.Equals(ModelGeneration, scIgnore) &&
                                                    x.ModelCode.Equals(ModelCode, scIgnore) &&
                                                    x.ModelType.Equals(ModelType, scIgnore) &&
                                                    x.Fuel.Equals(Fuel, scIgnore) &&
                                                    x.ModelYear.Equals(ModelYear, scIgnore) &&
                                                    x.Version.Equals(Version, scIgnore) &&
                                                    x.EmissionStandardEuro.Equals(EmissionStandardEuro, scIgnore) &&
                                                    x.EmissionStandardTier.Equals(EmissionStandardTier, scIgnore) &&
                                                    x.EngineManufacturer.Equals(EngineManufacturer, scIgnore) &&
                                                    x.EngineModel.Equals(EngineModel, scIgnore) &&
                                                    x.EngineCode.Equals(EngineCode, scIgnore) &&
                                                    x.cm3 == cm3 &&
                                                    x.cui == cui &&
                                                    x.KW == KW &&
                                                    x.PS == PS &&
                                                    x.HP == HP &&
                                                    x.Nm == Nm &&
                                                    x.ftlb == Ftlb &&
                                                    x.EcuBrand.Equals(ECUBrand, scIgnore) &&
                                                    x.EcuVersion.Equals(ECUVersion, scIgnore) &&
                                                    x.ECUType.Equals(ECUType, scIgnore)
                         select new
                         {
                             // These five values are the only data carried into the result; adding
                             // or removing one here changes what counts as a duplicate.
                             x.KTAGGroup,
                             x.KTAGProtocol,
                             x.KTAGComingSoon,
                             x.Enabled,
                             x.EnabledIconName,
                         });

					// Distinct runs before sorting, so duplicate removal does not depend on order.
					matchingProtocols = matchingProtocols.Distinct().OrderBy(x => x.KTAGGroup);
					// The second OrderBy replaces the first as the primary key. Because LINQ to
					// Objects sorting is stable, the group order survives only as a tie-breaker.
					// For example, (A,2), (B,1), (A,1) become (A,2), (A,1), (B,1) after the group
					// sort and then (A,1), (B,1), (A,2) after the protocol sort.
					matchingProtocols = matchingProtocols.OrderBy(x => x.KTAGProtocol);

					// ToList forces the whole deferred query at this point and copies the
					// projected values into new KTagInfoObject instances in sorted order.
					return matchingProtocols.Select(x => new KSuiteCommon.KTagInfoObject(x.KTAGGroup, x.KTAGProtocol, x.KTAGComingSoon, x.Enabled, x.EnabledIconName)).ToList();


				// Takes the same matches as case 0, minus records whose KESSv2Protocol is exactly
				// "No". That check uses the default ordinal Equals, so "no" or "NO" is not
				// excluded.
				case 1:
					// The KESSv2Protocol filter is applied first, but it only narrows the record
					// set; the projected columns are still the KTAG ones.
					return (from x in RecordList 
								where !x.KESSv2Protocol.Equals("No") &&
                                    x.VehicleType.Equals(VehicleType, scIgnore) &&
                                    x.Brand.Equals(Brand, scIgnore) &&
                                    x.Model.Equals(Model, scIgnore) &&
                                    x.ModelGeneration.Equals(ModelGeneration, scIgnore) &&
                                    x.ModelCode.Equals(ModelCode, scIgnore) &&
                                    x.ModelType.Equals(ModelType, scIgnore) &&
                                    x.Fuel.Equals(Fuel, scIgnore) &&
                                    x.ModelYear.Equals(ModelYear, scIgnore) &&
                                    x.Version.Equals(Version, scIgnore) &&
                                    x.EmissionStandardEuro.Equals(EmissionStandardEuro, scIgnore) &&
                                    x.EmissionStandardTier.Equals(EmissionStandardTier, scIgnore) &&
                                    x.EngineManufacturer.Equals(EngineManufacturer, scIgnore) &&
                                    x.EngineModel.Equals(EngineModel, scIgnore) &&
                                    x.EngineCode.Equals(EngineCode, scIgnore) &&
                                    x.cm3 == cm3 &&
                                    x.cui == cui &&
                                    x.KW == KW &&
                                    x.PS == PS &&
                                    x.HP == HP &&
                                    x.Nm == Nm &&
                                    x.ftlb == Ftlb &&
                                    x.EcuBrand.Equals(ECUBrand, scIgnore) &&
                                    x.EcuVersion.Equals(ECUVersion, scIgnore) &&
                                    x.ECUType.Equals(ECUType, scIgnore)
								select new 
								{
                                    // The projection, Distinct and sort chain below match case 0,
                                    // so the ordering rule and the duplicate rule described there
                                    // hold here too.
                                    x.KTAGGroup,
                                    x.KTAGProtocol,
                                    x.KTAGComingSoon,
                                    x.Enabled,
                                    x.EnabledIconName,
								})
						.Distinct()
						.OrderBy(x => x.KTAGGroup)
                               .OrderBy(x => x.KTAGProtocol)
                                    .Select(x => new KSuiteCommon.KTagInfoObject(x.KTAGGroup, x.KTAGProtocol, x.KTAGComingSoon, x.Enabled, x.EnabledIconName)).ToList();

				// Takes the same matches as case 0, minus records whose KTAGProtocol is exactly
				// "No", compared ordinally and case-sensitively.
				case 2:
					// Because excluded records have KTAGProtocol "No", no returned item carries
					// that protocol value, unlike cases 0 and 1.
					return (from x in RecordList 
								where !x.KTAGProtocol.Equals("No") &&
                                    x.VehicleType.Equals(VehicleType, scIgnore) &&
                                    x.Brand.Equals(Brand, scIgnore) &&
                                    x.Model.Equals(Model, scIgnore) &&
                                    x.ModelGeneration.Equals(ModelGeneration, scIgnore) &&
                                    x.ModelCode.Equals(ModelCode, scIgnore) &&
                                    x.ModelType.Equals(ModelType, scIgnore) &&
                                    x.Fuel.Equals(Fuel, scIgnore) &&
                                    x.ModelYear.Equals(ModelYear, scIgnore) &&
                                    x.Version.Equals(Version, scIgnore) &&
                                    x.EmissionStandardEuro.Equals(EmissionStandardEuro, scIgnore) &&
                                    x.EmissionStandardTier.Equals(EmissionStandardTier, scIgnore) &&
                                    x.EngineManufacturer.Equals(EngineManufacturer, scIgnore) &&
                                    x.EngineModel.Equals(EngineModel, scIgnore) &&
                                    x.EngineCode.Equals(EngineCode, scIgnore) &&
                                    x.cm3 == cm3 &&
                                    x.cui == cui &&
                                    x.KW == KW &&
                                    x.PS == PS &&
                                    x.HP == HP &&
                                    x.Nm == Nm &&
                                    x.ftlb == Ftlb &&
                                    x.EcuBrand.Equals(ECUBrand, scIgnore) &&
                                    x.EcuVersion.Equals(ECUVersion, scIgnore) &&
                                    x.ECUType.Equals(ECUType, scIgnore)
								select new 
                                {
                                    // Same five columns as the other branches, so duplicates
                                    // collapse and sorting works the same way.
                                    x.KTAGGroup,
                                    x.KTAGProtocol,
                                    x.KTAGComingSoon,
                                    x.Enabled,
                                    x.EnabledIconName,
								})
						.Distinct()
						.OrderBy(x => x.KTAGGroup)
                               .OrderBy(x => x.KTAGProtocol)
                                    .Select(x => new KSuiteCommon.KTagInfoObject(x.KTAGGroup, x.KTAGProtocol, x.KTAGComingSoon, x.Enabled, x.EnabledIconName)).ToList();

				// Callers must check for null when SelTab can fall outside 0 to 2, since an empty
				// match in the handled cases returns an empty list instead.
				default:
					return null;
			}


		}
    }

}
