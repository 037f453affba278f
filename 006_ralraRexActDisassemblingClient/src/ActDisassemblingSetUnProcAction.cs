/*
 * Grid action that reverses processing for an act in state PROC. Under a lock on the row's GUID,
 * it calls UnProcess, reloads the act, rebuilds its current reserve from that reload and refreshes
 * the row.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.ActDisassembling.Server;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Gardelia;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingSetUnProcAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            ACT_DISASSEMBLING_BL2 bl = new ACT_DISASSEMBLING_BL2();
            MetaBindableLock bindableLock = new MetaBindableLock("ACT_DIS", gridController.RowGuid(row));
            bindableLock.Lock();
            try
            {
                bl.UnProcess(gridController.RowGuid(row));
                ACT_DISASSEMBLING_BL2 reloadBl = new ACT_DISASSEMBLING_BL2();
                // The act is read after UnProcess with a fresh BL instance, so
                // ActualCurrentReserve works on the unprocessed state; this is the inverse of the
                // reserve clearing done by the processing action.
                ACT_DISASSEMBLING item = (ACT_DISASSEMBLING)reloadBl.Load(gridController.RowId(row));
                new DocumentReserve().ActualCurrentReserve(item);
                gridController.RefreshRow(gridController.RowId(row));
            }
            finally
            {
                // In finally, so the lock is freed even if UnProcess or the reload throws.
                bindableLock.Unlock();
            }
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return ((row != null) && (row["DOCUMENT_STATE"].ToString() == "PROC"));
        }
    }
}
