/*
 * Grid action that opens the current account dialog in edit mode for the selected row and the
 * grid's contractor.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  public class EditAccount : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      long idContractor = CurrentAccountController.GetIdContractor(gridController);
      CurrentAccountController controller = new CurrentAccountController(gridController, idContractor);
      controller.EditDialog(new DataRowItem(gridController, row), EEditMode.EditMode);
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      // Any selected row enables it; deleted and primary rows are not excluded here.
      return row != null;
    }
  }
}
