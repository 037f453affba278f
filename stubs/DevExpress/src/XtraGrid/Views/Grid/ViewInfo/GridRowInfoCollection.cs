// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfoCollection: the rows laid out on screen.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridRowInfoCollection : Collection<GridRowInfo>
    {
        public GridRowInfo FindRow(int rowHandle)
        {
            foreach (GridRowInfo r in this) if (r.RowHandle == rowHandle) return r;
            return null;
        }
    }
}
