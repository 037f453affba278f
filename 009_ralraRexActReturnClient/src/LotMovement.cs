/*
 * Grid action that shows stock movement for the current document in a StoreMovementForm, keyed by
 * the global id of the grid's current row.
 */
using System;
using System.Data;
using ralraRex.Client.Core;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturn.Client
{
    public class LotMovement : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Uses the grid's current row rather than the row argument.
            var docMainUid = gridController.RowGuid();

            var form = new StoreMovementForm();
            form.ShowDocument(3, docMainUid);
        }

        public Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled for Processed or Problem documents.
            return ActionManager.CheckSelectedDocumentState(row, Interfaces.EDocumentState.Processed)
                || ActionManager.CheckSelectedDocumentState(row, Interfaces.EDocumentState.Problem);
        }
    }
}
