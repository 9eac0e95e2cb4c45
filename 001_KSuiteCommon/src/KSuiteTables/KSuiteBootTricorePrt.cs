/*
 * Loads the KV2_BOOTLOADER_TRICORE table into RecordList. From it, the class offers a name-sorted
 * info list without duplicates and the raw Kess column. Both getters read only RecordList, so
 * LoadTable must be called first.
 */
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public class KSuiteBootTricorePrt: KSuiteTables
    {
        public List<s_BootTricorePrt> RecordList;

        public KSuiteBootTricorePrt()
        {
            RecordList = new List<s_BootTricorePrt>();
        }

        /// <summary>
        /// Hides the base LoadTable via new and always returns 0. ID, KESS and KG are read as
        /// integers and kept as decimal strings, while the text columns are read as strings.
        /// </summary>
        public new int LoadTable()
        {
            string sqlcmd = string.Empty;
            var cs = new BelriVik.BelriVik();

            cs.Open(DbDataPath);

            sqlcmd = " SELECT ID, CENTRALINA, INFO, HELP, KESS, KG " +
                     " FROM KV2_BOOTLOADER_TRICORE ";

            cs.queryExecuteReader(sqlcmd);

            // Clearing first keeps a reload from appending a second copy of the table.
            RecordList.Clear();
            while (cs.queryNextRow())
            {
                var single = new s_BootTricorePrt
                {
                    ID = cs.queryGetInteger("ID").ToString(),
                    Centralina = cs.queryGetString("CENTRALINA"),
                    Info = cs.queryGetString("INFO"),
                    Help = cs.queryGetString("HELP"),
                    Kess = cs.queryGetInteger("KESS").ToString(),
                    KG = cs.queryGetInteger("KG").ToString()
                };
                RecordList.Add(single);
            }
            cs.queryFinalize();

            if (cs.isDBOpen()) cs.Close();

            return 0;
        }

        /// <summary>
        /// Builds the same kind of list as the ST info list, but these records have no plugin
        /// column, so the literal "0" fills the plugin argument of every BootPrtInfoObject.
        /// Distinct compares the eight projected fields by value. OrderBy on Centralina is a stable
        /// string sort.
        /// </summary>
        public List<BootPrtInfoObject> GetBootTricoreInfoList()
        {
            return RecordList.Select(x => new
                                              {
                                                  x.Centralina,
                                                  x.ID,
                                                  Prt = x.Kess,
                                                  x.Info,
                                                  x.Help,
                                                  x.KG,
                                                  x.Enabled,
                                                  x.EnabledIconName
                                              })
                                              .Distinct()
                                              .OrderBy(x => x.Centralina)
                                              .Select(x => new BootPrtInfoObject(x.Prt, x.ID, x.Centralina, x.Info, x.Help, x.KG, "0", x.Enabled, x.EnabledIconName)).ToList();
        }


        /// <summary>
        /// Returns one entry per record in load order, duplicates included. Because KESS was stored
        /// via ToString, a value of 7 appears as "7".
        /// </summary>
        public List<string> GetBootTricorePrtList()
        {
            return RecordList.Select(x => x.Kess).ToList();
        }
    }
}
