// Stand-in for the Report Viewer's ReportDataSourceCollection.
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }
}
