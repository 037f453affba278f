/*
 * Checks how WholesaleStatusChangingPolicy.UpdateBidStatus sets a bid's status from the RESERVED
 * amounts of its items.
 */
using System.Collections.Generic;
using ralraRex.WholesaleBid.Data;
using ralraRex.WholesaleBid.Data.Models;
using Xunit;

namespace ralraRex.EShop.Tests
{
	public class ReserveStatusTests
	{
		/// <summary>
		/// Every item asks for 2, and each argument becomes one item's RESERVED, with null meaning
		/// nothing was reserved.
		/// </summary>
		private static WHOLESALE_BID Bid(params int?[] reserved)
		{
			var bid = new WHOLESALE_BID { Items = new List<WHOLESALE_BID_ITEM>() };
			foreach (int? r in reserved)
				bid.Items.Add(new WHOLESALE_BID_ITEM { QUANTITY = 2, RESERVED = r });
			return bid;
		}

		[Fact]
		public void BidStatusFollowsTheReservesOfItsItems()
		{
			var policy = new WholesaleStatusChangingPolicy();

			WHOLESALE_BID full = Bid(2, 2);
			policy.UpdateBidStatus(full, true);
			Assert.Equal(BidStatus.RESERVED, full.Status);

			// With one item fully reserved and one at null, the bid is PartlyProcessed and only
			// the unreserved item is marked Failed.
			WHOLESALE_BID mixed = Bid(2, null);
			policy.UpdateBidStatus(mixed, true);
			Assert.Equal(BidStatus.PartlyProcessed, mixed.Status);
			Assert.Equal(BidItemStatus.Failed, mixed.Items[1].Status);

			// Items reserved at 0 count as unreserved, so a bid with none reserved ends in ERROR.
			WHOLESALE_BID none = Bid(0, 0);
			policy.UpdateBidStatus(none, true);
			Assert.Equal(BidStatus.ERROR, none.Status);

			// A bid with no items and false as the second argument throws
			// InvalidOperationException.
			Assert.Throws<System.InvalidOperationException>(() => policy.UpdateBidStatus(Bid(), false));
		}
	}
}
