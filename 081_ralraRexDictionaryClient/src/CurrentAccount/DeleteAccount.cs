/*
 * Grid action that deletes the selected current account through the controller and then refreshes
 * that row in the grid.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  public class DeleteAccount : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      long idContractor = CurrentAccountController.GetIdContractor(gridController);
      CurrentAccountController controller = new CurrentAccountController(gridController, idContractor);
      var editedItem = new DataRowItem(gridController, row);
      // The row's guid is read from the grid for the refresh that follows the delete.
      var rowGuid = gridController.RowGuid(row);
      controller.Delete(editedItem);
      gridController.RefreshRow(rowGuid);
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      // Enabled only for a row whose DATE_DELETED equals DateTime.MinValue, meaning it is not
      // deleted, and which is not primary, the same rule as CanModifyObject.
      return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue && !Utils.GetBool(row, "IS_PRIMARY");
    }
  }
}
