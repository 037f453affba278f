/*
 * Deletes the bid chosen in a grid once the user confirms, then clears its reserve and reloads the
 * grid.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.WholesaleBid.Data.Managers;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidDelAction
    {
        /// <summary>
        /// После подтверждения удаляет заявку со строками и снимает её резерв.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            // Answering no leaves everything untouched; the prompt names the bid by its row text.
            if (!MessageBoxEx.ShowSolve(string.Format("Удалить заявку {0}?", gridController.RowText(row))))
                return;

            Guid idBid = gridController.RowGuid(row);
            new WholesaleBidDataManager().Delete(idBid);
            // Runs only after Delete returns, with the same id; if Delete throws, the reserve and
            // the grid stay as they were.
            new DocumentReserve().ClearCurrentReserve(idBid);
            gridController.RefreshData();
        }
    }
}
