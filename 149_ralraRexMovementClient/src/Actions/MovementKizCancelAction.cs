/*
 * Grid action that recalls or refuses the marking codes of a processed movement. Execute holds a
 * record lock on the movement while it asks the server to check, asks the user for a reason and
 * sends the request. IsEnabled offers it only for processed movements flagged with marking codes.
 */
using System;
using System.Data;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Movement.Server;

namespace ralraRex.Movement.Client.Actions
{
    /// <summary>
    /// Действие отзыв/отказ КИЗ для перемещения
    /// </summary>
    public class MovementKizCancelAction : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            MOVEMENT_BL bl = new MOVEMENT_BL();

            string docState = Utils.GetString(row, "DOCUMENT_STATE");
            // Only processed movements go further; any other state leaves the row untouched.
            if (row == null || docState != "PROC") { return; }

            // The lock is keyed by the movement's row guid, and the finally block always releases
            // it.
            MetaBindableLock itemLock = new MetaBindableLock("MOVEMENT_BLOCK", grid.RowGuid(row));
            itemLock.Lock();
            long id = grid.RowId(row);

            try
            {
                Guid idMovementGlobal = grid.RowGuid(row);
                string message;
                // This first call passes an empty reason and is used only for the message it
                // returns, so the user sees a refusal before being asked for a reason.
                bl.KizCancelEx(idMovementGlobal, string.Empty, out message);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    CommonEx.Base.Validation.ValidationUtils.ShowError(message);
                    return;
                }
                
                // Cancelling the dialog or leaving the reason blank ends the action without a
                // second server call.
                if (!GTINUtilsEx.ShowStringForm(Kz.UI, "Причина отзыва/отказа КИЗ", string.Empty, out string description)) { return; }

                if (string.IsNullOrWhiteSpace(description)) { return; }
                
                // An empty guid means the request was not made; the server message, if any, is
                // shown.
                Guid id_disaggregation = bl.KizCancelEx(idMovementGlobal, description, out message);
                if (id_disaggregation == Guid.Empty)
                {
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        CommonEx.Base.Validation.ValidationUtils.ShowError(message);
                    }
                    return;
                }
                
                // The local row is set back to SAVE, and the grid refresh in finally reloads it.
                row["DOCUMENT_STATE"] = "SAVE";
            }
            finally
            {
                itemLock.Unlock();
                grid.RefreshRow(id);
            }
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            string docState = Utils.GetString(row, "DOCUMENT_STATE");
            bool isKiz = Utils.GetBool(row, "IS_KIZ");

            return (row != null && docState == "PROC") && isKiz;
        }
    }
}
