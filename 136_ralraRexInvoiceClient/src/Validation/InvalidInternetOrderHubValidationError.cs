/*
 * Raises an error for an invoice based on an internet order, identified by table id 45 and a
 * non-empty document id, when a hub exists for that order.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    class InvalidInternetOrderHubValidationError : BaseValidationError
    {
        public InvalidInternetOrderHubValidationError(INVOICE invoice)
        {
            var idTableDataBase = invoice.ID_TABLE_DATA_BASE;
            var idDocBaseGlobal = invoice.ID_DOC_BASE_GLOBAL;
            // Without both the table id and the base document id, no message is set.
            if (idTableDataBase == null || idDocBaseGlobal == null)
                return;

            var tableDataBaseId = idTableDataBase.Value;
            var docBaseGlobal = idDocBaseGlobal.Value;
            // The hub lookup runs last, so it is skipped for other tables and empty ids.
            if (tableDataBaseId != 45 || docBaseGlobal == Guid.Empty || !InternetOrderValidation.IsHubExists(docBaseGlobal))
                return;

            string pickVolumeMessage;
            var isAllowProc = InternetOrderValidation.AllowProcInvoiceForInternetOrder(docBaseGlobal, out pickVolumeMessage);
            // When the order reaches this point, a message is set in both cases. The allowed case
            // uses its own key, and the other case includes the volume text returned by the check.
            _message = isAllowProc
                ? SysMessage.GetMessage("INVOICE_INVALID_INTERNET_ORDER_HUB_VALIDATION_ALLOW_PROC_INVOICE_FOR_INTERNET_ORDER")
                : SysMessage.GetMessage("INVOICE_INVALID_INTERNET_ORDER_HUB_VALIDATION", pickVolumeMessage);
        }
    }
}
