// Stand-in for DevExpress.XtraReports.UI.XRControlCollection: the controls inside a report control or band.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public class XRControlCollection : Collection<XRControl>
    {
    }
}
