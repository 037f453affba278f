/*
 * Data access contract for wholesale bids and their lines. It covers reading a bid or its child
 * bids, saving a bid with its lines and optional reserve lines in its own transaction or in one
 * the caller supplies, status changes, cancellation checks, and the interfirm movings tied to a
 * bid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.WholesaleBid.Data.Models;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.WholesaleBid.Data.Interfaces
{
    public interface IWholesaleBidDataManager
    {
        WHOLESALE_BID GetById(Guid idBid, bool loadItems);
        List<WHOLESALE_BID> GetChildren(Guid idParentBid, bool loadItems);
        void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IList<DocReserveItem> reserveItems);
        void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IList<DocReserveItem> reserveItems, IDbConnection connection, IDbTransaction transaction);
        // The forms the order dispatcher (098) calls: the bid with its items, no reserve lines.
        WHOLESALE_BID GetById(Guid idBid);
        List<WHOLESALE_BID> GetChildren(Guid idParentBid);
        void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items);
        void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IDbConnection connection, IDbTransaction transaction);
        /// <summary>
        /// Refreshes reserves under the root, gives the reloaded root to changeStatus, then stores
        /// the status it leaves, all in one transaction; bid returns that reloaded root.
        /// </summary>
        void UpdateRootReserves(Guid idRoot, out WHOLESALE_BID bid, Action<WHOLESALE_BID> changeStatus);
        void ChangeStatus(Guid idBid, BidStatus status);
        bool IsCancelled(Guid idBid);
        IList<INTERFIRM_MOVING> CreateInterfirmMovings(SqlConnection connection, IDbTransaction transaction, Guid idBid, string idOrderExternal);
        bool IsInterfirmMovingsExists(Guid idBid);
        bool IsInterfirmMovingsProcOrGoodsSentExists(Guid idBid);
        /// <summary>
        /// withChilrendBids widens the search from the bid alone to the bid plus its direct child
        /// bids.
        /// </summary>
        IList<Guid> GetSavedInterfirmMovingsIds(Guid idBid, bool withChilrendBids);
    }
}
