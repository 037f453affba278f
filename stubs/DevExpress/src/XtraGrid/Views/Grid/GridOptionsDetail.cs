// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsDetail: master-detail options (the stand-in
// shows no details).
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
