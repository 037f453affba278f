/*
 * Grid action that unprocesses a processed invoice. Under a row lock it validates the document,
 * then unprocesses it, recalculates its reserve and refreshes the row. The Inner methods are
 * overrides of InventorySessionLock.
 */
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut
{
    public class InvoiceOutUnproc : InventorySessionLock
    {

        protected override void InnerExecute(IGridController grid, DataRow row)
        {
            var bl = new INVOICE_OUT_BL();
            var metaLock = new MetaBindableLock("INVOICE_OUT", grid.RowGuid(row));

            metaLock.Lock();
            try
            {
                INVOICE_OUT obj = bl.Load(grid.RowGuid(row));
                // When Validate returns false, execution returns before Unproc, and finally still
                // releases the lock.
                if (!Validate(obj))
                {
                    return;
                }
                bl.Unproc(grid.RowGuid(row));
                // obj was loaded before Unproc, so the reserve is recalculated from that loaded
                // copy.
                new DocumentReserve().ActualCurrentReserve(obj);
                grid.RefreshRow(obj.ID_INVOICE_OUT_GLOBAL);
            }
            finally
            {
                metaLock.Unlock();
            }
        }

        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            var state = row.GetString("STATE");
            var ExternalStore = row.GetString("EXTERNAL_STORE");
            // Enabled only for PROC rows whose EXTERNAL_STORE reads as null.
            return state == "PROC"
                && ExternalStore == null;
        }

        /// <summary>
        /// Public and static, so it runs without a grid. Errors come from UnprocessValidationError;
        /// warnings come from the internet-order check plus the item summary warnings.
        /// </summary>
        public static bool Validate(INVOICE_OUT obj)
        {
            var errorArgs = new ValidationArgs(obj);
            errorArgs.AddError(new UnprocessValidationError(obj));

            var warnArgs = new ValidationArgs(obj);
            warnArgs.AddError(new InvalidInternetOrderSent2AptValidationWarning(obj));

            warnArgs.GetValidationItemSummaryWarnings(obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(errorArgs, warnArgs);
        }
    }
}
