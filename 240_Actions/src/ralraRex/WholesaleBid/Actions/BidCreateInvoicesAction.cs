/*
 * Creates outgoing invoices for the bids selected in a grid: each selected row is turned into its
 * GUID, and the whole set goes to one invoice maker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.WholesaleBid.Data;

namespace ralraRex.WholesaleBid.Actions
{
    public class BidCreateInvoicesAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            List<DataRow> selectedItems = gridController.SelectedRows();
            InvoiceOutMaker invoicePacker = new InvoiceOutMaker(new ralraRex.WholesaleBid.Data.WholesaleLotSelectionPolicy(),
                                                                new ralraRex.WholesaleBid.Data.WholesaleStatusChangingPolicy());
            IEnumerable<Guid> bidGuids = selectedItems.Select(gridController.RowGuid);
            // CancellationToken.None means the run cannot be cancelled from this action.
            invoicePacker.CreateInvoices(bidGuids, CancellationToken.None);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            List<DataRow> selectedItems = gridController.SelectedRows();
            // Enabled only when at least one row is selected; a null or empty selection disables
            // it, and the passed row is ignored.
            return (selectedItems != null && selectedItems.Count > 0);
        }
    }
}
