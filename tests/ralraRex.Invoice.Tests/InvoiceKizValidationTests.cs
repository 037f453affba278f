/*
 * Builds an INVOICE with one line of a fixed GTIN and checks scans against it through
 * IKizItemValidation.Validate. It then builds single INVOICE_ITEMs, each with one scanned code,
 * and reads the Message of the line's series check. That check is loaded by name from the client
 * assembly and created with the item as its only constructor argument.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    /// <summary>
    /// The invoice's check of scanned marking codes (IKizItemValidation): a GTIN the document does
    /// not hold, and scans beyond the quantity of the lines with that GTIN; the line's check that its
    /// codes are of its series and expiry (InvalidKizSerieValidationError, as the invoice form runs it).
    /// </summary>
    public class InvoiceKizValidationTests
    {
        private const string Gtin = "04601234567890";

        private static INVOICE Invoice(decimal quantity)
        {
            var invoice = new INVOICE();
            invoice.Items.Add(new INVOICE_ITEM { GTIN = Gtin, QUANTITY = quantity, ID_INVOICE_ITEM_GLOBAL = Guid.NewGuid() });
            // RefreshGtins is called once the line is in Items, so whatever it gathers from the
            // lines includes this GTIN.
            invoice.RefreshGtins();
            return invoice;
        }

        [Fact]
        public void GtinMissingFromTheDocumentIsReported()
        {
            IKizItemValidation invoice = Invoice(1);
            // A GTIN that no line holds gives a warning, and the message names that GTIN.
            var result = invoice.Validate(new KizItem { GTIN = "04600000000000" }, "GTIN");
            Assert.Equal(EKizItemValidationType.Warning, result.ValidationType);
            Assert.Contains("04600000000000", result.Message);
        }

        [Fact]
        public void ScansBeyondTheQuantityAreErrorsInScanOrder()
        {
            IKizItemValidation invoice = Invoice(2);
            var scans = new KizItem[3];
            var tag = new Tuple<int, KizItem>[3];
            for (int i = 0; i < 3; i++)
            {
                scans[i] = new KizItem { GTIN = Gtin };
                // Each tag entry pairs a scan with its position.
                tag[i] = Tuple.Create(i, scans[i]);
            }
            // All three scans share the same tag array, which sets out their order. With a
            // quantity of 2, the first two scans pass and the third, beyond the quantity, is an
            // error.
            foreach (var scan in scans)
                scan.Tag = tag;

            Assert.True(invoice.Validate(scans[0], "GTIN").IsValid);
            Assert.True(invoice.Validate(scans[1], "GTIN").IsValid);
            var third = invoice.Validate(scans[2], "GTIN");
            Assert.Equal(EKizItemValidationType.Error, third.ValidationType);
            Assert.False(third.IsValid);
        }

        private static string SerieError(string batch, string expiry)
        {
            var item = new INVOICE_ITEM { SeriesNumber = "S1", BestBefore = new DateTime(2027, 3, 31) };
            item.Kiz.Add(new KizItem("K1") { BATCH = batch, EXPIRATION_DATE = expiry });
            // The true argument makes a missing type throw instead of returning null.
            Type error = typeof(ralraRex.Invoice.Client.InvoiceForm).Assembly.GetType("ralraRex.Invoice.Client.Validation.InvalidKizSerieValidationError", true);
            return ((BaseSummaryValidationError)Activator.CreateInstance(error, item)).Message;
        }

        [Fact]
        public void CodeOfAnotherSeriesOrExpiryThanItsLineIsReported()
        {
            // A batch that differs from the line's series only in case passes with no message.
            // Another series, or an expiry that differs in its last two characters, gives a
            // message that starts with the series or the expiry wording.
            Assert.True(string.IsNullOrEmpty(SerieError("s1", "270300")));
            Assert.StartsWith("Серия", SerieError("S2", "270300"));
            Assert.StartsWith("Срок годности", SerieError("S1", "270315"));
        }
    }
}
