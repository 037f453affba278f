/*
 * Immutable reserve request with three kinds, each built by a factory. New carries a bid and
 * target stores. Cancel and Confirm carry no bid, use Int32.MaxValue as level and set exactly one
 * of IsCancelled and IsConfirmed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.EShop.Core.Models.Reserve
{
    public class ReserveRequest
    {
        [JsonConstructor]
        public ReserveRequest(Guid idRequest, WHOLESALE_BID bid, Guid idOrder, string idOrderExternal, int reserveLevel, List<Guid> stores, bool isAllowSelectionLessThanSupplierPrice, bool isCancelled, bool isConfirmed)
        {
            IdRequest = idRequest;
            Bid = bid;
            ReserveLevel = reserveLevel;
            IsAllowSelectionLessThanSupplierPrice = isAllowSelectionLessThanSupplierPrice;
            // Stores is never null after construction: Cancel and Confirm pass null and get an
            // empty list, and JSON without stores does the same.
            Stores = stores ?? new List<Guid>();
            IsCancelled = isCancelled;
            IsConfirmed = isConfirmed;
            IdOrder = idOrder;
            IdOrderExternal = idOrderExternal;
        }

        public Guid IdRequest { get; private set; }

        public Guid IdOrder { get; private set; }

        public string IdOrderExternal { get; private set; }

        public WHOLESALE_BID Bid { get; private set; }
        public int ReserveLevel { get; private set; }
        public List<Guid> Stores { get; private set; }
        public bool IsAllowSelectionLessThanSupplierPrice { get; private set; }
        public bool IsCancelled { get; private set; }
        public bool IsConfirmed { get; private set; }

        public static ReserveRequest New(WHOLESALE_BID bid, Guid idOrder, string idOrderExternal, int level, List<Guid> stores, bool isAllowSelectionLessThanSupplierPrice)
        {
            if (bid == null)
                throw new ArgumentNullException("bid");

            // The bid's ID_WHOLESALE_BID becomes the request id.
            return new ReserveRequest(bid.ID_WHOLESALE_BID, bid, idOrder, idOrderExternal, level, stores, isAllowSelectionLessThanSupplierPrice, false, false);
        }

        public static ReserveRequest Cancel(Guid idRequest, Guid idOrder, string idOrderExternal)
        {
            return new ReserveRequest(idRequest, null, idOrder, idOrderExternal, Int32.MaxValue, null, false, true, false);
        }

        public static ReserveRequest Confirm(Guid idBid, Guid idOrder, string idOrderExternal)
        {
            // idBid is used as the request id, matching New, which also takes the request id from
            // the bid.
            return new ReserveRequest(idBid, null, idOrder, idOrderExternal, Int32.MaxValue, null, false, false, true);
        }
    }
}
