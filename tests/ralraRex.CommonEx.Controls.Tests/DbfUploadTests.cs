using System;
using System.Data;
using System.IO;
using System.Text;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx.DbfUpload;
using ralraRex.CommonEx.StockFilter.New.StockFilterEx;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// A data set goes to the end point as dBASE files; a saved stock filter keeps its conditions.
	/// </summary>
	public class DbfUploadTests
	{
		[Fact]
		public void UploaderWritesEachTableAsDbfThroughTheAccessPoint()
		{
			string root = Path.Combine(Path.GetTempPath(), "dbf-" + Guid.NewGuid().ToString("N"));
			DataSet ds = new DataSet();
			DataTable docs = ds.Tables.Add("DOCS");
			docs.Columns.Add("DOC_NUMBER", typeof(string));
			docs.Columns.Add("SUMMA", typeof(decimal));
			docs.Columns.Add("DOC_DATE", typeof(DateTime));
			docs.Columns.Add("PROC", typeof(bool));
			docs.Rows.Add("Накл-7", 1234.5m, new DateTime(2020, 3, 4), true);
			docs.Rows.Add("Накл-8", DBNull.Value, DBNull.Value, false);
			ds.Tables.Add("EMPTY").Columns.Add("ID", typeof(int));
			try
			{
				var manager = new AccessPointManager(new ACCESS_POINT { MNEMOCODE = "1C", ACTIVE_PROTOCOL = "FILE", FILE_DIRECTORY = root });
				File.WriteAllText(Path.Combine(Directory.CreateDirectory(root).FullName, "TO7.dbf"), "old");
				new DbfUploader(new DbfAccessPointFileReplacer(manager)).Execute(ds, "TO7.dbf");

				byte[] dbf = File.ReadAllBytes(Path.Combine(root, "TO7.dbf"));
				Assert.Equal(0x03, dbf[0]);
				Assert.Equal(2, BitConverter.ToInt32(dbf, 4));
				int header = BitConverter.ToInt16(dbf, 8), record = BitConverter.ToInt16(dbf, 10);
				Assert.Equal(32 + 4 * 32 + 1, header);
				Assert.Equal("DOC_NUMBER", Encoding.ASCII.GetString(dbf, 32, 10));
				Assert.Equal((byte)'N', dbf[32 + 32 + 11]);
				Assert.Equal(1, dbf[32 + 32 + 17]);
				string first = DbfWriter.Cp866.GetString(dbf, header, record);
				Assert.Equal(" Накл-71234.520200304T", first);
				Assert.Equal(" Накл-8" + new string(' ', 14) + "F", DbfWriter.Cp866.GetString(dbf, header + record, record));
				Assert.Equal(0x1A, dbf[header + 2 * record]);
				Assert.True(File.Exists(Path.Combine(root, "TO7_1.dbf")));
			}
			finally
			{
				if (Directory.Exists(root))
					Directory.Delete(root, true);
			}
		}

		[Fact]
		public void StockFilterConditionsSurviveTheirStoredXml()
		{
			var filter = new StockFilterEx { NAME = "Дорогие" };
			filter.Filters.Add(new StockFilterExItem { FIELD = "PRICE_SAL", OPERATOR = ">", VALUE = "1000" });
			filter.Filters.Add(new StockFilterExItem { FIELD = "", VALUE = "ignored" });
			filter.Filters.Add(new StockFilterExItem { FIELD = "GOODS_NAME", VALUE = "аспирин" });

			var loaded = new StockFilterEx();
			loaded.FiltersFromXmlText(filter.FiltersToXmlText());

			Assert.Equal(2, loaded.Filters.Count);
			Assert.Equal(">", loaded.Filters[0].OPERATOR);
			Assert.Equal("1000", loaded.Filters[0].VALUE);
			Assert.Equal("=", loaded.Filters[1].OPERATOR);
			Assert.Equal("аспирин", loaded.Filters[1].VALUE);
		}
	}
}
