// Stand-in for DevExpress.XtraReports.Parameters.ParameterCollection: the report's parameters, also
// by name (null when the report declares none of that name).
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.Parameters
{
    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name); }
        }
    }
}
