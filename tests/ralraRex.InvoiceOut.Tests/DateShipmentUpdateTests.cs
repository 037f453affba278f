/*
 * Builds a one-row DataTable with STATE and DATE_SHIPMENT columns and asks
 * InvoiceOutDateShipmentUpdate.IsEnabled about the row, passing null as the first argument.
 */
using System;
using System.Data;
using Xunit;

namespace ralraRex.InvoiceOut.Tests
{
    public class DateShipmentUpdateTests
    {
        private static DataRow Row(string state, object dateShipment)
        {
            var table = new DataTable();
            table.Columns.Add("STATE", typeof(string));
            table.Columns.Add("DATE_SHIPMENT", typeof(DateTime));
            // Rows.Add returns the row it created, so each call gets a row in a table of its own.
            return table.Rows.Add(state, dateShipment);
        }

        /// <summary>
        /// The shipment date is entered only for posted invoices that have none yet.
        /// </summary>
        [Fact]
        public void OnlyPostedInvoicesWithoutShipmentDateAreOffered()
        {
            var action = new InvoiceOutDateShipmentUpdate();
            Assert.True(action.IsEnabled(null, Row("PROC", DBNull.Value)));
            Assert.False(action.IsEnabled(null, Row("SAVE", DBNull.Value)));
            // A PROC row that already has a date is refused too, so both conditions must hold.
            Assert.False(action.IsEnabled(null, Row("PROC", new DateTime(2024, 3, 1))));
        }
    }
}
