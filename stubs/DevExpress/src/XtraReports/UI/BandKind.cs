// Stand-in for the DevExpress enum DevExpress.XtraReports.UI.BandKind: the kind of report band.
namespace DevExpress.XtraReports.UI
{
    public enum BandKind { Detail }
}
