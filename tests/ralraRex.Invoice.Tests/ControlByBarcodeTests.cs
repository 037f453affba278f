using System.Data;
using ralraRex.Invoice.Client.Actions;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class ControlByBarcodeTests
    {
        /// <summary>
        /// The journal's barcode control action (opens InvoiceControlByBarcodeForm) is offered only
        /// for a selected invoice in the SAVE state.
        /// </summary>
        [Fact]
        public void OfferedOnlyForSavedInvoice()
        {
            var table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            var action = new ControlByBarcode();

            Assert.True(action.IsEnabled(null, table.Rows.Add("SAVE")));
            Assert.False(action.IsEnabled(null, table.Rows.Add("PROC")));
            Assert.False(action.IsEnabled(null, null));
        }
    }
}
