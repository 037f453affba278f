// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar: a track bar for a zoom factor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public int Middle { get; set; }
        public Utils.VertAlignment Alignment { get; set; }
    }
}
