// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Grid.GridMenuType: the kind of grid popup menu.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { User, Column, Row }
}
