/*
 * Writes small DBF files byte by byte into a MemoryStream, saves them to the temp folder, and
 * reads them with DBFReader. The checks cover the header's modification date and the typed values
 * in the first table of DataSource.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using BrameRio;
using Xunit;

namespace ralraRex.InvoiceImport.Tests
{
	/// <summary>
	/// The DBF table reader of the GARTEREX invoice reader (250), which reads its files in code page 866.
	/// </summary>
	public class GarterexDbfTests
	{
		private static byte[] Field(string name, char type, byte length)
		{
			// Builds a 32-byte field descriptor: the ASCII name from offset 0, the type letter at
			// 11 and the width at 16, with every other byte zero.
			var field = new byte[32];
			Encoding.ASCII.GetBytes(name).CopyTo(field, 0);
			field[11] = (byte)type;
			field[16] = length;
			return field;
		}

		[Fact]
		public void DbfReaderReadsTextNumberAndDateColumns()
		{
			Encoding dos = Encoding.GetEncoding(866);
			var file = new MemoryStream();
			// Header: version, date 24-02-05, 2 records, header 32 + 3 * 32 + 1, record 1 + 8 + 3 + 8.
			file.Write(new byte[] { 3, 124, 2, 5, 2, 0, 0, 0, 129, 0, 20, 0 }, 0, 12);
			// Zero bytes fill out the rest of the 32-byte header.
			file.Write(new byte[20], 0, 20);
			foreach (var field in new[] { Field("NAME", 'C', 8), Field("QNT", 'N', 3), Field("GDATE", 'D', 8) })
				file.Write(field, 0, 32);
			// 0x0D closes the list of field descriptors.
			file.WriteByte(0x0D);
			// Each record is one flag character followed by NAME, QNT and GDATE at widths 8, 3 and
			// 8. In code page 866 every character is one byte, so each string is exactly the
			// 20-byte record.
			foreach (var record in new[] { " Бинт      720260131", "*Вата      1        " })
			{
				var bytes = dos.GetBytes(record);
				file.Write(bytes, 0, bytes.Length);
			}
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");
			File.WriteAllBytes(path, file.ToArray());

			var reader = new DBFReader(path, dos);

			Assert.Equal(new DateTime(2024, 2, 5), reader.ModificationDate);
			DataTable table = reader.DataSource.Tables[0];
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("Бинт", table.Rows[0]["NAME"]);
			// An N column with no decimals reads as a long.
			Assert.Equal(7L, table.Rows[0]["QNT"]);
			Assert.Equal(new DateTime(2026, 1, 31), table.Rows[0]["GDATE"]);
			// The deletion mark is not honoured; a blank date reads as DateTime.MinValue.
			Assert.Equal("Вата", table.Rows[1]["NAME"]);
			Assert.Equal(DateTime.MinValue, table.Rows[1]["GDATE"]);
		}

		[Fact]
		public void DbfReaderReadsAmountWithDecimalsExactly()
		{
			var file = new MemoryStream();
			// Header: 1 record, header 32 + 32 + 1, record 1 + 9; field SUMMA N(9,2).
			file.Write(new byte[] { 3, 124, 2, 5, 1, 0, 0, 0, 65, 0, 10, 0 }, 0, 12);
			file.Write(new byte[20], 0, 20);
			byte[] field = Field("SUMMA", 'N', 9);
			// Offset 17 sets two decimal places.
			field[17] = 2;
			file.Write(field, 0, 32);
			file.WriteByte(0x0D);
			file.Write(Encoding.ASCII.GetBytes(" 123456.78"), 0, 10);
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");
			File.WriteAllBytes(path, file.ToArray());

			// With decimal places set, the value reads as a decimal with no rounding error.
			Assert.Equal(123456.78m, new DBFReader(path, Encoding.ASCII).DataSource.Tables[0].Rows[0]["SUMMA"]);
		}
	}
}
