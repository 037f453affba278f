/*
 * Grid action that lifts a document's deletion mark under a lock and refreshes its row. It is
 * enabled only when the state column holds exactly "DEL".
 */
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturnBuyerPlugin.Client.PluginActions
{
  public class UnMarkForDeletionAction : BaseGridAction
  {
    public override void Execute(IGridController gridController, DataRow row)
    {
      if (row != null)
      {
        long id = gridController.RowId(row);
        var l = new MetaBindableLock("ACT_RETURN_BUYER", gridController.RowGuid(row));
        l.Lock();
        try
        {
          this.BusinessLogicInterface.UnMarkDocumentForDeletion(id);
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
      // This compares the raw column text rather than parsing it with DocumentState as the sibling
      // actions do.
      return Utils.GetString(row, "DOCUMENT_STATE") == "DEL";
    }
  }
}
