// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo: what is under a point of a grid view.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; }

        public GridHitTest HitTest { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }

        /// <summary>
        /// Only cells and indicators count here; DevExpress counts other row parts too.
        /// </summary>
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
    }
}
