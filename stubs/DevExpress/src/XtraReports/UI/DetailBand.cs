// Stand-in for DevExpress.XtraReports.UI.DetailBand: the band printed once for each data row.
namespace DevExpress.XtraReports.UI
{
    public class DetailBand : Band
    {
    }
}
