/*
 * Builds one-row data readers that stand in for register sheets. The tests check that
 * REG_REESTR.FromDataReader maps the default column positions, trims text, fills both prices from
 * one cell and reads columns past a short row as empty. They also check that ImportUtils.GetDate
 * accepts day.month.year text, an OLE Automation serial number and DBNull.
 */
using System.Data;
using ralraRex.RegReestr.BusinessObjects;
using Xunit;

namespace ralraRex.PartsB.Tests
{
	public class RegReestrImportTests
	{
		/// <summary>
		/// cells holds pairs of a zero-based column index and a value. For example, Sheet(12, 4,
		/// "X", 10, 7) creates columns F1..F12 and fills F5 and F11. The reader is already advanced
		/// onto the row, so FromDataReader reads the current record.
		/// </summary>
		private static IDataReader Sheet(int columns, params object[] cells)
		{
			var table = new DataTable();
			for (int i = 0; i < columns; i++)
				table.Columns.Add("F" + (i + 1), typeof(object));
			var row = table.NewRow();
			for (int i = 0; i < cells.Length; i += 2)
				row[(int)cells[i]] = cells[i + 1];
			table.Rows.Add(row);
			var reader = table.CreateDataReader();
			reader.Read();
			return reader;
		}

		[Fact]
		public void ARowOfTheRegisterSheetBecomesAnEntryByTheDefaultColumns()
		{
			// The MNN has spaces around it to check trimming. The double 20.0 must become the
			// integer 20. The single cell at index 10 (12.5) must fill both PRICE_C and PRICE.
			var reader = Sheet(18, 4, " Парацетамол ", 5, "Панадол", 8, "ГСК", 9, 20.0, 10, 12.5, 14, 15.3m,
				15, "П N012345/01", 17, "4601234567890");

			REG_REESTR entry = REG_REESTR.FromDataReader(reader, RegReestrColumnsMapping.Default);

			Assert.Equal("Парацетамол", entry.MNN);
			Assert.Equal("Панадол", entry.TN);
			Assert.Equal("ГСК", entry.PRODUCER);
			Assert.Equal(20, entry.UNITS_COUNT);
			Assert.Equal(12.5m, entry.PRICE_C);
			Assert.Equal(12.5m, entry.PRICE);
			Assert.Equal(15.3m, entry.MAX_PRICE_SAL);
			Assert.Equal("П N012345/01", entry.ISSUE_NUM);
			Assert.Equal("4601234567890", entry.BARCODE);
			Assert.Null(entry.CURRENCY);
			Assert.Null(entry.LEK_FORM);
		}

		[Fact]
		public void ColumnsBeyondAShortRowReadAsEmpty()
		{
			// With only 12 columns, the default mapping's indexes 14, 15 and 17 fall past the row.
			// They must read as 0 or null instead of throwing, and the integer 7 must still become
			// the decimal 7.
			var reader = Sheet(12, 4, "Ибупрофен", 10, 7);

			REG_REESTR entry = REG_REESTR.FromDataReader(reader, RegReestrColumnsMapping.Default);

			Assert.Equal("Ибупрофен", entry.MNN);
			Assert.Equal(7m, entry.PRICE_C);
			Assert.Equal(0m, entry.MAX_PRICE_SAL);
			Assert.Null(entry.BARCODE);
			Assert.Null(entry.ISSUE_NUM);
		}

		[Fact]
		public void SheetDatesAreReadAsDayMonthYearOrAsASerialNumber()
		{
			// "01.02.2020" is read day first, giving 1 February. "45000" is read as an OLE
			// Automation date, and DBNull gives DateTime.MinValue.
			Assert.Equal(new System.DateTime(2020, 2, 1), ImportUtils.GetDate("01.02.2020"));
			Assert.Equal(System.DateTime.FromOADate(45000), ImportUtils.GetDate("45000"));
			Assert.Equal(System.DateTime.MinValue, ImportUtils.GetDate(System.DBNull.Value));
		}
	}
}
