// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle: how the focus is drawn.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, RowFocus }
}
