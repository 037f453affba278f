// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsNavigation: keyboard navigation options.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; } = true;
    }
}
