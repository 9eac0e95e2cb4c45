/*
 * Loads the coming-soon families up to a given release for either Kess or KTag into RecordList,
 * then lists them sorted and without duplicates. The Device value chooses both the source table
 * and which columns fill each record. LoadTable must therefore run before GetPrtList, with the
 * device the caller wants.
 */
using System.Collections.Generic;
using System.Linq;
using KSuiteCommon;

namespace KSuiteTables
{
    public class KSuiteComingSoonPrt: KSuiteTables
    {
        public List<s_ComingSoonPrt> RecordList;

        public KSuiteComingSoonPrt()
        {
            RecordList = new List<s_ComingSoonPrt>();
        }

        /// <summary>
        /// Release is appended as a number, so Release 5 keeps the rows whose RELEASE is 5 or
        /// lower. The method always returns 0.
        /// </summary>
        public int LoadTable(int Device, int Release)
        {
            string sqlcmd = string.Empty;
            var cs = new BelriVik.BelriVik();

            cs.Open(DbDataPath);

            if (Device.Equals((int) KSuiteTypeDecoderEnum.Kess))
                sqlcmd = " SELECT ID_SET, ID_FAM, FAM_DESC " +
                         " FROM KV2_COMING_SOON " +
                         " WHERE RELEASE <= " + Release;
            else if (Device.Equals((int) KSuiteTypeDecoderEnum.KTag))
                sqlcmd = " SELECT KTAGGROUP, KTAGPROTOCOL, FAM_DESC " +
                         " FROM KTAG_COMING_SOON " +
                         " WHERE RELEASE <= " + Release;

            cs.queryExecuteReader(sqlcmd);
            
            // Clearing first makes each load replace the previous device's records.
            RecordList.Clear();
            while (cs.queryNextRow())
            {
                var single = new s_ComingSoonPrt();

                // Kess rows fill Prt from ID_FAM only and leave Group unset. Every other device
                // takes the KTag path and reads the group and protocol columns.
                if (Device.Equals((int) KSuiteTypeDecoderEnum.Kess))
                    single.Prt = cs.queryGetInteger("ID_FAM");
                else
                {
                    single.Group = cs.queryGetString("KTAGGROUP");
                    single.Prt = cs.queryGetInteger("KTAGPROTOCOL");
                }

                single.FamDesc = cs.queryGetString("FAM_DESC");

                RecordList.Add(single);
            }
            cs.queryFinalize();

            if (cs.isDBOpen()) cs.Close();

            return 0;
        }

        /// <summary>
        /// Distinct compares all five projected fields by value. Sorting is done on Prt itself, and
        /// ToString is applied only when each ComingSoonPrtInfoObject is built.
        /// </summary>
        public List<ComingSoonPrtInfoObject> GetPrtList()
        {
            return RecordList.Select(x => new
                                                {
                                                    x.Prt,
                                                    x.Group,
                                                    x.FamDesc,
                                                    x.Enabled,
                                                    x.EnabledIconName
                                                })
                                                .Distinct()
                                                .OrderBy(x => x.Prt)
                                                .Select(x => new ComingSoonPrtInfoObject(x.Prt.ToString(), x.Group, x.FamDesc, x.Enabled, x.EnabledIconName)).ToList();
        }
    }
}
