/*
 * Grid action that reverses processing of a document through the business-logic Process call with
 * the UnProc type.
 */
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public class UnProcessDocumentAction : BaseGridAction
  {
    public override void Execute(IGridController gridController, DataRow row)
    {
      if (row != null)
      {
        long id = gridController.RowId(row);
        var l =new MetaBindableLock("ACT_RETURN_BUYER" , gridController.RowGuid(row));
        // The lock on the row's GUID covers both the reversal and the row refresh, and is released
        // in finally.
        l.Lock();
        try
        {
          this.BusinessLogicInterface.Process(id, EActReturnBuyerProcessType.UnProc);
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
      // Only imported documents can be unprocessed. A null row or an empty state keeps the action
      // disabled.
      if (row != null)
      {
        string state = Utils.GetString(row, "DOCUMENT_STATE");
        if(string.IsNullOrEmpty(state))
        {
          return false;
        }

        var docState = new DocumentState(state);
        if (docState.State == EDocumentState.IMPORTED)
        {
          return true;
        }
      }

      return false;
    }
  }

}
