/*
 * Requests a resend of all marking codes of one invoice through the business layer. The action is
 * enabled only when the row's KIZ_EXISTS_NOT_READY flag is true, and the call runs under a lock
 * keyed by the invoice id.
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
    public class KizRepeatSendAllAction : InventorySessionLock
    {
        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            if (grid == null || row == null)
                return false;

            bool kizExistsNotReady = row.GetBool("KIZ_EXISTS_NOT_READY");
            if (kizExistsNotReady)
                return true;

            return false;
        }

        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            Execute(gridController, row);
        }

        private void Execute(IGridController gridController, DataRow row)
        {
            var invoiceId = row.GetGuid("ID_INVOICE_GLOBAL");

            // If the lock cannot be taken, nothing is sent. Any exception other than cancellation
            // propagates after finally unlocks.
            if (_blocker.TryLock(invoiceId))
            {
                var lockState = true;
                try
                {
                    _invoiceBl.KizRepeatSendAll(invoiceId);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation clears lockState, so the lock is not released here.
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
