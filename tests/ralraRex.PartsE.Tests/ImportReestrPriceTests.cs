/*
 * Writes a semicolon-separated price file in code page 1251, with a header and one body line. It
 * loads the file through ReestrPriceLoaderCSV and checks the fields mapped from that line.
 */
using System.IO;
using System.Text;
using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.ImportReestrPrice.Client;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    public class ImportReestrPriceTests
    {
        /// <summary>
        /// The CSV loader skips the header line and maps code, name and price of each body line.
        /// </summary>
        [Fact]
        public void CsvLoaderReadsPriceLinesAfterTheHeader()
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllText(fileName,
                "NPP;GOODS_CODE;GOODS_NAME;LEK_FORM;DOSAGE;PRODUCER;MIN_REG;MAX_PRICE_SUP;REESTR_PRICE\r\n" +
                "1;123;Аспирин;табл.;500 мг;Байер;;;12,5\r\n", Encoding.GetEncoding(1251));
            try
            {
                IReestrPriceLoader loader = new ReestrPriceLoaderCSV();
                IReestrPriceFile file = loader.Load(fileName);
                var item = new REESTR_PRICE_ITEM();

                // The test calls ReadLine before AssignPriceListItem, which maps the line just
                // read into item.
                Assert.True(file.HasMoreData());
                file.ReadLine();
                loader.AssignPriceListItem(file, item);

                Assert.Equal(123L, item.GOODS_CODE);
                Assert.Equal("Аспирин", item.GOODS_NAME);
                Assert.Equal(12.5m, item.REESTR_PRICE);
                // With a single body line, nothing is left after one read.
                Assert.False(file.HasMoreData());
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
