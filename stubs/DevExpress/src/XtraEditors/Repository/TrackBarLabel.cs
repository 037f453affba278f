// Stand-in for DevExpress.XtraEditors.Repository.TrackBarLabel: a labelled value under a track bar
// (the stand-in track bar shows no labels).
namespace DevExpress.XtraEditors.Repository
{
    public class TrackBarLabel
    {
        public TrackBarLabel(string label, int value) { }
    }
}
