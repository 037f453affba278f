/*
 * Opens XtraReportForm, built with false, as a modeless window before any report is assigned, and
 * closes it again.
 */
using ralraRex.Reporting;
using Xunit;

namespace ralraRex.Reporting.Core.Tests
{
	public class XtraReportFormTests
	{
		[Fact]
		public void TheExternalReportWindowOpens()
		{
			using (var form = new XtraReportForm(false))
			{
				form.Show();
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void TheWindowClosesBeforeAnyReportIsSet()
		{
			using (var form = new XtraReportForm(false))
			{
				form.Show();
				form.Close();
				// Closing a shown modeless form disposes it, so IsDisposed holds before the using
				// block ends.
				Assert.True(form.IsDisposed);
			}
		}
	}
}
