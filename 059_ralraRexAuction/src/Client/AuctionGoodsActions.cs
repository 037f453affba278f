/*
 * Grid actions for auction goods rows: one deletes the row's goods record through the business
 * layer and refreshes the grid, the other opens a bid editing dialog for a goods record and saves
 * what changed. Both are enabled only when exactly one row is selected. On OK, the bid edit builds
 * a single change list from every bid the dialog returns plus each previously stored bid no longer
 * present, flagged as deleted.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client;
using ralraRex.Auction.BusinessObjects;

namespace ralraRex.Auction.Client
{
    public class AuctionGoodsActions
    {
        internal class DeleteAuctionGoodsAction : IPluginGridAction
        {
            #region IPluginGridAction Members

            public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }

            public void Execute(IGridController gridController, System.Data.DataRow row)
            {
                // The row is identified by its guid, and RefreshData runs after the delete so the
                // grid no longer shows the removed record.
                AuctionBl.Instance.DeleteAuctionGoods(gridController.RowGuid(row));
                gridController.RefreshData();
            }

            #endregion
        }

        internal class EditAuctionBidAction : IPluginGridAction
        {

            #region IPluginGridAction Members

            public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }

            /// <summary>
            /// Static so it can be called with just a goods id; returns true only when the dialog
            /// closed with OK, whether or not anything was saved.
            /// </summary>
            public static bool Execute(long auctionGoodsId)
            {
                bool result = false;
                var oldBids=AuctionBl.Instance.ListAuctionBids(null, auctionGoodsId);
                List<AUCTION_BID> changedBids = new List<AUCTION_BID>();
                using (AuctionBidForm bidForm = new AuctionBidForm(oldBids, true))
                {
                    bidForm.DefaultAuctionGoodsId = auctionGoodsId;
                    result = bidForm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                    if (result)
                    {
                        // Every bid returned by the form is saved, including unchanged ones.
                        var newBids = bidForm.ToList();
                        foreach (var newBid in newBids)
                            changedBids.Add(newBid);
                        foreach (var oldBid in oldBids)
                        {
                            // Old bids are matched to returned bids by global id. Example: stored
                            // A and B, dialog returns A and C, so A, C and B (flagged DELETED) are
                            // saved together.
                            if (!newBids.Exists((b) => { return b.ID_AUCTION_BID_GLOBAL == oldBid.ID_AUCTION_BID_GLOBAL; }))
                            {
                                oldBid.DELETED = true;
                                changedBids.Add(oldBid);
                            }
                        }
                        // Skips the save call when the dialog returned nothing and nothing was
                        // removed.
                        if (changedBids.Count > 0)
                            AuctionBl.Instance.SaveAuctionBidList(changedBids);
                    }
                }
                return result;
            }

            public void Execute(IGridController gridController, System.Data.DataRow row)
            {
                // The goods id comes from the row argument, not from the grid's current selection.
                long id_auction_goods = Utils.GetLong(row, "ID_AUCTION_GOODS");
                Execute(id_auction_goods);
            }

            #endregion
        }
    }
}
