/*
 * Grid action that adds, edits or deletes an auction, with a single class covering all three
 * operations and the AuctionOperation given to its constructor choosing between them. The nested
 * Add, Edit and Delete subclasses fix that value so each can be created without arguments.
 * IsEnabled decides from the operation and the grid's selection whether the action is available.
 * Execute builds an AuctionController over the same grid and forwards to its Edit or Delete,
 * logging any exception instead of rethrowing it.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionAction : IPluginGridAction
    {
        /// <summary>
        /// Fixed for the life of the action; both IsEnabled and Execute switch on it.
        /// </summary>
        private readonly AuctionOperation _operation;

        public AuctionAction(AuctionOperation operation)
        {
            _operation = operation;
        }

        #region Implementation of IPluginGridAction

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            switch (_operation)
            {
                case AuctionOperation.Add:
                    return true;
                case AuctionOperation.Edit:
                case AuctionOperation.Delete:
                    // Edit and Delete need exactly one selected row; with zero or several rows the
                    // action is disabled.
                    return gridController.SelectedRows().Count == 1;

                // Any operation other than the three handled ones is reported as an error instead
                // of simply disabling the action.
                default:
                    throw new Exception(
                        string.Format("Метод IsEnabled() не определён для режима {0}!", _operation.ToString()));
            }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // A new controller is made on every execution, so no edit-form state is carried
                // between calls.
                var controller = new AuctionController(gridController);
                switch (_operation)
                {
                    case AuctionOperation.Add:
                        // Insert passes no row, and AuctionController.Load then returns a fresh
                        // AUCTION.
                        controller.Edit(null, EEditMode.Insert);
                        break;
                    case AuctionOperation.Edit:
                        // Edit works on the grid's currently selected row, while Delete below
                        // works on the row passed to Execute.
                        controller.Edit(new DataRowItem(gridController, gridController.SelectedRow()), EEditMode.Update);
                        break;
                    case AuctionOperation.Delete:
                        controller.Delete(new DataRowItem(gridController, row));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the grid keeps running after a failed edit
                // or delete.
                Logger.Exception(ex);
            }
        }
        #endregion

        #region [AddAuctionAction]

        /// <summary>
        /// Fixes the operation to Add; the paired classes below do the same for Edit and Delete.
        /// </summary>
        internal class AddAuctionAction : AuctionAction
        {
            public AddAuctionAction() : base(AuctionOperation.Add)
            {
            }
        }
        #endregion

        #region [EditAuctionAction]

        internal class EditAuctionAction : AuctionAction
        {
            public EditAuctionAction() : base(AuctionOperation.Edit)
            {
            }
        }
        #endregion

        #region [DeleteAuctionAction]

        internal class DeleteAuctionAction : AuctionAction
        {
            public DeleteAuctionAction() : base(AuctionOperation.Delete)
            {
            }
        }
        #endregion
    }
}
