// Stand-in for DevExpress.XtraEditors.Repository.TrackBarLabelCollection: the labels under a track bar.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class TrackBarLabelCollection : Collection<TrackBarLabel>
    {
        public void AddRange(TrackBarLabel[] labels) { foreach (var l in labels) Add(l); }
    }
}
