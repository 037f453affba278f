/*
 * Grid action that restores a deleted act return. While holding the ACT_RETURN lock it loads the
 * document, asks the server to restore it, recomputes the current reserve and refreshes the row.
 * The lock is always released in finally.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.MetaData;

namespace ralraRex.ActReturn.Client
{
    public class DeleteRestore : IPluginGridAction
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
                // The document is loaded before DeleteRestore, so ActualCurrentReserve receives
                // the object as read while it was still deleted.
                var actReturnToContractor = new ACT_RETURN_TO_CONTRACTOR_BL().Load(docId);

                server.DeleteRestore(docId);
                new DocumentReserve().ActualCurrentReserve(actReturnToContractor);
                gridController.RefreshRow(docId);
            }
            finally
            {
                lock1.Unlock();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only Deleted documents can be restored.
            return ActionManager.CheckSelectedDocumentState(row, EDocumentState.Deleted);
        }
    }
}
