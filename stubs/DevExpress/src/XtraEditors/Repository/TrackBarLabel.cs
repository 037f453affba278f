// Stand-in for DevExpress.XtraEditors.Repository.TrackBarLabel: a labelled value under a track bar.
namespace DevExpress.XtraEditors.Repository
{
    public class TrackBarLabel
    {
        public TrackBarLabel(string label, int value) { Label = label; Value = value; }

        public string Label { get; set; }
        public int Value { get; set; }
    }
}
