using System;
using ralraRex.Invoice.Client.GardeliaLoader;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class GardeliaCertificateTests
    {
        /// <summary>
        /// A three-part certificate whose last part starts with the day: the whole date is read.
        /// </summary>
        [Fact]
        public void ThreePartCertificateKeepsTheFirstDateDigit()
        {
            var item = new InvoiceItem();
            item.LoadCectificates("С^РОСС RU.01^10.10.2020 Орган");
            Assert.Equal(new DateTime(2020, 10, 10), item.CERTIFICATES[0].CERT_DATE);
            Assert.Equal("Орган", item.CERTIFICATES[0].CERT_ORGAN);
        }
    }
}
