/*
 * Grid action that marks a document for deletion while holding a lock on it, then refreshes its
 * row. It is offered only for documents in the NEW state.
 */
using System.Data;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public class MarkForDeletionAction : BaseGridAction
  {
    public override void Execute(IGridController gridController, DataRow row)
    {
      if (row != null)
      {
        long id = gridController.RowId(row);
        var l = new MetaBindableLock("ACT_RETURN_BUYER", gridController.RowGuid(row));
        // The lock is keyed by the row's GUID and held across the deletion mark and the row
        // refresh. The finally block releases it even if either call throws.
        l.Lock();
        try
        {
          this.BusinessLogicInterface.MarkDocumentForDeletion(id);
          gridController.RefreshRow(id);
        }
        finally
        {
          l.Unlock();
        }
      }
    }

    public override bool IsEnabled(IGridController gridController, DataRow row)
    {
      // A null row or a missing state keeps the action disabled.
      if (row != null)
      {
        string state = Utils.GetString(row, "DOCUMENT_STATE");
        if(string.IsNullOrEmpty(state))
        {
          return false;
        }

        var docState = new DocumentState(state);
        if (docState.State == EDocumentState.NEW)
        {
          return true;
        }
      }

      return false;
    }
  }
}
