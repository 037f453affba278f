/*
 * Grid action that shows a StoreMovementForm for the selected row's GUID, passing the fixed code
 * 6; it is enabled only for rows in state PROC.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.Client.Core;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;

    internal class ActDisassemblingStoreMovementAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new StoreMovementForm().ShowDocument(6L, gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ((row != null) && (row["DOCUMENT_STATE"].ToString() == "PROC"));
        }
    }
}
