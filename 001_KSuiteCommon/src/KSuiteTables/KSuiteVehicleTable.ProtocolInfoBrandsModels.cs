/*
 * Answers lookup queries over the vehicle records in RecordList, narrowing them step by step for a
 * selection flow: brands for a vehicle type, then models for a brand, then protocol details for a
 * given ECU brand, version and type. Each query drops rows whose KESSv2Protocol or KTAGProtocol
 * column holds "No", where that tool applies. It then filters with chained Where calls, projects
 * the columns it needs into an anonymous type, and removes duplicates with Distinct. The methods
 * share no state beyond RecordList and scIgnore, so they can be called in any order.
 */
namespace KSuiteTables
{
    using KSuiteCommon;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// Returns one KessV2InfoObject per distinct combination of the eight projected columns.
        /// Distinct compares anonymous types by all their fields, so rows that differ only in
        /// unprojected columns collapse into one entry. The result is sorted by KESSv2Protocol.
        /// </summary>
        public List<KessV2InfoObject> GetKessPrtInfoListForProtocol(string VehicleType, string EcuType, string Brand, string EcuBrand, string EcuVersion)
        {
            // "PATCH" is matched exactly and case-sensitively. In that case ECUType is not
            // filtered at all; instead a row must have Kessv2Unlock or Kessv2UnlockWithKTag set.
            if (EcuType.Equals("PATCH"))
            {
                return (from x in (from x in this.RecordList
                    where !x.KESSv2Protocol.Equals("No")
                    select x).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where<s_VehicleData>(x => x.Kessv2Unlock || x.Kessv2UnlockWithKTag).Where<s_VehicleData>(x => x.Brand.Equals(Brand)).Where<s_VehicleData>(x => x.EcuBrand.Equals(EcuBrand)).Where<s_VehicleData>(x => x.EcuVersion.Equals(EcuVersion))
                    select new { x.KESSv2Protocol, x.KESSv2ComingSoon, x.Enabled, x.EnabledIconName, x.Kessv2Read, x.Kessv2Unlock, x.Kessv2UnlockWithKTag, x.KTAGProtocolForUnlock }).Distinct().OrderBy(x => x.KESSv2Protocol).Select(x => new KessV2InfoObject(x.KESSv2Protocol, x.KESSv2ComingSoon, x.Enabled, x.EnabledIconName, x.Kessv2Read, x.Kessv2Unlock, x.Kessv2UnlockWithKTag, x.KTAGProtocolForUnlock)).ToList<KessV2InfoObject>();
            }
            // Only VehicleType is compared with scIgnore; Brand, EcuBrand, EcuVersion and ECUType
            // use plain Equals. If any of these record fields is null, the call throws
            // NullReferenceException.
            return (from x in (from x in this.RecordList
                where !x.KESSv2Protocol.Equals("No")
                select x).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where<s_VehicleData>(x => x.ECUType.Equals(EcuType)).Where<s_VehicleData>(x => x.Brand.Equals(Brand)).Where<s_VehicleData>(x => x.EcuBrand.Equals(EcuBrand)).Where<s_VehicleData>(x => x.EcuVersion.Equals(EcuVersion))
                select new { x.KESSv2Protocol, x.KESSv2ComingSoon, x.Enabled, x.EnabledIconName, x.Kessv2Read, x.Kessv2Unlock, x.Kessv2UnlockWithKTag, x.KTAGProtocolForUnlock }).Distinct().OrderBy(x => x.KESSv2Protocol).Select(x => new KessV2InfoObject(x.KESSv2Protocol, x.KESSv2ComingSoon, x.Enabled, x.EnabledIconName, x.Kessv2Read, x.Kessv2Unlock, x.Kessv2UnlockWithKTag, x.KTAGProtocolForUnlock)).ToList<KessV2InfoObject>();
        }

        /// <summary>
        /// Returns the distinct KTAG protocol names, with no sorting applied. Group and Brand are
        /// compared with scIgnore, while the ECU fields must match exactly.
        /// </summary>
        public List<string> GetLoaderPrtListForProtocol(string Group, string Brand, string EcuBrand, string EcuVersion, string EcuType)
        {
            return (from x in (from x in this.RecordList
                where !x.KTAGProtocol.Equals("No")
                select x).Where<s_VehicleData>(x => x.KTAGGroup.Equals(Group, scIgnore)).Where<s_VehicleData>(x => x.Brand.Equals(Brand, scIgnore)).Where<s_VehicleData>(x => x.EcuBrand.Equals(EcuBrand)).Where<s_VehicleData>(x => x.EcuVersion.Equals(EcuVersion)).Where<s_VehicleData>(x => x.ECUType.Equals(EcuType))
                select x.KTAGProtocol.ToString()).Distinct<string>().ToList<string>();
        }

