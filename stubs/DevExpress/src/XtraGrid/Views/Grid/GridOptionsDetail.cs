// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsDetail: master-detail options: EnableMasterViewMode
// lets rows expand to their detail rows.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowZoomDetail { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
    }
}
