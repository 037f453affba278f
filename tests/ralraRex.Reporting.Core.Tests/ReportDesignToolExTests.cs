using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using ralraRex.Reporting.Core.Designer;
using Xunit;

namespace ralraRex.Reporting.Core.Tests
{
	public class ReportDesignToolExTests
	{
		[Fact]
		public void SavingInTheDesignerTellsTheOwnerWhichToolSaved()
		{
			var report = new XtraReport();
			using (var tool = new ReportDesignToolEx(report, null))
			{
				object saved = null;
				tool.OnSave += (sender, e) => saved = sender;

				ToolStrip commands = tool.DesignForm.Controls.OfType<ToolStrip>().Single();
				Assert.Same(commands, tool.DesignForm.Controls.OfType<ToolStrip>().Single());
				commands.Items.Cast<ToolStripItem>().Single(i => i.Text == "Сохранить").PerformClick();

				Assert.Same(tool, saved);
				Assert.Same(report, ((ReportDesignToolEx)saved).Report);
			}
		}
	}
}
