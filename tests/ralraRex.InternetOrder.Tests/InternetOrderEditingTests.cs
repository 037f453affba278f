/*
 * Checks which processing actions of the internet-order list are enabled for a parent order and
 * which for a child order.
 */
using System;
using System.Data;
using ralraRex.InternetOrder.Client;
using Xunit;

namespace ralraRex.InternetOrder.Tests
{
    /// <summary>
    /// Part 129's order processing: the list's processing actions, for parent and child orders.
    /// </summary>
    public class InternetOrderEditingTests
    {
        /// <summary>
        /// A row whose own id equals this parent id is the parent order, and a row with another id
        /// under it is a child.
        /// </summary>
        private static readonly Guid Parent = Guid.NewGuid();

        /// <summary>
        /// Builds a row with every column the actions read; the hub columns stay null and
        /// prepayment is false.
        /// </summary>
        private static DataRow Row(string state, Guid id, Guid parent)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID_INTERNET_ORDER_GLOBAL", typeof(Guid));
            table.Columns.Add("ID_INTERNET_ORDER_PARENT_GLOBAL", typeof(Guid));
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            table.Columns.Add("IS_HUB_ITEM_EXISTS", typeof(string));
            table.Columns.Add("HUB_INVOICE_STATE", typeof(string));
            table.Columns.Add("INTERNET_ORDER_PREPAYMENT", typeof(bool));
            return table.Rows.Add(id, parent, state, null, null, false);
        }

        [Fact]
        public void Processing_OnlyParentOrders_InvoiceOut_OnlyChildOrders()
        {
            DataRow parent = Row("SAVE", Parent, Parent);
            DataRow child = Row("SAVE", Guid.NewGuid(), Parent);

            // Processing, prereservation and lock release apply to the parent only; outgoing
            // invoices are made for the child only.
            Assert.True(new InternetOrderProcAction().IsEnabled(null, parent));
            Assert.False(new InternetOrderProcAction().IsEnabled(null, child));
            Assert.True(new InternetOrderPrereserveAction().IsEnabled(null, parent));
            // A parent in WAIT_HUB can't be prereserved.
            Assert.False(new InternetOrderPrereserveAction().IsEnabled(null, Row("WAIT_HUB", Parent, Parent)));
            Assert.True(new InternetOrderReleaseLockByRequest().IsEnabled(null, parent));
            Assert.False(new InternetOrderReleaseLockByRequest().IsEnabled(null, child));
            Assert.True(new InternetOrderInvoiceOutCreateAction().IsEnabled(null, child));
            Assert.False(new InternetOrderInvoiceOutCreateAction().IsEnabled(null, parent));
        }
    }
}
