// Stand-in for the Report Viewer's ReportDataSource: a named data set (a DataTable or a list) of a report.
namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
