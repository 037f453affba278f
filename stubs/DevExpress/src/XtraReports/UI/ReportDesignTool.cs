// Stand-in for DevExpress.XtraReports.UI.ReportDesignTool: opens the (plain) report designer for a report.
using System;
using DevExpress.XtraReports.UserDesigner;

namespace DevExpress.XtraReports.UI
{
    public class ReportDesignTool : IDisposable
    {
        private XRDesignForm designForm;

        public ReportDesignTool(XtraReport report) { Report = report; }

        public XtraReport Report { get; private set; }

        public XRDesignForm DesignForm
        {
            get
            {
                if (designForm == null || designForm.IsDisposed) { designForm = new XRDesignForm { Text = Report.DisplayName }; designForm.Open(Report); }
                return designForm;
            }
        }

        public void Dispose() { if (designForm != null) designForm.Dispose(); }
    }
}
