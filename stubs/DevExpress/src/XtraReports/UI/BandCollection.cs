// Stand-in for DevExpress.XtraReports.UI.BandCollection: the bands of a report, found by index or kind.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public class BandCollection : Collection<Band>
    {
        private readonly XtraReportBase report;

        internal BandCollection(XtraReportBase report) { this.report = report; }

        public Band this[BandKind kind]
        {
            get { foreach (Band b in this) if (b.BandKind == kind) return b; return null; }
        }

        protected override void InsertItem(int index, Band item) { base.InsertItem(index, item); report.Controls.Add(item); }
    }
}
