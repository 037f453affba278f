using DevExpress.XtraReports.UI;

namespace ralraRex.Reporting.Core
{
	/// <summary>
	/// Prints a report or shows its preview straight away, without asking for report parameters
	/// first (the report comes with its data already set).
	/// </summary>
	public class ReportPrintToolLite : ReportPrintTool
	{
		public ReportPrintToolLite(XtraReport report)
			: base(report)
		{
			AutoShowParametersPanel = false;
		}
	}
}
