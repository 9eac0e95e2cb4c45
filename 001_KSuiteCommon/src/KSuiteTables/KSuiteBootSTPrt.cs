/*
 * Loads every row of KV2_BOOTLOADER_ST into RecordList and then serves two views of that in-memory
 * list. LoadTable must run first, because both getters read only RecordList and return empty lists
 * until it is filled. The info getter removes duplicate rows and sorts them by Centralina into
 * BootPrtInfoObject instances. The other getter returns the raw Kess column.
 */
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public class KSuiteBootSTPrt: KSuiteTables
    {
        public List<s_BootSTPrt> RecordList;

        public KSuiteBootSTPrt()
        {
            RecordList = new List<s_BootSTPrt>();
        }

        /// <summary>
        /// Declared with new, so it hides the base LoadTable: a caller holding this object through
        /// a KSuiteTables reference runs the base version instead. It always returns 0, whatever
        /// was read.
        /// </summary>
        public new int LoadTable()
        {
            string sqlcmd = string.Empty;
            var cs = new BelriVik.BelriVik();

            cs.Open(DbDataPath);

            sqlcmd = " SELECT ID, CENTRALINA, INFO, HELP, KESS, KG, PLUGIN " +
                     " FROM KV2_BOOTLOADER_ST ";

            cs.queryExecuteReader(sqlcmd);

            // Clearing before reading makes a second call replace the list instead of appending a
            // second copy of every row.
            RecordList.Clear();
            while (cs.queryNextRow())
            {
                var single = new s_BootSTPrt
                {
                    ID = cs.queryGetString("ID"),
                    Centralina = cs.queryGetString("CENTRALINA"),
                    Info = cs.queryGetString("INFO"),
                    Help = cs.queryGetString("HELP"),
                    Kess = cs.queryGetString("KESS"),
                    KG = cs.queryGetString("KG"),
                    Plugin = cs.queryGetString("PLUGIN")
                };
                RecordList.Add(single);
            }
            cs.queryFinalize();

            if (cs.isDBOpen()) cs.Close();

            return 0;
        }

        /// <summary>
        /// Distinct works on the anonymous projection, which compares all nine fields by value, so
        /// rows collapse only when every field matches. OrderBy on Centralina is a stable string
        /// sort, so rows with the same name keep their load order.
        /// </summary>
        public List<BootPrtInfoObject> GetBootSTInfoList()
        {
            return RecordList.Select(x => new
                                                {
                                                    x.Centralina,
                                                    x.ID,
                                                    Prt = x.Kess,
                                                    x.Info,
                                                    x.Help,
                                                    x.KG,
                                                    x.Plugin,
                                                    x.Enabled,
                                                    x.EnabledIconName
                                                })
                                                .Distinct()
                                                .OrderBy(x => x.Centralina)
                                                .Select(x => new BootPrtInfoObject(x.Prt, x.ID, x.Centralina, x.Info, x.Help, x.KG, x.Plugin, x.Enabled, x.EnabledIconName)).ToList();
        }


        /// <summary>
        /// Returns one Kess value per record in load order, duplicates included.
        /// </summary>
        public List<string> GetBootSTPrtList()
        {
            return RecordList.Select(x => x.Kess).ToList();
        }
    }
}
