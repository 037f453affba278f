/*
 * Tests EdmImporter.GetIncomingInvoice on an XML invoice file written in windows-1251. It checks
 * the number, the seller INN, the buyer name, the base document, the totals and the item fields. A
 * second case checks that the sender is still the seller when the shipper element is removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ralraRex.EDM.Core;
using ralraRex.EDM.Core.Infrastucture;
using Xunit;

namespace ralraRex.EDM.Tests
{
    public class IncomingInvoiceFileTests
    {
        /// <summary>
        /// The file holds one item: 2 units at 100, so 200 without VAT at a 10% rate and 220 with
        /// it. Totals give 200, 220 and 20 of VAT. The ГрузОт element holds only ОнЖе, marking the
        /// shipper as the seller itself.
        /// </summary>
        private const string Upd = @"<?xml version=""1.0"" encoding=""windows-1251""?>
<Файл ИдФайл=""ON_SCHFDOPPR_1_2_20210305_1"">
  <Документ КНД=""1115131"">
    <СвСчФакт НомерСчФ=""А-15"" ДатаСчФ=""05.03.2021"">
      <СвПрод><ИдСв><СвЮЛУч НаимОрг=""ООО Поставщик"" ИННЮЛ=""7707083893"" КПП=""773601001""/></ИдСв></СвПрод>
      <ГрузОт><ОнЖе>он же</ОнЖе></ГрузОт>
      <ГрузПолуч><ИдСв><СвЮЛУч НаимОрг=""ООО Аптека"" ИННЮЛ=""7736207543"" КПП=""770401001""/></ИдСв></ГрузПолуч>
      <СвПокуп><ИдСв><СвЮЛУч НаимОрг=""ООО Аптека"" ИННЮЛ=""7736207543""/></ИдСв></СвПокуп>
    </СвСчФакт>
    <ТаблСчФакт>
      <СведТов НомСтр=""1"" НаимТов=""Аспирин"" КолТов=""2"" ЦенаТов=""100"" СтТовБезНДС=""200"" НалСт=""10%"" СтТовУчНал=""220"">
        <ДопСведТов КодТов=""A-1"" НаимЕдИзм=""уп""/>
      </СведТов>
      <ВсегоОпл СтТовБезНДСВсего=""200"" СтТовУчНалВсего=""220"" СумНалВсего=""20""/>
    </ТаблСчФакт>
    <СвПродПер><СвПер><ОснПер НаимОсн=""Договор"" НомОсн=""Д-1"" ДатаОсн=""01.01.2021""/></СвПер></СвПродПер>
  </Документ>
</Файл>";

        [Fact]
        public void AnInvoiceFileIsReadWithTheSellerAsShipper()
        {
            // A unique suffix keeps parallel or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "ON_SCHFDOPPR_1_2_20210305_" + Guid.NewGuid().ToString("N") + ".xml");
            // The file is written in the encoding its declaration names, so the Cyrillic names and
            // values read back unchanged.
            File.WriteAllText(path, Upd, Encoding.GetEncoding(1251));
            try
            {
                var importer = new EdmImporter(new SettingsManager(new FakeEnvironment()), new FakeDocumentEntities(), new FakeContractors(), new FakeProvider(), new FakeDocuments(), new AutoMapperConfiguration().Configure().CreateMapper());

                var invoice = importer.GetIncomingInvoice(path);

                Assert.Equal("А-15", invoice.Number);
                // The sender carries the seller's INN because the shipper is marked as the seller.
                Assert.Equal("7707083893", invoice.Sender.Inn);
                Assert.Equal("ООО Аптека", invoice.Recipient.Name);
                Assert.Equal("Д-1", invoice.BaseDocumentNumber);
                // SumWithVat and SumVat come from the ВсегоОпл totals. The item row carries no VAT
                // amount, yet its SumVat must be 20, which is 220 − 200.
                Assert.Equal(220m, invoice.SumWithVat);
                Assert.Equal(20m, invoice.SumVat);
                var item = invoice.Items.Single();
                Assert.Equal("A-1", item.GoodsCode);
                Assert.Equal(20m, item.SumVat);
            }
            finally
            {
                // The temporary file is removed even when an assertion fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void AnInvoiceFileWithoutAShipperIsReadWithTheSellerAsSender()
        {
            string path = Path.Combine(Path.GetTempPath(), "ON_SCHFDOPPR_1_2_20210305_" + Guid.NewGuid().ToString("N") + ".xml");
            // Without the ГрузОт element, the sender must still carry the seller's INN.
            File.WriteAllText(path, Upd.Replace("<ГрузОт><ОнЖе>он же</ОнЖе></ГрузОт>", ""), Encoding.GetEncoding(1251));
            try
            {
                var importer = new EdmImporter(new SettingsManager(new FakeEnvironment()), new FakeDocumentEntities(), new FakeContractors(), new FakeProvider(), new FakeDocuments(), new AutoMapperConfiguration().Configure().CreateMapper());

                Assert.Equal("7707083893", importer.GetIncomingInvoice(path).Sender.Inn);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
