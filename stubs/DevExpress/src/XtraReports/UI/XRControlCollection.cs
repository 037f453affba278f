// Stand-in for DevExpress.XtraReports.UI.XRControlCollection: the controls inside a report control or band.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl owner;

        internal XRControlCollection(XRControl owner) { this.owner = owner; }

        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }

        protected override void InsertItem(int index, XRControl item) { base.InsertItem(index, item); item.Parent = owner; }
    }
}
