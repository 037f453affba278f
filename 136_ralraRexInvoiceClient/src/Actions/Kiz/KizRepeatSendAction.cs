/*
 * Asks the invoice business layer to resend one marking code of one invoice line, taking the
 * invoice, line and code ids from the grid row and holding the invoice lock while the call runs.
 */
using System;
using System.Data;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client.Actions.Kiz
{
    /// <summary>
    /// Повторная отправка КИЗ кодов в ИСМП
    /// </summary>
    public class KizRepeatSendAction : InventorySessionLock
    {

        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            if (grid == null || row == null)
                return false;

            // Only an IS_ERROR value of 3 disables the action; for example, 0 or 2 leave it
            // enabled.
            var isSendErrorState = row.GetInt("IS_ERROR");

            if (isSendErrorState == 3)
                return false;

            return true;
        }

        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            Execute(gridController, row);
        }

        private void Execute(IGridController gridController, DataRow row)
        {
            var itemId = row.GetGuid("ID_INVOICE_ITEM_GLOBAL");
            var invoiceId = row.GetGuid("ID_INVOICE_GLOBAL");
            var kizId = row.GetGuid("ID_KIZ_GLOBAL");

            // The lock is keyed by the invoice id, not the line or the code; if TryLock returns
            // false, no resend is requested.
            if (_blocker.TryLock(invoiceId))
            {
                var lockState = true;
                try
                {
                    _invoiceBl.KizRepeatSend(invoiceId, itemId, kizId);
                }
                catch (OperationCanceledException)
                {
                    lockState = false;
                }
                finally
                {
                    if (lockState)
                        _blocker.Unlock(invoiceId);
                }
            }
        }

        private readonly INVOICE_BL _invoiceBl = new INVOICE_BL();
        private readonly Blocker _blocker = new Blocker();
    }
}
