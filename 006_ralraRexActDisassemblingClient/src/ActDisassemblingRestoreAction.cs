/*
 * Grid action that removes the delete mark from an act in state DEL. Under a lock on the row's
 * GUID, it calls AppManager.DeleteRestore, reloads the act, rebuilds its current reserve and
 * refreshes the row.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.ActDisassembling.Server;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingRestoreAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MetaBindableLock bindableLock = new MetaBindableLock("ACT_DIS", gridController.RowGuid(row));
            bindableLock.Lock();
            try
            {
                AppManager.DeleteRestore("ACT_DISASSEMBLING", gridController.RowId(row));
                ACT_DISASSEMBLING_BL2 bl = new ACT_DISASSEMBLING_BL2();
                // The act is loaded after DeleteRestore, so ActualCurrentReserve works on the
                // restored state; this reverses the reserve clearing done when the mark was set.
                ACT_DISASSEMBLING item = (ACT_DISASSEMBLING)bl.Load(gridController.RowId(row));
                new DocumentReserve().ActualCurrentReserve(item);
                gridController.RefreshRow(gridController.RowId(row));
            }
            finally
            {
                // In finally, so the lock is released even when any step throws.
                bindableLock.Unlock();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ((row != null) && (row["DOCUMENT_STATE"].ToString() == "DEL"));
        }
    }
}
