/*
 * Grid action that marks a saved act return as deleted while holding the document's ACT_RETURN
 * lock. It then clears the current reserve by global id and refreshes the row. The lock is
 * released in finally even if a call throws.
 */
using System.Data;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturn.Client
{
    public class DeleteMark : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var server = new ACT_RETURN_TO_CONTRACTOR_BL();
            var docId = gridController.RowId(row);
            var uid = gridController.RowGuid(row);

            var lock1 = new MetaBindableLock("ACT_RETURN", uid);
            lock1.Lock();
            try
            {
                server.DeleteMark(docId);
                new DocumentReserve().ClearCurrentReserve(uid);
                gridController.RefreshRow(docId);
            }
            finally
            {
                lock1.Unlock();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Disabled whenever EXTERNAL_STORE_LOCK is set; otherwise allowed only in Saved state.
            var locked = Utils.GetBool(row, "EXTERNAL_STORE_LOCK");
            return ActionManager.CheckSelectedDocumentState(row, EDocumentState.Saved) && !locked;
        }
    }
}
