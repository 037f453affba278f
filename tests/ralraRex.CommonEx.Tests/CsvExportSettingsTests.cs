using System.Xml;
using ralraRex.CommonEx.Reporting.CSVExport;
using Xunit;

namespace ralraRex.CommonEx.Tests
{
	/// <summary>
	/// A report's CSV export settings, updated with the report, keep what the user chose.
	/// </summary>
	public class CsvExportSettingsTests
	{
		[Fact]
		public void MergeKeepsUserChoicesForColumnsStillInTheReportAndRoundTrips()
		{
			var saved = new DataSetDescription { Name = "Sales" };
			var oldTable = new TableDescription { Name = "Table", Export = false };
			oldTable.Columns.Add(new ColumnDescription { Name = "GOODS", Caption = "Товар", Export = false });
			oldTable.Columns.Add(new ColumnDescription { Name = "GONE", Caption = "Удалена" });
			saved.Tables.Add(oldTable);

			var report = new DataSetDescription { Name = "Sales" };
			var table = new TableDescription { Name = "TABLE" };
			table.Columns.Add(new ColumnDescription { Name = "GOODS", Caption = "GOODS" });
			table.Columns.Add(new ColumnDescription { Name = "QTY", Caption = "Кол-во" });
			report.Tables.Add(table);

			XmlNode node = ExportCSVSettingsProvider.Serialize("Sales", ExportCSVSettingsProvider.MergeFrom(saved, report, true));
			var doc = new XmlDocument();
			doc.LoadXml(node.InnerXml);
			DataSetDescription merged = DataSetDescription.Deserialize(doc, "Sales");

			Assert.False(merged.Tables[0].Export);
			Assert.Equal(new[] { "GOODS", "QTY" }, merged.Tables[0].Columns.ConvertAll(c => c.Name).ToArray());
			Assert.Equal("Товар", merged.Tables[0].Columns[0].Caption);
			Assert.False(merged.Tables[0].Columns[0].Export);
			Assert.True(merged.Tables[0].Columns[1].Export);
			Assert.Null(DataSetDescription.Deserialize(doc, "Other"));
		}
	}
}
