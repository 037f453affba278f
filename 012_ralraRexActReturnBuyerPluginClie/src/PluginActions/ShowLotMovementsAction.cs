/*
 * Grid action that opens a store-movement window for the selected document's GUID. It is offered
 * only for imported documents.
 */
using System;
using System.Data;
using ralraRex.Client.Core;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public class ShowLotMovementsAction : BaseGridAction
  {
    public override void Execute(IGridController gridController, DataRow row)
    {
      if (row != null)
      {
        Guid guid = gridController.RowGuid(row);

        // No document lock is taken, because the window only displays movements.
        var form = new StoreMovementForm();
        AppManager.RegisterForm(form);
        form.ShowDocument(12, guid);
      }
    }

    public override bool IsEnabled(IGridController gridController, DataRow row)
    {
      if (row != null)
      {
        // A null row or an empty state disables the action.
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
