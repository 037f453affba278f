using System;
using System.Collections.Generic;
using ralraRex.Invoice.Client.XmlLoader;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class XmlLoaderPriceTests
    {
        /// <summary>
        /// A file line with the gross price, the quantity and the VAT rate gets its net price,
        /// the producer's gross price and the line sums filled in.
        /// </summary>
        [Fact]
        public void MissingPricesAndSumsComeFromTheVatRate()
        {
            var item = new InvoiceItem();
            item.Fill(new Dictionary<string, string>
            {
                { "QUANTITY", "2" }, { "SUPPLIER_VAT", "10" }, { "SUPPLIER_PRICE", "110" }, { "PRODUCER_PRICE0", "80" }
            });

            Assert.Equal(100m, item.SUPPLIER_PRICE0);
            Assert.Equal(88m, item.PRODUCER_PRICE);
            Assert.Equal(220m, item.SUPPLIER_SUM);
            Assert.Equal(200m, item.SUPPLIER_SUM0);
            Assert.Equal(20m, item.SUPPLIER_SVAT);
        }

        /// <summary>
        /// A best-before date in month/year form naming no month (13/25) is read as no date, by
        /// both the XML and the Gardelia loaders.
        /// </summary>
        [Fact]
        public void MonthYearDateOfNoSuchMonthIsNoDate()
        {
            var item = new InvoiceItem();
            item.Fill(new Dictionary<string, string> { { "BEST_BEFORE", "13/25" } });
            Assert.Equal(DateTime.MinValue, item.BEST_BEFORE);
            var gardelia = new ralraRex.Invoice.Client.GardeliaLoader.InvoiceItem();
            gardelia.Fill(new Dictionary<string, string> { { "BEST_BEFORE", "13/25" } }, 1);
            Assert.Equal(DateTime.MinValue, gardelia.BEST_BEFORE);
        }
    }
}
