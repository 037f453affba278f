/*
 * Grid action that restores a deleted current account through the controller and then refreshes
 * its row in the grid.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  public class RestoreAccount : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      long idContractor = CurrentAccountController.GetIdContractor(gridController);
      CurrentAccountController controller = new CurrentAccountController(gridController, idContractor);
      var editedItem = new DataRowItem(gridController, row);
      // The row's guid is read from the grid for the refresh that follows the restore.
      var rowGuid = gridController.RowGuid(row);
      controller.Restore(editedItem);
      gridController.RefreshRow(rowGuid);
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      // Enabled only for a row with DATE_DELETED set, meaning not DateTime.MinValue, and which is
      // not primary; on the date test it is the exact opposite of DeleteAccount.
      return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue && !Utils.GetBool(row, "IS_PRIMARY");
    }
  }
}
