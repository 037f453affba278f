/*
 * Grid action that reverts a processed act return. It locks the document by its global id, loads
 * it and runs unprocess validation. It then asks the server to unprocess the document,
 * recalculates reserves from the loaded object and refreshes the row. The lock is released in
 * finally, including when validation stops the action early.
 */
using System;
using System.Data;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Client.Validation;
using ralraRex.ActReturn.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.MetaData.Client;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturn.Client
{
    public class CancelProcess : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var server = new ACT_RETURN_TO_CONTRACTOR_BL();
            var docId = gridController.RowId(row);
            var uid = gridController.RowGuid(row);

            var lock1 = new MetaBindableLock("ACT_RETURN", uid);
            lock1.Lock();
            try
            {
                // The document is loaded before UnProcess, so Validate and ActualCurrentReserve
                // both receive the object as read while it was still processed.
                var actReturnToContractor = new ACT_RETURN_TO_CONTRACTOR_BL().Load(docId);
                if (!Validate(actReturnToContractor))
                    return;
                server.UnProcess(docId, SecurityContextEx.USER_GUID);
                new DocumentReserve().ActualCurrentReserve(actReturnToContractor);
                gridController.RefreshRow(docId);
            }
            finally
            {
                lock1.Unlock();
            }
        }

        protected override Boolean InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Requires Processed state and a null EXTERNAL_STORE; any external store value
            // disables the action.
            var externalStore = Utils.GetString(row, "EXTERNAL_STORE");
            return ActionManager.CheckSelectedDocumentState(row, EDocumentState.Processed) && externalStore == null;
        }

        public static Boolean Validate(ActReturnToContractor obj)
        {
            // Errors and warnings go in separate argument sets: arg1 holds the unprocess error and
            // arg2 the per-item summary warnings. The combined call's result decides whether
            // UnProcess runs.
            ValidationArgs arg1 = new ValidationArgs(obj);
            arg1.AddError(new UnprocessValidationError(obj));
            ValidationArgs arg2 = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(arg2, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(arg1, arg2);
        }
    }
}
