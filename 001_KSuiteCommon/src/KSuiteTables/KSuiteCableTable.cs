/*
 * Loads cable records for one device category into RecordList, taken from either the vehicle cable
 * table or the PRT cable table, and then answers per-id accessory lookups. RecordType picks the
 * table and the id column, while Device picks the ID_CAT filter. The lookup repeats the same
 * device-to-category mapping, so the two must agree for any match to appear. LoadTable has to run
 * before GetAccessoriesListForId.
 */
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public class KSuiteCableTable: KSuiteTables
    {
        public List<s_CableData> RecordList;

        public KSuiteCableTable()
        {
            RecordList = new List<s_CableData>();
        }

        /// <summary>
        /// Hides the base LoadTable via new. Unlike the other loaders shown, it passes a password
        /// when opening. It always returns 0.
        /// </summary>
        public new int LoadTable(int Device, int RecordType, string password)
        {
            string sqlcmd;

            var cs = new BelriVik.BelriVik();

            cs.Open(DbDataPath, password);

            string where = "";

            // A device that is neither Kess nor KTag leaves where empty, so no category filter is
            // applied and every category is loaded.
            if (Device.Equals((int) KSuiteTypeDecoderEnum.Kess))
                where = " WHERE (ID_CAT = 'KESSv2') ";
            else if (Device.Equals((int) KSuiteTypeDecoderEnum.KTag))
                where = " WHERE (ID_CAT = 'KTAG') ";

            string selectClause;
            string tableName;

            // 0 selects vehicle cables and any other value selects PRT cables. The same test in
            // the row loop must stay in step with this one, because it decides which id column is
            // read back.
            if (RecordType.Equals(0))
            {
                selectClause = "SELECT ID_VEHICLE, ID_CABLE, ID_CAT, CABLE_DESC, LINK_STORE ";
                tableName = "CABLE_VEHICLE";
            }
            else
            {
                selectClause = "SELECT ID_PRT, ID_CABLE, ID_CAT, CABLE_DESC, LINK_STORE ";
                tableName = "CABLE_PRT";
            }

            // For example, RecordType 1 with KTag yields "SELECT ID_PRT, ID_CABLE, ID_CAT,
            // CABLE_DESC, LINK_STORE  FROM CABLE_PRT  WHERE (ID_CAT = 'KTAG') ".
            sqlcmd = string.Format("{0} FROM {1} {2}", selectClause, tableName, where);

            cs.queryExecuteReader(sqlcmd);

            // Cleared so that a reload with a different device or record type replaces the earlier
            // records.
            RecordList.Clear();
            while (cs.queryNextRow())
            {
                var single = new s_CableData();

                // Both tables feed the same ID field, so after loading it holds either vehicle ids
                // or PRT ids, depending on RecordType.
                if (RecordType.Equals(0))
                    single.ID = cs.queryGetInteger("ID_VEHICLE");
                else
                    single.ID = cs.queryGetInteger("ID_PRT");
                
                single.IdCable = cs.queryGetString("ID_CABLE");
                single.Cat = cs.queryGetString("ID_CAT");
                single.Desc = cs.queryGetString("CABLE_DESC");
                single.LinkStore = cs.queryGetString("LINK_STORE");

                RecordList.Add(single);
            }
            cs.queryFinalize();

            if (cs.isDBOpen()) cs.Close();

            return 0;
        }

        /// <summary>
        /// Returns null, not an empty list, when SelTab is neither Kess nor KTag. Id is converted
        /// with Convert.ToInt32 inside the filter, once for each record that passed the category
        /// check, so a non-numeric Id throws only when such a record exists. Matches are reduced to
        /// distinct rows over all five fields and sorted by IdCable as a string.
        /// </summary>
        public List<AccessoryObject> GetAccessoriesListForId(int SelTab, string Id)
        {
            string IdCat = "";

            if (SelTab == (int) KSuiteTypeDecoderEnum.Kess)
                IdCat = "KESSv2";
            else if (SelTab == (int) KSuiteTypeDecoderEnum.KTag)
                IdCat = "KTAG";
            else return null;

            return RecordList.Where(x => x.Cat.Equals(IdCat)).Where(x => x.ID== System.Convert.ToInt32(Id)).Select(x => new
                                                                                                                  {
                                                                                                                      x.ID,
                                                                                                                      x.IdCable,
                                                                                                                      x.Cat,
                                                                                                                      x.Desc,
                                                                                                                      x.LinkStore,
                                                                                                                  })
                                                                                                                  .Distinct()
                                                                                                                  .OrderBy(x => x.IdCable)
                                                                                                                  .Select(x => new AccessoryObject(x.ID, x.IdCable, x.Cat, x.Desc, x.LinkStore)).ToList();
        }
    }
}
