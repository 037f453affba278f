/*
 * Turns wholesale bids into outgoing invoices inside one SQL transaction. CreateInvoices loads
 * each bid and its lines under update locks. For each line it asks the lot selection policy for
 * lots, lets the status policy set line and bid statuses, and splits the chosen lots into invoices
 * keyed by recipient and store. Bids and invoices are only collected in memory until every bid is
 * processed. SaveAll then writes them on the same connection and transaction, followed by the
 * commit, and any exception rolls everything back and is rethrown. The bid list and invoice map
 * are instance fields and are not cleared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.InvoiceOut;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Managers;
using ralraRex.WholesaleBid.Data.Models;
using Dapper;
using System.Threading;

namespace ralraRex.WholesaleBid.Data
{
    public class InvoiceOutMaker
    {
        private readonly List<WHOLESALE_BID> _bids;
        /// <summary>
        /// One invoice per recipient and store pair, collecting items from every bid that shares
        /// the pair.
        /// </summary>
        private readonly Dictionary<InvoiceKey, INVOICE_OUT> _invoices;
        private readonly ILotSelectionPolicy _lotSelectionPolicy;
        private readonly IStatusChangingPolicy _statusChangingPolicy;
        /// <summary>
        /// Set by CreateInvoices and read by GetBid and SaveAll, so those helpers only work while
        /// CreateInvoices is running.
        /// </summary>
        private SqlConnection _connection;
        private SqlTransaction _transaction;

        public InvoiceOutMaker(
            ILotSelectionPolicy lotSelectionPolicy,
            IStatusChangingPolicy statusChangingPolicy)
        {
            if (lotSelectionPolicy == null)
                throw new ArgumentNullException("lotSelectionPolicy");
            if (statusChangingPolicy == null)
                throw new ArgumentNullException("statusChangingPolicy");

            _lotSelectionPolicy = lotSelectionPolicy;
            _statusChangingPolicy = statusChangingPolicy;
            _invoices = new Dictionary<InvoiceKey, INVOICE_OUT>();
            _bids = new List<WHOLESALE_BID>();
        }

        /// <summary>
        ///     В случае не удачи кидает исключение
        /// </summary>
        public void CreateInvoices(IEnumerable<Guid> bidIds, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Assigned in the using header so the helper methods reach the same open connection
            // and transaction.
            using (_connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                _connection.OpenConnection();

                using (_transaction = _connection.BeginTransaction())
                {
                    try
                    {
                        foreach (var bidId in bidIds)
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            var bid = GetBid(bidId);
                            // The bid is recorded before processing so SaveAll later writes its
                            // updated statuses.
                            _bids.Add(bid);

                            ProcessBid(bid, cancellationToken);
                        }

                        // Writing only after every bid is processed means a failure on any bid
                        // leaves nothing saved.
                        SaveAll();
                        _transaction.Commit();
                    }
                    catch
                    {
                        // A bare throw keeps the original exception and stack after the rollback.
                        _transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        private void ProcessBid(WHOLESALE_BID bid, CancellationToken cancellationToken)
        {
            foreach (var item in bid.Items)
            {
                // Invoice creation passes no store filter and never allows selection below
                // supplier price.
                var selectedLots = _lotSelectionPolicy.SelectLots(bid, item, null, false, cancellationToken);
                // The line status comes from the total quantity taken across all selected lots.
                _statusChangingPolicy.UpdateItemStatus(item, selectedLots.Sum(lot => lot.Quantity));

                // У lot (SelectedLot) есть непосредственно Price, PriceWithoutVat, PriceWithVat
                // используем для формирования документа реализации
                SplitLots(bid, item, selectedLots, cancellationToken);
            }

            // The bid status is derived only after every line of the bid has its status.
            _statusChangingPolicy.UpdateBidStatus(bid);
        }

        private void SaveAll()
        {
            var bidDataManager = new WholesaleBidDataManager(null);
            foreach (var bid in _bids)
            {
                bidDataManager.Save(bid, bid.Items, null, _connection, _transaction);
            }

            var invoiceOutManager = new INVOICE_OUT_BL();
            foreach (var invoice in _invoices.Values)
            {
                invoiceOutManager.Save(invoice, null, _connection, _transaction, ECreateDocReserve.Top);
            }
        }

        private void SplitLots(WHOLESALE_BID bid, WHOLESALE_BID_ITEM item, IEnumerable<SelectedLot> lots, CancellationToken cancellationToken)
        {
            foreach (var lot in lots)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var invoiceKey = new InvoiceKey(bid.ID_RECIPIENT, lot.IdStore);
                INVOICE_OUT invoiceOut;
                if (!_invoices.TryGetValue(invoiceKey, out invoiceOut))
                {
                    // A new invoice gets only a fresh id and the store; the recipient is held only
                    // in the key.
                    invoiceOut = CreateInvoice(bid, invoiceKey.IdStore);
                    _invoices.Add(invoiceKey, invoiceOut);
                }

                // Each selected lot becomes one invoice item linked to the invoice by its global
                // id.
                invoiceOut.Items.Add(CreateInvoiceItem(item, lot, invoiceOut.ID_INVOICE_OUT_GLOBAL));
            }
        }

        private INVOICE_OUT CreateInvoice(WHOLESALE_BID bid, long idStore)
        {
            var invoiceOut = new INVOICE_OUT
            {
                ID_INVOICE_OUT_GLOBAL = Guid.NewGuid(),
                ID_STORE = idStore
            };
            return invoiceOut;
        }

        private INVOICE_OUT_ITEM CreateInvoiceItem(WHOLESALE_BID_ITEM item, SelectedLot lot, Guid idInvoiceOut)
        {
            // Example: quantity 3, price with VAT 120, without VAT 100 gives PVAT_SAL 20,
            // PRICE_SAL 120, PSUM_SAL 60, SUM_SAL 360.
            var invoiceOutItem = new INVOICE_OUT_ITEM
            {
                ID_INVOICE_OUT_GLOBAL = idInvoiceOut,
                ID_INVOICE_OUT_ITEM_GLOBAL = Guid.NewGuid(),
                ID_LOT_GLOBAL = lot.IdLotGlobal,
                QUANTITY = lot.Quantity,
                PVAT_SAL = lot.PriceWithVat - lot.PriceWithoutVat,
                PRICE_SAL = lot.PriceWithVat,
                PSUM_SAL = lot.Quantity * (lot.PriceWithVat - lot.PriceWithoutVat),
                SUM_SAL = lot.Quantity * lot.PriceWithVat,
                VAT_DISCOUNT = 0,
                SUM_DISCOUNT = 0,
                ADPRICE_SAL = 0,
                ID_WHOLESALE_BID_ITEM = item.ID_WHOLESALE_BID_ITEM
            };
            return invoiceOutItem;
        }

        private WHOLESALE_BID GetBid(Guid id)
        {
            // Update locks taken inside the transaction stop other transactions from taking update
            // locks on these rows until commit or rollback.
            var bidQuery = "select * from dbo.WHOLESALE_BID with (updlock) where ID_WHOLESALE_BID = @id";
            var itemsQuery = "select * from dbo.WHOLESALE_BID_ITEM with (updlock) where ID_WHOLESALE_BID = @id";

            // Single throws when the id matches no bid row or more than one.
            var bid = _connection.Query<WHOLESALE_BID>(bidQuery, new { id }, _transaction).Single();
            bid.Items = new List<WHOLESALE_BID_ITEM>(_connection.Query<WHOLESALE_BID_ITEM>(itemsQuery, new { id }, _transaction));
            return bid;
        }

        /// <summary>
        /// Tuple supplies value equality and hashing, so equal recipient and store pairs find the
        /// same dictionary entry.
        /// </summary>
        private class InvoiceKey : Tuple<Guid, long>
        {
            public InvoiceKey(Guid idRecipient, long idStore)
                : base(idRecipient, idStore) {}

            public long IdStore
            {
                get { return Item2; }
            }
        }
    }
}
