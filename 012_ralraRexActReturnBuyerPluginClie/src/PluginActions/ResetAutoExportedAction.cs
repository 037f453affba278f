/*
 * Grid action that resets the auto-exported mark of an imported document under a document lock,
 * then refreshes its row.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public class ResetAutoExportedAction : BaseGridAction
  {
    public override void Execute(IGridController controller, DataRow row)
    {
      if (row != null)
      {
        // The GUID serves as the lock key, the business-logic argument and the row to refresh.
        Guid g = controller.RowGuid(row);
        var l = new MetaBindableLock("ACT_RETURN_BUYER", g);
        l.Lock();
        try
        {
          this.BusinessLogicInterface.ResetAutoExported(g);
          controller.RefreshRow(g);
        }
        finally
        {
          l.Unlock();
        }
      }
    }

    public override bool IsEnabled(IGridController controller, DataRow row)
    {
      if (row != null)
      {
        var os = Utils.GetString(row, "DOCUMENT_STATE");
        // Whitespace-only states count as missing here, unlike in the sibling actions.
        if (string.IsNullOrWhiteSpace(os))
        {
          return false;
        }

        var docState = new DocumentState(os);
        // Only imported documents enable this action.
        if (docState.State == EDocumentState.IMPORTED)
        {
          return true;
        }
      }

      return false;
    }
  }
}
