/*
 * Keeps vehicle records in an in-memory list and looks them up by position or by ID; the copy
 * constructor builds an independent table from another one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using KSuiteCommon;

namespace KSuiteTables
{
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        public List<s_VehicleData> RecordList;

        public KSuiteVehicleTable()
        {
            RecordList = new List<s_VehicleData>();
        }

        public KSuiteVehicleTable(KSuiteVehicleTable i_other)
        {
            DbDataPath = i_other.DbDataPath;
            KtagModes = i_other.KtagModes.Clone() as ModeDescIndexQuery[];
            // A new list, so adding or removing records here leaves the source table's list
            // unchanged.
            RecordList = new List<s_VehicleData>(i_other.RecordList);
            scIgnore = i_other.scIgnore;
        }

        public int GetRecordCount()
        {
            int count = 0;
            // Reports 0 rather than throwing when the list is null.
            if (RecordList != null)
                count = RecordList.Count;
            return count;
        }

        public s_VehicleData GetVehicleData(int Index)
        {
            return RecordList[Index];
        }

        public s_VehicleData GetVehicleDataById(int Id)
        {
            // With duplicate IDs the first match wins; with no match the default value of
            // s_VehicleData is returned.
            return RecordList.FirstOrDefault(x => x.ID == Id);
        }
    }
}
