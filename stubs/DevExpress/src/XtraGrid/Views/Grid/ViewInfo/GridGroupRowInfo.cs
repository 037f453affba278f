// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo: a painted group row: its text
// and the value it groups by.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridGroupRowInfo : GridRowInfo
    {
        public string GroupText { get; set; }
        public object EditValue { get; set; }
    }
}
