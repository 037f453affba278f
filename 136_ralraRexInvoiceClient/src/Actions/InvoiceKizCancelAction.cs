/*
 * Grid action that cancels KIZ data on a processed invoice row. InnerIsEnabled allows the action
 * only for rows in state "PROC" with IS_KIZ set. InnerExecute locks the invoice under "INV_BLOCK"
 * and first tries a partial cancel. Failing that, it checks for blocking errors, asks the user for
 * a reason and cancels with it. On success it marks the row "SAVE". The lock is released and the
 * row refreshed on every exit path.
 */
namespace ralraRex.Invoice.Client.Actions {
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Invoice.Server;
    using ralraRex.Kiz.Presentations.BasePresentations;
    using ralraRex.MetaData.Core;
    using ralraRex.Gardelia;
    using System;
    using System.Data;

    public class InvoiceKizCancelAction : InventorySessionLock {
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row) {
            var pDOCUMENTSTATE = Utils.GetString(row, "DOCUMENT_STATE");
            var pISKIZ = Utils.GetBool(row, "IS_KIZ");
            // Both conditions must hold: a "PROC" row without IS_KIZ stays disabled.
            if (row != null && pDOCUMENTSTATE == "PROC") {
                return pISKIZ;
            }
            return false;
        }

        protected override void InnerExecute(IGridController gridController, DataRow row) {
            var invoiceBl = new INVOICE_BL();

            var pDOCUMENTSTATE = Utils.GetString(row, "DOCUMENT_STATE");
            if (row != null && pDOCUMENTSTATE == "PROC") {
                var lock1 = new ralraRex.MetaData.MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
                lock1.Lock();
                var idInvoice = Guid.Empty;
                try {
                    idInvoice = gridController.RowGuid(row);

                    // When a partial cancel is possible it is the only step taken: no reason
                    // prompt and no full cancel follow.
                    if (invoiceBl.CanKizCancelPart(idInvoice)) {
                        invoiceBl.KizCancelPart(idInvoice);
                        return;
                    }

                    // Runs with an empty reason and ignores the returned id; only resultText
                    // decides whether to go on to the prompt.
                    invoiceBl.KizCancelEx(idInvoice, string.Empty, out var resultText);
                    if (!string.IsNullOrWhiteSpace(resultText)) {

                        ValidationUtils.ShowError(resultText);
                        return;
                    }

                    // A dialog that is not confirmed, or a blank reason, ends the action with
                    // nothing changed.
                    if (!GTINUtilsEx.ShowStringForm(
                        ralraRex.Kiz.Extensions.Bases.Kz.UI, "Причина отзыва/отказа КИЗ",
                        string.Empty, out var cancelReason)) {
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(cancelReason)) {
                        return;
                    }

                    var resultId = invoiceBl.KizCancelEx(idInvoice, cancelReason, out resultText);
                    // Guid.Empty marks a failed cancel; an error is shown only when text came
                    // back.
                    if (resultId == Guid.Empty) {
                        if (!string.IsNullOrWhiteSpace(resultText)) {
                            ValidationUtils.ShowError(resultText);
                        }
                        return;
                    }

                    // Updates the local row so the grid shows the new state even before the
                    // refresh.
                    row["DOCUMENT_STATE"] = "SAVE";
                } finally {
                    lock1.Unlock();

                    // Stays Empty if RowGuid threw inside try, so no refresh is attempted then.
                    if (idInvoice != Guid.Empty) {
                        gridController.RefreshRow(idInvoice);
                    }
                }
            }

        }

    }
}
