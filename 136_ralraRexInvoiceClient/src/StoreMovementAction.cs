/*
 * Opens the lot movement view as a modal dialog with selection turned off, filtered to the row's
 * document by its grid guid. It is enabled only for rows whose DOCUMENT_STATE is "PROC".
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
  public class StoreMovementAction : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      PluginFormView form = AppManager.GetPluginView("LOT_MOVEMENT");
      form.Grid(0).SetParameterValue("@ID_TABLE", 2);
      // The document parameter is the row's guid as the grid controller reports it.
      form.Grid(0).SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
      form.SelectMode = ESelectMode.None;
      form.ShowDialog();
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      string documentState = Utils.GetString(row, "DOCUMENT_STATE");
      return row != null && documentState == "PROC";
    }
  }
}
