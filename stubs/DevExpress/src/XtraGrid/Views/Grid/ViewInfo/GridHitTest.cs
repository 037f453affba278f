// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest: the part of a grid under a point.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, RowIndicator, Column, ColumnPanel, EmptyRow }
}
