/*
 * Sets line and bid statuses from quantities. A line fails when nothing was taken, is fully
 * processed when the total equals its ordered quantity, and is partly processed otherwise. A bid's
 * status follows from the set of its lines' statuses, which can first be recomputed from each
 * line's RESERVED value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Data
{
    public class WholesaleStatusChangingPolicy : IStatusChangingPolicy
    {
        public void UpdateItemStatus(WHOLESALE_BID_ITEM item, int totalQuantity)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // Negative totals are rejected; a total above the ordered quantity is not equal to it
            // and so lands in PartlyProcessed.
            if (totalQuantity < 0)
                throw new InvalidOperationException("selectedQuantity less than zero o_O");

            // можно бы было сделать зарезервацию и здесь проверять какое количество хватило для полной зарезервации
            //  т.к. статус позиции должен меняться только после попытки зарезервировать товар
            if (totalQuantity == 0)
                item.Status = BidItemStatus.Failed;
            else if (totalQuantity == item.QUANTITY)
                item.Status = BidItemStatus.FullyProcessed;
            else item.Status = BidItemStatus.PartlyProcessed;
        }

        public void UpdateBidStatus(WHOLESALE_BID bid, bool updateItemsStatus = false)
        {
            if (bid == null)
                throw new ArgumentNullException("bid");

            if (updateItemsStatus)
            {
                foreach (var item in bid.Items)
                {
                    // A null RESERVED counts as zero, which makes the line Failed.
                    var totalQuantity = item.RESERVED ?? 0;
                    UpdateItemStatus(item, totalQuantity);
                }
            }

            // E.g. {Failed, FullyProcessed} gives PartlyProcessed, {Failed} gives Failed,
            // {FullyProcessed} gives FullyProcessed; an empty bid, or any set matching none of the
            // branches, throws.
            var statuses = new HashSet<BidItemStatus>(bid.Items.Select(i => i.Status));
            if (statuses.Contains(BidItemStatus.PartlyProcessed) ||
                 (statuses.Contains(BidItemStatus.Failed) && statuses.Contains(BidItemStatus.FullyProcessed)))
            {
                bid.Status = BidStatus.PartlyProcessed;
            }
            else if (statuses.Contains(BidItemStatus.Failed) && !statuses.Contains(BidItemStatus.FullyProcessed))
            {
                bid.Status = BidStatus.Failed;
            }
            else if (statuses.Count == 1 && statuses.Contains(BidItemStatus.FullyProcessed))
            {
                bid.Status = BidStatus.FullyProcessed;
            }
            else throw new InvalidOperationException("Неконсистетное состояние элементов заявки");
        }
    }
}
