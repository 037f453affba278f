/*
 * Grid action that marks a saved act as deleted. Under a MetaBindableLock on the row's GUID, it
 * calls AppManager.DeleteMark, clears the act's current reserve and refreshes that row. It is
 * enabled only for a selected row in state SAVE when CatalogId is not -1.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingDelMarkAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MetaBindableLock bindableLock = new MetaBindableLock("ACT_DIS", gridController.RowGuid(row));
            bindableLock.Lock();
            try
            {
                AppManager.DeleteMark("ACT_DISASSEMBLING", gridController.RowId(row));
                new DocumentReserve().ClearCurrentReserve(gridController.RowGuid(row));
                gridController.RefreshRow(gridController.RowId(row));
            }
            finally
            {
                // Unlock sits in finally, so the lock is released even if marking or clearing the
                // reserve throws.
                bindableLock.Unlock();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ((row != null) && ((gridController.PluginForm.CatalogId != -1L) && (row["DOCUMENT_STATE"].ToString() == "SAVE")));
        }
    }
}
