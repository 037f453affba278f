/*
 * Grid actions for delivery schedule rows, grouped as nested classes inside an otherwise empty
 * container class. The add action is tied to the plugin form's MASTER grid: it is enabled only
 * when that grid exists and has a selected row, and it creates a schedule for that row's
 * ID_AUCTION_BID. The edit and delete actions need exactly one selected row in the acting grid and
 * hand a row to AuctionDeliveryScheduleController.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionDeliveryScheduleAction
    {
        internal class AddDeliveryScheduleActionByCurrentSpecificationSummary : IPluginGridAction
        {
            #region Implementation of IPluginGridAction

            public bool IsEnabled(IGridController gridController, DataRow row)
            {
                // The schedule belongs to the row chosen in the separate MASTER grid, not to a row
                // in the grid this action sits on.
                var ss = gridController.PluginForm.Grid("MASTER");
                if (null == ss) return false;
                return null != ss.SelectedRow();
            }

            public void Execute(IGridController gridController, DataRow row)
            {
                var ss = gridController.PluginForm.Grid("MASTER");
                // Without a MASTER grid there is nothing to attach a schedule to, so the action
                // does nothing.
                if (null == ss) return;

                // The selection can change between IsEnabled and Execute, so it is checked again,
                // and a missing selection is reported with an exception instead of a silent
                // return.
                if (ss.SelectedRow() == null)
                {
                    throw new Exception(string.Format("Не выбрана сводная спецификация, для которой создается график поставки."));
                }
                var srow = ss.SelectedRow();
                var controller = new AuctionDeliveryScheduleController(gridController);
                // Field<long> reads ID_AUCTION_BID as a long and throws if the column holds
                // DBNull.
                controller.Add(srow.Field<long>("ID_AUCTION_BID"));
            }
            #endregion
        }

        #region [EditDeliveryScheduleAction]

        internal class EditDeliveryScheduleAction : IPluginGridAction
        {
            #region Implementation of IPluginGridAction
            public bool IsEnabled(IGridController gridController, DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }

            public void Execute(IGridController gridController, DataRow row)
            {
                var controller = new AuctionDeliveryScheduleController(gridController);
                // Opens the row passed to Execute in update mode.
                controller.Edit(new DataRowItem(gridController, row), EEditMode.Update);
            }
            #endregion
        }
        #endregion

        #region [DeleteDeliveryScheduleAction]

        internal class DeleteDeliveryScheduleAction : IPluginGridAction
        {
            #region Implementation of IPluginGridAction
            public bool IsEnabled(IGridController gridController, DataRow row)
            {
                return gridController.SelectedRows().Count == 1;
            }

            public void Execute(IGridController gridController, DataRow row)
            {
                var controller = new AuctionDeliveryScheduleController(gridController);
                // Deletes by the row's Guid and refreshes the grid, as
                // AuctionDeliveryScheduleController.Delete does.
                controller.Delete(new DataRowItem(gridController, row));
            }
            #endregion
        }
        #endregion
    }
}
