/*
 * Loads bootloader-plugin pairs by joining KV2_BOOTLOADER_TRICORE with
 * KV2_BOOTLOADER_TRICORE_PLUGIN and keeps them in RecordList. Per-bootloader plugin lookups are
 * then answered from that list alone. LoadTable has to run before GetBootTricorePluginList, which
 * otherwise finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public class KSuiteBootTricorePlugin: KSuiteTables
    {
        public List<s_BootTricorePlugin> RecordList;

        public KSuiteBootTricorePlugin()
        {
            RecordList = new List<s_BootTricorePlugin>();
        }

        /// <summary>
        /// Hides the base LoadTable through new and always returns 0. Boot and plugin ids are read
        /// as integers and stored as their decimal strings.
        /// </summary>
        public new int LoadTable()
        {
            string sqlcmd = string.Empty;
            var cs = new BelriVik.BelriVik();

            cs.Open(DbDataPath);

            // The ON clause compares the unqualified names BOOT_ID and ID, so each name must exist
            // in only one of the two joined tables.
            sqlcmd = " SELECT BOOT_ID, PLUGIN_ID, HELP, DESCRIZIONE " +
                     " FROM KV2_BOOTLOADER_TRICORE " +
                     " INNER JOIN KV2_BOOTLOADER_TRICORE_PLUGIN ON BOOT_ID = ID ";

            cs.queryExecuteReader(sqlcmd);

            // Cleared first so that reloading replaces the records instead of appending to them.
            RecordList.Clear();
            while (cs.queryNextRow())
            {
                var single = new s_BootTricorePlugin
                {
                    BootId = cs.queryGetInteger("BOOT_ID").ToString(),
                    PluginId = cs.queryGetInteger("PLUGIN_ID").ToString(),
                    Help = cs.queryGetString("HELP"),
                    Descrizione = cs.queryGetString("DESCRIZIONE")
                };
                RecordList.Add(single);
            }
            cs.queryFinalize();

            if (cs.isDBOpen()) cs.Close();

            return 0;
        }

        /// <summary>
        /// Matching is done on strings. For example, Id 12 becomes "12", which equals BootId
        /// because LoadTable stored it the same way. Rows equal in all four fields collapse into
        /// one. PluginId is sorted as a string, so "10" comes before "9".
        /// </summary>
        public List<BootTricorePluginObject> GetBootTricorePluginList(int Id)
        {
            return RecordList.Where(x => x.BootId.Equals(Id.ToString())).Select(x => new
                                                                                     {
                                                                                         x.BootId,
                                                                                         x.PluginId,
                                                                                         x.Help,
                                                                                         x.Descrizione
                                                                                     })
                                                                                     .Distinct()
                                                                                     .OrderBy(x => x.PluginId)
                                                                                     .Select(x => new BootTricorePluginObject(x.BootId, x.PluginId, x.Help, x.Descrizione)).ToList();
        }
    }
}
