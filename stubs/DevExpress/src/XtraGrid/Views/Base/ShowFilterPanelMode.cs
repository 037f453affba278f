// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode: when the filter panel shows.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, Never, ApplyChanges }
}
