using System;
using System.Data;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.DigitalInvoicesImport;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import;
using ralraRex.InvoiceOut;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    /// <summary>
    /// Part 136: the invoice journal's actions as the client's grid creates them (by class and
    /// assembly name), the e-invoice checksum of posting and the import form's alternate-matching box.
    /// </summary>
    public class InvoiceProcessingJoinTests
    {
        private static IPluginGridAction Create(string typeName)
        {
            return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
            {
                AssemblyName = "ralraRex.Invoice.Client",
                TypeName = "ralraRex.Invoice.Client." + typeName
            });
        }

        private const string Synonims = "DigitalInvoicesImport.Import.CustomGoodsConcur.";

        // Posting is offered for a saved invoice only; edit, copy, GTD edit, loading from stock and the
        // synonym editor's edit and copy need a row.
        [Fact]
        public void JournalActionsFollowTheRowAndItsState()
        {
            var table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            DataRow saved = table.Rows.Add("SAVE");

            Assert.True(Create("ProcInvoiceAction").IsEnabled(null, saved));
            Assert.False(Create("ProcInvoiceAction").IsEnabled(null, table.Rows.Add("PROC")));
            Assert.True(Create("AddInvoiceAction").IsEnabled(null, null));
            Assert.True(Create(Synonims + "InvoiceImportSynonimAdd").IsEnabled(null, null));
            foreach (var name in new[] { "EditInvoiceAction", "CopyInvoiceAction", "EditGtd", "LoadInvoiceFromStock",
                Synonims + "InvoiceImportSynonimEdit", Synonims + "InvoiceImportSynonimCopy" })
            {
                Assert.True(Create(name).IsEnabled(null, saved), name);
                Assert.False(Create(name).IsEnabled(null, null), name);
            }
            Assert.IsAssignableFrom<IPluginModule>(MetaNetType.CreateInstance(new MetaNetType
            {
                AssemblyName = "ralraRex.Invoice.Client",
                TypeName = "ralraRex.Invoice.Client.AcceptInvoice.AcceptInvoice"
            }));
        }

        // The receiver's checksum of an e-invoice agrees with the sender's (139's INVOICE_OUT.GetChecksum,
        // whose last two characters go into the document title), whatever the line order; a changed
        // quantity no longer matches.
        [Fact]
        public void ChecksumOfTheReceivedInvoiceMatchesTheSenders()
        {
            var date = new DateTime(2024, 3, 5);
            var sent = new INVOICE_OUT { DOC_NUM = "A-1", DATE = date, DOC_DATE = date, INN_FROM = "1", INN_TO = "2" };
            sent.Items.Add(new INVOICE_OUT_ITEM { GOODS_CODE = "123", QUANTITY = 5, PRICE_NET = 10.5m, VAT_SAL = 10 });
            sent.Items.Add(new INVOICE_OUT_ITEM { GOODS_CODE = "77", QUANTITY = 1, PRICE_NET = 200m, VAT_SAL = 20 });
            var checksum = sent.GetChecksum();
            var title = checksum.Substring(checksum.Length - 2).ToLowerInvariant();

            var received = new INVOICE { INCOMING_NUMBER = "A-1", INCOMING_DATE = date };
            received.Items.Add(new INVOICE_ITEM { GOODS_CODE = "77", QUANTITY = 1, SUPPLIER_PRICE = 200m, SUPPLIER_VAT = 20 });
            received.Items.Add(new INVOICE_ITEM { GOODS_CODE = "123", QUANTITY = 5, SUPPLIER_PRICE = 10.5m, SUPPLIER_VAT = 10 });

            Assert.True(DigitalInvoceHelper.IsChecksumValid(received, " " + title));
            received.Items[0].QUANTITY = 2;
            Assert.False(DigitalInvoceHelper.IsChecksumValid(received, title));
        }

        // Any flags value, zero included, checks the alternate-matching box without opening its dialog; null clears it.
        [Fact]
        public void AlternateMatchingBoxFollowsItsFlags()
        {
            using (var box = new AlternateConcursionCheckBox())
            {
                box.Flags = 0;
                Assert.True(box.Checked);
                box.Flags = null;
                Assert.False(box.Checked);
            }
        }
    }
}
