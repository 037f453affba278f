// Stand-in for DevExpress.XtraReports.Parameters.Parameter: a named value of a report that the code
// sets before the report is built.
using System;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }
}
