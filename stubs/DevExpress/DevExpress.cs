// Stand-in for the DevExpress grid library, which can't be had here: only the two grid types that
// KSuiteCommon names (WindowSizeResourceManager, PropertyBagObject), with the members it reads.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView
    {
        private readonly List<DevExpress.XtraGrid.Columns.GridColumn> columns = new List<DevExpress.XtraGrid.Columns.GridColumn>();

        public List<DevExpress.XtraGrid.Columns.GridColumn> Columns
        {
            get { return columns; }
        }
    }
}
