/*
 * Defines two grid actions that mark or unmark a bid as the auction winner. Each is enabled only
 * while exactly one grid row is selected. Both read the bid id from the row passed to Execute and
 * call AuctionBl.Instance.SetWinner, with true to set the winner and false to remove it.
 */
namespace ralraRex.Auction.Client
{
    using System.Data;
    using BusinessObjects;
    using MetaData.Core;


    public class AuctionBidActions
    {
        #region Nested classes

        internal class SelectAuctionWinnerAction : IPluginGridAction
        {
            public bool IsEnabled(IGridController gridController, DataRow row)
            {
                // With zero or several rows selected the action is disabled, so setting a winner
                // happens for one bid at a time.
                return gridController.SelectedRows().Count == 1;
            }


            public void Execute(IGridController gridController, DataRow row)
            {
                // Unboxes the value directly, so a DBNull or an integer of another type in this
                // column throws InvalidCastException.
                var auctionBidId = (long) row["ID_AUCTION_BID"];

                AuctionBl.Instance.SetWinner(auctionBidId, true);
            }
        }


        internal class DeleteAuctionWinnerAction : IPluginGridAction
        {
            public bool IsEnabled(IGridController gridController, DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }


            public void Execute(IGridController gridController, DataRow row)
            {
                // Same id lookup as the select action; only the flag passed to SetWinner differs.
                var auctionBidId = (long) row["ID_AUCTION_BID"];

                AuctionBl.Instance.SetWinner(auctionBidId, false);
            }
        }

        #endregion
    }
}
