/*
 * Builds one SQL query over the VEHICLES table from the device, ECU, mode, vehicle and record-type
 * filters, and fills RecordList with one s_VehicleData per returned row. The lookup helpers after
 * LoadTable query only that in-memory RecordList and never the database, so LoadTable must run
 * first. They build the cascading picklists: brands, then ECUs for a brand, then protocol numbers.
 * Protocol columns are kept both as display strings, with "No" meaning zero, and as raw integers,
 * and most helpers filter on the "No" text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using KSuiteCommon;
using KSuiteService;
using log4net;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        #region Load Table
        /// <summary>
        /// Loads the table only when RecordList is empty or i_clearCache is true. Otherwise every
        /// filter argument is ignored and the earlier result stays in place. RecordType 0 reads
        /// full vehicle rows, 1 reads ECU-level rows, and any other value reads only the protocol
        /// columns.
        /// </summary>
        public int LoadTable(int VehicleId, int Device, int EcuType, int Mode, int RecordType, bool i_clearCache, string password)
        {
            String StrSqlQuery;
            String StrSqlQueryString;
            String StrSqlQuerySelect;
            String StrSqlQueryOrderby;
            String StrSqlQueryECU;
            String StrSqlQueryMode;
            String StrSqlQueryVehiclePart;
            String StrKessv2Read;
            BelriVik.BelriVik connection = default(BelriVik.BelriVik);
            s_VehicleData s_RecordValue = new s_VehicleData();

            // An empty query result leaves RecordList empty, so the next call reloads from the
            // database even without i_clearCache.
            if (RecordList.Count == 0 || i_clearCache == true)
            {
                connection = new BelriVik.BelriVik();
                connection.Open(DbDataPath,password);

                // VehicleType is indexed with VehicleId to get the stored key text, the same
                // lookup that VehicleTypeToDBKey uses.
                StrSqlQueryVehiclePart = (VehicleId == ID_ALL_VEHICLES ? String.Empty : "AND VEHICLETYPE = '" + VehicleType[VehicleId] + "'");
                StrSqlQueryString = "";

                // A device other than DEV_KESS or DEV_LOADER accepts rows that have either
                // protocol.
                if (Device == DEV_KESS)
                {
                    StrSqlQueryString = " KESSV2PROTOCOL > 0"; 
                }
                else if (Device == DEV_LOADER)
                {
                    StrSqlQueryString = " KTAGPROTOCOL > 0";
                }
                else
                {
                    StrSqlQueryString = " KTAGPROTOCOL > 0 OR KESSV2PROTOCOL > 0";
                }

                // The mode clause is used only for the loader with a non-zero Mode and is inserted
                // verbatim. First throws InvalidOperationException when no entry in KtagModes has
                // that Id.
                StrSqlQueryMode = ((Device == DEV_LOADER) && (Mode != 0) ? KtagModes.First(x => x.Id.Equals(Mode)).QueryCase : String.Empty);

                // Any EcuType other than ID_ALL_ECU and ID_ECM_ECU filters on 'TCM'.
                StrSqlQueryECU = (EcuType == ID_ALL_ECU ? String.Empty : " AND ECUTYPE = '" + (EcuType == ID_ECM_ECU ? "ECM" : "TCM") + "'");

                // The column set chosen here decides which fields the row loop below may read.
                if (RecordType == 0)
                {
                    StrSqlQuerySelect = "SELECT ID, VEHICLETYPE, ECUTYPE, BRAND, MODEL, MODELGENERATION, MODELCODE, MODELTYPE, MODELYEAR," + 
                    "VERSION, ENGINEMANUFACTURER, ENGINEMODEL, ENGINECODE, FUEL, EMISSIONSTANDARDEURO, EMISSIONSTANDARDTIER, CM3, CUI, KW, PS, HP, NM, FTLB, " + 
                    "ECUBRAND, ECUVERSION, KESSV2READ, KESSV2VR, KESSV2UNLOCK, KESSV2UNLOCKWITHKTAG, TRANSMISSIONTYPE, " +
                    "KESSV2PROTOCOL, KV2_COMING_SOON, KTAGGROUP, KTAGPROTOCOL, KTAGPROTOCOLFORUNLOCK, KTAG_COMING_SOON, KTAGECUCLONE ";
                    StrSqlQueryOrderby = "ORDER BY BRAND, MODEL, VERSION";
                }
                else if (RecordType == 1)
                {
                    // With DISTINCT over these columns, vehicles that differ only in model,
                    // version or engine data collapse into one row. ID is still selected, though,
                    // so rows collapse only if their IDs also match.
                    StrSqlQuerySelect = "SELECT DISTINCT ID, VEHICLETYPE, ECUTYPE, BRAND, ECUBRAND, ECUVERSION, " +
                        "KESSV2UNLOCK, KESSV2UNLOCKWITHKTAG, KESSV2PROTOCOL, KV2_COMING_SOON, KTAGGROUP, KTAGPROTOCOL, KTAGPROTOCOLFORUNLOCK, KTAG_COMING_SOON, KTAGECUCLONE ";
                    StrSqlQueryOrderby = "ORDER BY BRAND, MODEL, VERSION";
                }
                else
                {
                    // Only protocol columns are selected and there is no ORDER BY. The loop
                    // therefore must not read ID, Brand or the other vehicle fields for this
                    // record type.
                    StrSqlQuerySelect = "SELECT DISTINCT KESSV2PROTOCOL, KESSV2UNLOCK, KESSV2UNLOCKWITHKTAG, ECUTYPE, KTAGGROUP, KTAGPROTOCOL, KTAGPROTOCOLFORUNLOCK ";
                    StrSqlQueryOrderby = "";
                }

                // The device condition sits in parentheses so that its OR does not bind with the
                // ANDs that follow. For example, KESS with ECM and all vehicles gives "... FROM
                // VEHICLES WHERE ( KESSV2PROTOCOL > 0)   AND ECUTYPE = 'ECM' ORDER BY BRAND,
                // MODEL, VERSION".
                StrSqlQuery = string.Format(@"{0} FROM VEHICLES WHERE ({1}) {2} {3} {4} {5}", StrSqlQuerySelect, StrSqlQueryString, StrSqlQueryMode, StrSqlQueryVehiclePart, StrSqlQueryECU, StrSqlQueryOrderby);

                // RecordList is cleared only after the query has been issued. The old records are
                // then replaced by the rows read below.
                connection.queryExecuteReader(StrSqlQuery);

                //get records
                RecordList.Clear();

                while (connection.queryNextRow())
                {
                    // A new struct is made for each row so that no field left over from the
                    // previous row carries into this one.
                    s_RecordValue = new s_VehicleData();

                    // An empty group is stored as "No". GetAllPrtForKTagGroup("No") therefore
                    // returns the protocols of rows that have no group.
                    if (connection.queryGetString("KTAGGroup").Equals(""))
                    {
                        s_RecordValue.KTAGGroup = "No";
                    }
                    else
                    {
                        s_RecordValue.KTAGGroup = connection.queryGetString("KTAGGroup");
                    }

                    // Protocol 0 becomes "No" and 12 becomes "12". The helpers exclude rows by the
                    // "No" text, and KTAGProtocolInt keeps the number for numeric use.
                    if (connection.queryGetInteger("KTAGProtocol") == 0)
                    {
                        s_RecordValue.KTAGProtocol = "No";
                    }
                    else
                    {
                        s_RecordValue.KTAGProtocol = connection.queryGetInteger("KTAGProtocol").ToString();
                    }

                    s_RecordValue.KTAGProtocolInt = connection.queryGetInteger("KTAGProtocol");

                    // The unlock protocol is not mapped to "No", so zero is stored as "0".
                    s_RecordValue.KTAGProtocolForUnlock = connection.queryGetInteger("KTAGProtocolForUnlock").ToString();

                    if (connection.queryGetInteger("KESSv2Protocol") == 0)
                    {
                        s_RecordValue.KESSv2Protocol = "No";
                    }
                    else
                    {
                        s_RecordValue.KESSv2Protocol = connection.queryGetInteger("KESSv2Protocol").ToString();
                    }

                    s_RecordValue.KESSv2ProtocolInt = connection.queryGetInteger("KESSv2Protocol");
                    s_RecordValue.ECUType = connection.queryGetString("ECUType");
                    s_RecordValue.Kessv2Unlock = connection.queryGetBoolean("KESSv2Unlock");
                    s_RecordValue.Kessv2UnlockWithKTag = connection.queryGetBoolean("Kessv2UnlockWithKTAG");

                    // For RecordType 2 these columns are not in the result set. The fields below
                    // keep whatever a new s_VehicleData holds.
                    if (RecordType != 2)
                    {
                        s_RecordValue.ID = connection.queryGetInteger("ID");
                        s_RecordValue.VehicleType = connection.queryGetString("VehicleType").Trim();
                        s_RecordValue.Brand = connection.queryGetString("Brand").Trim();
                        s_RecordValue.EcuBrand = connection.queryGetString("EcuBrand").Trim();
                        s_RecordValue.EcuVersion = connection.queryGetString("EcuVersion").Trim();
                        // The flags become "Yes"/"No" display text instead of booleans.
                        s_RecordValue.KESSv2ComingSoon = connection.queryGetBoolean("KV2_COMING_SOON") ? "Yes" : "No";
                        s_RecordValue.KTAGComingSoon = connection.queryGetBoolean("KTAG_COMING_SOON") ? "Yes" : "No";
                        s_RecordValue.KTAGEcuClone = connection.queryGetBoolean("KTAGEcuClone") ? "Yes" : "No";

                        if (RecordType == 0)
                        {
                            s_RecordValue.Model = connection.queryGetString("Model").Trim();
                            s_RecordValue.ModelGeneration = connection.queryGetString("ModelGeneration").Trim();
                            s_RecordValue.ModelCode = connection.queryGetString("ModelCode").Trim();
                            s_RecordValue.ModelType = connection.queryGetString("ModelType").Trim();

                            // ModelDetails joins the non-empty model parts, padding each later
                            // part with spaces. Model "M1" and generation "G2" give "M1 G2 ",
                            // which the Trim below reduces to "M1 G2".
                            if (!string.IsNullOrEmpty(s_RecordValue.Model)) { s_RecordValue.ModelDetails += s_RecordValue.Model; };
                            if (!string.IsNullOrEmpty(s_RecordValue.ModelGeneration)) { s_RecordValue.ModelDetails += string.Format(" {0} ", s_RecordValue.ModelGeneration); };
                            if (!string.IsNullOrEmpty(s_RecordValue.ModelCode)) { s_RecordValue.ModelDetails += string.Format(" {0} ", s_RecordValue.ModelCode); };
                            if (!string.IsNullOrEmpty(s_RecordValue.ModelType)) { s_RecordValue.ModelDetails += string.Format(" {0} ", s_RecordValue.ModelType); };

                            s_RecordValue.ModelDetails = s_RecordValue.ModelDetails.Trim();

                            s_RecordValue.ModelYear = connection.queryGetString("ModelYear").Trim();
                            s_RecordValue.Version = connection.queryGetString("Version").Trim();
                            s_RecordValue.EngineManufacturer = connection.queryGetString("EngineManufacturer").Trim();
                            s_RecordValue.EngineModel = connection.queryGetString("EngineModel").Trim();
                            s_RecordValue.EngineCode = connection.queryGetString("EngineCode").Trim();
                            s_RecordValue.Fuel = connection.queryGetString("Fuel").Trim();
                            s_RecordValue.EmissionStandardEuro = connection.queryGetString("EmissionStandardEuro").Trim();
                            s_RecordValue.EmissionStandardTier = connection.queryGetString("EmissionStandardTier").Trim();
                            s_RecordValue.cm3 = connection.queryGetInteger("cm3");
                            s_RecordValue.cui = connection.queryGetInteger("cui");
                            s_RecordValue.KW = connection.queryGetInteger("KW");
                            s_RecordValue.PS = connection.queryGetInteger("PS");
                            s_RecordValue.HP = connection.queryGetInteger("HP");
                            s_RecordValue.Nm = connection.queryGetInteger("Nm");
                            s_RecordValue.ftlb = connection.queryGetInteger("ftlb");
                            s_RecordValue.TransmissionType = connection.queryGetString("TransmissionType").Trim();

                            StrKessv2Read = "";
                            // The two flags give four labels: both true gives "Yes & VR", only
                            // Read gives "Yes", only VR gives "VR", and neither gives "No".
                            if ((connection.queryGetBoolean("KESSv2Read") == true) && (connection.queryGetBoolean("KESSv2VR") == true))
                            {
                                StrKessv2Read = "Yes & VR";
                            }
                            else if ( connection.queryGetBoolean("KESSv2Read") == true )
                            {
                                StrKessv2Read = "Yes";
                            }
                            else if ( connection.queryGetBoolean("KESSv2VR") == true )
                            {
                                StrKessv2Read = "VR";
                            }
                            else
                            {
                                StrKessv2Read = "No";
                            }
                            s_RecordValue.Kessv2Read = StrKessv2Read;
                        }
                    }
                    RecordList.Add(s_RecordValue);
                }
                // The reader is finalized before the connection is closed, and Close is called
                // only while isDBOpen reports the database open.
                connection.queryFinalize();
                if (connection.isDBOpen()) { connection.Close(); }
            }
            // Every path returns 0, including the cached path that skips the database.
            return 0;
        }
        #endregion

        #region Table Helpers
        public string VehicleTypeToDBKey(int Type)
        {
            return VehicleType[Type];
        }

        public List<string> GetAllPrtForKTagGroup(string Group)
        {
            // Matches the stored display text exactly. The returned protocol strings can include
            // "No" for rows with KTAG protocol 0.
            return RecordList.Where(x => x.KTAGGroup.Equals(Group)).Select(x => x.KTAGProtocol).ToList();
        }

        public List<string> GetAllPrtForProtocolType(string Type)
        {
            // "PATCH" is a special value that selects rows able to unlock through either KESS flag
            // instead of matching ECUType.
            if (Type.Equals("PATCH"))
            {
                return RecordList.Where(x => x.Kessv2Unlock == true || x.Kessv2UnlockWithKTag == true).Select(x => x.KESSv2Protocol).ToList();
            }
            else
            {
                return RecordList.Where(x => x.ECUType.Equals(Type)).Select(x => x.KESSv2Protocol).ToList();
            }
        }

        public List<string> GetKessBrandListForProtocol(string VehicleType, string EcuType)//Vehicle Brand list 
        {
            if (EcuType.Equals("PATCH"))
            {
                // Rows with KESS protocol "No" are dropped first, so rows loaded only for the
                // loader never supply a brand. VehicleType uses the scIgnore comparison, and
                // Distinct removes repeated brands.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.Kessv2Unlock == true || x.Kessv2UnlockWithKTag == true).Select(x => x.Brand).Distinct().ToList();
            }
            else
            {
                // ECUType must equal EcuType exactly, as in the other lookups.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.ECUType.Equals(EcuType)).Select(x => x.Brand).Distinct().ToList();
            }
        }

        public List<string> GetLoaderBrandListForProtocol(string Group)
        {
            // Only the group uses the scIgnore comparison, and rows without a KTAG protocol are
            // skipped.
            return RecordList.Where(x => !x.KTAGProtocol.Equals("No")).Where(x => x.KTAGGroup.Equals(Group, scIgnore)).Select(x => x.Brand).Distinct().ToList();
        }

        public List<string> GetLoaderBrandListForLoaderProtocol()
        {
            // Same as above but across all groups, giving every brand that has any KTAG protocol.
            return RecordList.Where(x => !x.KTAGProtocol.Equals("No")).Select(x => x.Brand).Distinct().ToList();
        }

        public List<ECUObject> GetKessECUListForProtocol(string VehicleType, string EcuType, string Brand)//ECU list for PATCH or FLASH 
        {
            if (EcuType.Equals("PATCH"))
            {
                // OrderBy is stable and each call re-sorts the whole sequence. The result is
                // ordered by EcuBrand, with ties kept in EcuVersion order.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.Kessv2Unlock == true || x.Kessv2UnlockWithKTag == true).Where(x => x.Brand.Equals(Brand)).Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType }).Distinct().OrderBy(x => x.EcuVersion).OrderBy(x => x.EcuBrand).Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();
            }
            else
            {
                // Distinct on the anonymous type compares all three fields by value.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.ECUType.Equals(EcuType)).Where(x => x.Brand.Equals(Brand)).Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType }).Distinct().OrderBy(x => x.EcuVersion).OrderBy(x => x.EcuBrand).Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();
            }
        }

        public List<ECUObject> GetLoaderECUListForProtocol(string Group, string Brand)//ECU list for ECU LOADER 
        {
            // The three stable sorts leave the list ordered by ECUType first, then EcuBrand, then
            // EcuVersion. Brand here uses the scIgnore comparison, unlike the KESS lookups.
            return RecordList.Where(x => !x.KTAGProtocol.Equals("No")).Where(x => x.KTAGGroup.Equals(Group, scIgnore)).Where(x => x.Brand.Equals(Brand, scIgnore)).Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType }).Distinct().OrderBy(x => x.EcuVersion).OrderBy(x => x.EcuBrand).OrderBy(x => x.ECUType).Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();
        }

        public List<ECUObject> GetLoaderECUListForLoaderProtocol(string Brand)//ECU list for ECU LOADER 
        {
            // Same ordering and distinct ECU triples as above, but across every KTAG group of the
            // given brand.
            return RecordList.Where(x => !x.KTAGProtocol.Equals("No")).Where(x => x.Brand.Equals(Brand, scIgnore)).Select(x => new { x.EcuBrand, x.EcuVersion, x.ECUType }).Distinct().OrderBy(x => x.EcuVersion).OrderBy(x => x.EcuBrand).OrderBy(x => x.ECUType).Select(x => new ECUObject(x.EcuBrand, x.EcuVersion, x.ECUType)).ToList();
        }

        public List<string> GetKessPrtListForProtocol(string VehicleType, string EcuType, string Brand, string EcuBrand, string EcuVersion)//PRT values for PATCH or FLASH
        {
            if (EcuType.Equals("PATCH"))
            {
                // Brand, EcuBrand and EcuVersion use plain Equals, while only VehicleType uses
                // scIgnore. ToString returns the protocol text unchanged, and Distinct removes
                // repeated protocol numbers.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.Kessv2Unlock == true || x.Kessv2UnlockWithKTag == true).Where(x => x.Brand.Equals(Brand)).Where(x => x.EcuBrand.Equals(EcuBrand)).Where(x => x.EcuVersion.Equals(EcuVersion)).Select(x => x.KESSv2Protocol.ToString()).Distinct().ToList();
            }
            else
            {
                // The non-PATCH path uses the same chain but requires ECUType to equal EcuType
                // instead of either unlock flag.
                return RecordList.Where(x => !x.KESSv2Protocol.Equals("No")).Where(x => x.VehicleType.Equals(VehicleType, scIgnore)).Where(x => x.ECUType.Equals(EcuType)).Where(x => x.Brand.Equals(Brand)).Where(x => x.EcuBrand.Equals(EcuBrand)).Where(x => x.EcuVersion.Equals(EcuVersion)).Select(x => x.KESSv2Protocol.ToString()).Distinct().ToList();
            }
        }

        #endregion
    }
}
