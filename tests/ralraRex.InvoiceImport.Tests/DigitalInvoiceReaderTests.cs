/*
 * Creates readers by their configured name, writes a sample file of each format to the temp
 * folder, and checks the IDigitalInvoice objects that Read returns or the exception it throws. The
 * formats covered are XML, SST, PD and a Selroro XML catalog. A DBF item class is created directly
 * by reflection to check its GetSeries.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.XML;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using Xunit;

namespace ralraRex.InvoiceImport.Tests
{
	/// <summary>
	/// Readers of 137 as DigitalInvoiceReadersFactory creates them: the type whose
	/// DigitalInvoiceReaderNameAttribute carries the configured name, built from its ImportArgs.
	/// </summary>
	public class DigitalInvoiceReaderTests
	{
		private static IDigitalInvoiceReader CreateReader(string name)
		{
			Assembly assembly = typeof(DigitalInvoiceReaderBase).Assembly;
			// Single throws unless exactly one concrete class in the reader assembly carries a
			// name attribute equal to name, so two readers sharing a name fail here as well.
			Type type = assembly.GetTypes().Single(t => t.IsClass && !t.IsAbstract &&
				DigitalInvoiceReaderProvider.GetDigitalInvoiceReaderNameAttribute(t) != null &&
				DigitalInvoiceReaderProvider.GetDigitalInvoiceReaderNameAttribute(t).Name == name);
			// The reader type needs a constructor that takes ImportArgs, and ImportProvider is set
			// to the same name.
			return (IDigitalInvoiceReader)Activator.CreateInstance(type, new ImportArgs { ImportProvider = name });
		}

		private static string TempFile(string extension, string text, Encoding encoding)
		{
			// A fresh Guid names each file, so tests running side by side never share one.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
			File.WriteAllText(path, text, encoding);
			return path;
		}

		[Fact]
		public void XmlReaderReadsAnInvoiceAndRepairsABareAmpersand()
		{
			var reader = CreateReader("XML");
			Assert.Equal("*.xml", reader.FileMask);
			// UTF8Encoding(false) writes no byte order mark. The goods name holds a bare &, which
			// is not well-formed XML.
			string file = TempFile(".xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Документ><ЗаголовокДокумента>" +
				"<НомерДок>X-5</НомерДок><СуммаОптВклНДС>220</СуммаОптВклНДС><Поставщик>Поставщик</Поставщик></ЗаголовокДокумента>" +
				"<ТоварныеПозиции><ТоварнаяПозиция><КодТовара>77</КодТовара><Товар>Бинт & вата</Товар><ЦенаОпт>100</ЦенаОпт>" +
				"<СтавкаНДС>10</СтавкаНДС><Количество>2</Количество><СуммаОптВклНДС>220</СуммаОптВклНДС><ЖНВЛС>1</ЖНВЛС>" +
				"</ТоварнаяПозиция></ТоварныеПозиции></Документ>", new UTF8Encoding(false));

			// Supplier 0: no recipient codes are looked up in the database.
			IDigitalInvoice invoice = reader.Read(file, new ParentContextData(0, 0)).Single();

			Assert.Equal("X-5", invoice.DocumentNumber);
			Assert.Equal("Поставщик", invoice.Supplier);
			Assert.Equal(220m, invoice.Sum);
			Assert.Equal(220m, invoice.SumByItems);
			IDigitalInvoiceItem item = invoice.Items.Single();
			Assert.Equal("77", item.GoodsCode);
			Assert.Equal("Бинт & вата", item.Goods);
			// A price of 110 agrees both with ЦенаОпт 100 plus the rate of 10 per cent and with
			// 220 divided by a quantity of 2.
			Assert.Equal(110m, item.SupplierPrice);
			// Important is set from the ЖНВЛС element being 1.
			Assert.True(item.Important);
		}

		[Fact]
		public void XmlReaderRefusesAnEmptyFile()
		{
			// Writing an empty string with ASCII produces a zero-byte file.
			string file = TempFile(".xml", string.Empty, Encoding.ASCII);
			var error = Assert.Throws<InvalidOperationException>(() => CreateReader("XML").Read(file, new ParentContextData(0, 0)));
			// The reader throws InvalidOperationException rather than returning no invoices.
			Assert.Contains("пустой", error.Message);
		}

		[Fact]
		public void SstReaderReadsHeaderItemsAndCertificates()
		{
			var reader = CreateReader("SST_UNIVERSAL");
			Assert.Equal("*.sst", reader.FileMask);
			// Body columns are filled by position into a 19-slot array. Slots left null become
			// empty fields through the Select below.
			string[] item = new string[19];
			item[0] = "A1"; item[1] = "Аспирин"; item[2] = "Bayer"; item[3] = "DE"; item[4] = "3";
			// The price without VAT is written with a decimal comma and the price at index 5 with
			// a dot. Both are read: 100 is asserted below, and SumByItems 330 is 3 × 110.
			item[5] = "110.00"; item[6] = "90"; item[7] = "100,00"; item[11] = "10130000/1";
			// The certificate field splits on ^ into the series, the certificate number, and a
			// date followed by the issuer.
			item[12] = "S1^C-123^01.01.2024 Ростест"; item[13] = "S1"; item[15] = "01.01.2026";
			item[16] = "4600000000001";
			// The first line, which starts with -, comes before the [Header] section.
			// RecipientCode and Recipient come from the last two header fields.
			string file = TempFile(".sst", "-comment\r\n[Header]\r\nN-17;05.02.2024;330.00;;;;;;;;Поставщик;P1;Плательщик;R1;Аптека\r\n" +
				"[Body]\r\n" + string.Join(";", item.Select(s => s ?? string.Empty)) + "\r\n", Encoding.GetEncoding(1251));

			IDigitalInvoice invoice = reader.Read(file, new ParentContextData(0, 0)).Single();

			Assert.Equal("N-17", invoice.DocumentNumber);
			Assert.Equal(new DateTime(2024, 2, 5), invoice.Date);
			Assert.Equal(330m, invoice.Sum);
			Assert.Equal("R1", invoice.RecipientCode);
			Assert.Equal("Аптека", invoice.Recipient);
			Assert.Equal(330m, invoice.SumByItems);
			IDigitalInvoiceItem line = invoice.Items.Single();
			Assert.Equal("Аспирин", line.Goods);
			Assert.Equal(3m, line.Quantity);
			Assert.Equal(100m, line.SupplierPriceWithoutVat);
			Assert.Equal("4600000000001", line.Barcode);
			var series = ((IInvoiceItemMethods)line).GetSeries(5);
			Assert.Equal("S1", series.SERIES_NUMBER);
			Assert.Equal(new DateTime(2026, 1, 1), series.BEST_BEFORE);
			var certificate = series.Certificates.Single();
			Assert.Equal("C-123", certificate.CERT_NUMBER);
			Assert.Equal("Ростест", certificate.ISSUED_BY);
		}

		[Fact]
		public void SstReaderRefusesAFileWithoutBody()
		{
			// The file has a [Header] section but no [Body] line, and Read rejects it with a
			// FormatException.
			string file = TempFile(".sst", "[Header]\r\nN-1;05.02.2024;1;;;;;;\r\n", Encoding.GetEncoding(1251));
			var error = Assert.Throws<FormatException>(() => CreateReader("SST_UNIVERSAL").Read(file, new ParentContextData(0, 0)));
			Assert.Contains("не соответствует формату SST", error.Message);
		}

		[Fact]
		public void XmlReaderRepairsAFileWithoutDeclarationAndKeepsCharacterReferences()
		{
			// The file has no XML declaration, and the goods name mixes a bare & with the
			// character reference &#8470;.
			string file = TempFile(".xml", "<Документ><ЗаголовокДокумента><НомерДок>X-6</НомерДок></ЗаголовокДокумента><ТоварныеПозиции>" +
				"<ТоварнаяПозиция><Товар>Бинт & вата &#8470;1</Товар></ТоварнаяПозиция></ТоварныеПозиции></Документ>", new UTF8Encoding(false));

			IDigitalInvoiceItem item = CreateReader("XML").Read(file, new ParentContextData(0, 0)).Single().Items.Single();

			// The bare & is repaired without escaping the reference, which resolves to № as XML
			// resolves it.
			Assert.Equal("Бинт & вата №1", item.Goods);
		}

		[Fact]
		public void PdReaderReadsTheLastItemColumnWithoutATrailingDelimiter()
		{
			// The text is in code page 1251. The last line is the only item row, and its final
			// value 2 has no delimiter after it.
			string file = TempFile(".pd", "PD\r\n;\r\nНомер;C;10\r\nP-1\r\nCD_M;C;10;NM_M;C;50;QTY;N;10\r\n77;Бинт;2\r\n", Encoding.GetEncoding(1251));

			IDigitalInvoiceItem item = CreateReader("PD").Read(file, new ParentContextData(0, 0)).Single().Items.Single();

			Assert.Equal("Бинт", item.Goods);
			Assert.Equal(2m, item.Quantity);
		}

		[Fact]
		public void DbfItemReturnsItsSeries()
		{
			// The DBF item class is reached by its full name through reflection and created with
			// its parameterless constructor.
			Type type = typeof(DigitalInvoiceReaderBase).Assembly.GetType("ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.DBF.DBFDigitalInvoiceItem");
			object item = Activator.CreateInstance(type);
			type.GetProperty("Series").SetValue(item, "S1");
			type.GetProperty("BestBefore").SetValue(item, new DateTime(2026, 1, 1));

			// GetSeries returns a series that carries the Series value set above.
			Assert.Equal("S1", ((IInvoiceItemMethods)item).GetSeries(5).SERIES_NUMBER);
		}

		/// <summary>
		/// The catalog's Товар with Идентификатор g1 supplies the name for the document line that
		/// refers to it through Товар="g1". The series and barcode come from ДополнительныйРеквизит
		/// elements, and the barcode is padded with spaces.
		/// </summary>
		private const string SelroroFile = "<?xml version=\"1.0\" encoding=\"utf-8\"?><КоммерческаяИнформация>" +
			"<Каталог><Товар Идентификатор=\"g1\" ИдентификаторВКаталоге=\"1\" Наименование=\"Бинт\"/></Каталог>" +
			"<Документ Номер=\"R-9\" Дата=\"05.02.2024\"><ТоварнаяПозиция Товар=\"g1\" Цена=\"12.5\" Количество=\"4\" Сумма=\"55\">" +
			"<ДополнительныйРеквизит Наименование=\"Номер серии\" Значение=\"S7\"/>" +
			"<ДополнительныйРеквизит Наименование=\"Штрих-код\" Значение=\" 460001 \"/>" +
			"<СуммаНалога Ставка=\"10\" Сумма=\"5\"/></ТоварнаяПозиция></Документ></КоммерческаяИнформация>";

		[Fact]
		public void SelroroReaderReadsDocumentsThroughTheCatalog()
		{
			string file = TempFile(".xml", SelroroFile, new UTF8Encoding(false));

			IDigitalInvoice invoice = CreateReader("Selroro").Read(file, new ParentContextData(0, 3)).Single();

			Assert.Equal("R-9", invoice.DocumentNumber);
			Assert.Equal(new DateTime(2024, 2, 5), invoice.Date);
			Assert.Equal(55m, invoice.Sum);
			// SumByItems 50 is 12.5 × 4, while Sum 55 matches the line's Сумма, which is 50 plus
			// the tax of 5.
			Assert.Equal(50m, invoice.SumByItems);
			IDigitalInvoiceItem item = invoice.Items.Single();
			Assert.Equal("g1", item.GoodsCode);
			Assert.Equal("Бинт", item.Goods);
			Assert.Equal("S7", item.Series);
			// The barcode is trimmed of the spaces around it.
			Assert.Equal("460001", item.Barcode);
		}

		[Fact]
		public void SelroroReaderNamesTheNodeOfAMissingRequiredAttribute()
		{
			// Removing Цена leaves the line without a required attribute.
			string file = TempFile(".xml", SelroroFile.Replace(" Цена=\"12.5\"", string.Empty), new UTF8Encoding(false));
			var error = Assert.Throws<InvalidOperationException>(() => CreateReader("Selroro").Read(file, new ParentContextData(0, 3)));
			Assert.Contains("'Цена'", error.Message);
			// The message names the attribute in quotes and the path from the root to the element
			// that lacks it.
			Assert.Contains("/КоммерческаяИнформация/Документ/ТоварнаяПозиция", error.Message);
		}
	}
}
