// Stand-in for the Report Viewer's ReportParameter: a named report parameter and its value.
using System.Collections.Specialized;

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new StringCollection { value };
        }

        public string Name { get; set; }

        public StringCollection Values { get; private set; }
    }
}
