/*
 * Provides the plugin grid actions for the specification summary view: editing one row, creating
 * an order from the selected rows, and adding a delivery schedule entry for one row's bid. Each
 * Execute builds a fresh controller, and each action is enabled according to the selection count.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client;

namespace ralraRex.Auction.Client
{
    public class SpecificationSummaryAction
    {
        /// <summary>
        /// Enabled only with exactly one selected row; opens that row in Update mode.
        /// </summary>
        internal class EditSpecificationSummaryAction : ralraRex.MetaData.Core.IPluginGridAction
        {
            public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                return (gridController.SelectedRows().Count == 1);
            }

            public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                AuctionSpecificationSummaryController controller = new AuctionSpecificationSummaryController(gridController);
                controller.Edit(new ralraRex.MetaData.Client.DataRowItem(gridController, row), ralraRex.MetaData.Core.EEditMode.Update);
            }
        }

        /// <summary>
        /// Allows several rows; the one-supplier rule is enforced inside CreateAuctionOrder, which
        /// throws otherwise.
        /// </summary>
        internal class CreateAuctionOrderSpecificationSummaryAction : ralraRex.MetaData.Core.IPluginGridAction
        {
            public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                return (gridController.SelectedRows().Count >= 1);
            }

            public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                AuctionSpecificationSummaryController controller = new AuctionSpecificationSummaryController(gridController);
                controller.CreateAuctionOrder(gridController);
            }
        }

        internal class CreateAuctionDeliverySchemeAction : ralraRex.MetaData.Core.IPluginGridAction
        {
            #region IPluginGridAction Members

            public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                return (gridController.SelectedRows().Count == 1);
            }

            public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
            {
                // The bid id comes from the row passed to the action, not from the grid selection.
                long ID_AUCTION_BID = row.Field<long>("ID_AUCTION_BID");
                PluginFormView view = AppManager.GetPluginView("AUCTION_SPECIFICATION_SUMMARY");
                // The controller is bound to the delivery schedule grid of the
                // AUCTION_SPECIFICATION_SUMMARY plugin view, not to the grid the action came from.
                IGridController grid = view.Grid("AUCTION_DELIVERY_SCHEDULE");
                AuctionDeliveryScheduleController controller = new AuctionDeliveryScheduleController(grid);
                
                controller.Add(ID_AUCTION_BID);

                // Refreshes the originating summary grid so the new delivery entry is reflected
                // there.
                gridController.RefreshData();
            }

            #endregion
        }
    }
}