        /// <summary>
        /// Unlike GetLoaderPrtListForProtocol, this method takes no group filter, so the same
        /// protocol can appear once for each KTAGGroup it belongs to.
        /// </summary>
        public List<KTagInfoObject> GetLoaderPrtInfoListForProtocol(string Brand, string EcuBrand, string EcuVersion, string EcuType)
        {
            // The second OrderBy re-sorts the whole sequence, so the final order is by
            // KTAGProtocol. Because OrderBy is stable, entries with the same protocol stay ordered
            // by KTAGGroup.
            return (from x in (from x in this.RecordList
                where !x.KTAGProtocol.Equals("No")
                select x).Where<s_VehicleData>(x => x.Brand.Equals(Brand, scIgnore)).Where<s_VehicleData>(x => x.EcuBrand.Equals(EcuBrand)).Where<s_VehicleData>(x => x.EcuVersion.Equals(EcuVersion)).Where<s_VehicleData>(x => x.ECUType.Equals(EcuType))
                select new { x.KTAGGroup, x.KTAGProtocol, x.KTAGComingSoon, x.Enabled, x.EnabledIconName }).Distinct().OrderBy(x => x.KTAGGroup).OrderBy(x => x.KTAGProtocol).Select(x => new KTagInfoObject(x.KTAGGroup, x.KTAGProtocol, x.KTAGComingSoon, x.Enabled, x.EnabledIconName)).ToList<KTagInfoObject>();
        }

        /// <summary>
        /// SelTab chooses which rows count: 0 means all rows of the vehicle type, 1 means only rows
        /// with a KESSv2 protocol, and 2 means only rows with a KTAG protocol. Brands come back
        /// unsorted.
        /// </summary>
        public List<string> GetBrandList(int SelTab, string VehicleType)
        {
            switch (SelTab)
            {
                case 0:
                    return (from x in this.RecordList.Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore))
                            select x.Brand).Distinct<string>().ToList<string>();

                case 1:
                    return (from x in RecordList.Where<s_VehicleData>(x => !x.KESSv2Protocol.Equals("No")).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore))
                            select x.Brand).Distinct<string>().ToList<string>();

                case 2:
                    return (from x in this.RecordList.Where<s_VehicleData>(x => !x.KTAGProtocol.Equals("No")).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore))
                            select x.Brand).Distinct<string>().ToList<string>();
            }
            // Any other SelTab value returns null rather than an empty list, so callers must check
            // for it.
            return null;
        }

        /// <summary>
        /// Uses the same SelTab meaning as GetBrandList, but also requires the brand to match with
        /// scIgnore.
        /// </summary>
        public List<ModelObject> GetModelList(int SelTab, string VehicleType, string Brand)
        {
            switch (SelTab)
            {
                case 0:
                    // Chained OrderBy calls are stable, so the last key sorts first: the effective
                    // order is Model, then ModelGeneration, then ModelCode, then ModelType. For
                    // example, ("A","2","x") sorts before ("B","1","y") because Model is compared
                    // first.
                    return (from x in this.RecordList.Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where<s_VehicleData>(x => x.Brand.Equals(Brand, scIgnore))
                            select new { x.Model, x.ModelGeneration, x.ModelCode, x.ModelType }).Distinct().OrderBy(x => x.ModelType).OrderBy(x => x.ModelCode).OrderBy(x => x.ModelGeneration).OrderBy(x => x.Model).Select(x => new ModelObject(x.Model, x.ModelGeneration, x.ModelCode, x.ModelType)).ToList<ModelObject>();

                case 1:
                    return (from x in this.RecordList.Where<s_VehicleData>(x => !x.KESSv2Protocol.Equals("No")).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where<s_VehicleData>(x => x.Brand.Equals(Brand, scIgnore))
                            select new { x.Model, x.ModelGeneration, x.ModelCode, x.ModelType }).Distinct().OrderBy(x => x.ModelType).OrderBy(x => x.ModelCode).OrderBy(x => x.ModelGeneration).OrderBy(x => x.Model).Select(x => new ModelObject(x.Model, x.ModelGeneration, x.ModelCode, x.ModelType)).ToList<ModelObject>();

                case 2:
                    return (from x in this.RecordList.Where<s_VehicleData>(x => !x.KTAGProtocol.Equals("No")).Where<s_VehicleData>(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where<s_VehicleData>(x => x.Brand.Equals(Brand, scIgnore))
                            select new { x.Model, x.ModelGeneration, x.ModelCode, x.ModelType }).Distinct().OrderBy(x => x.ModelType).OrderBy(x => x.ModelCode).OrderBy(x => x.ModelGeneration).OrderBy(x => x.Model).Select(x => new ModelObject(x.Model, x.ModelGeneration, x.ModelCode, x.ModelType)).ToList<ModelObject>();
            }
            // As in GetBrandList, an unrecognised tab value yields null.
            return null;
        }
    }
}
