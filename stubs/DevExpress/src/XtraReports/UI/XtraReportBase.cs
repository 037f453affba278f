// Stand-in for DevExpress.XtraReports.UI.XtraReportBase: a report's bands and data.
namespace DevExpress.XtraReports.UI
{
    public class XtraReportBase : Band
    {
        public XtraReportBase() { Bands = new BandCollection(this); }

        public BandCollection Bands { get; private set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; } = "";
    }
}
