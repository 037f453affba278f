/*
 * Grid action that opens the current account dialog in insert mode for the contractor taken from
 * the grid's parameter.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
  public class AddAccount : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      long idContractor = CurrentAccountController.GetIdContractor(gridController);
      CurrentAccountController controller = new CurrentAccountController(gridController, idContractor);
      // No row item is passed, because insert mode loads a new object through Load with an empty
      // guid.
      controller.EditDialog(null, EEditMode.InsertMode);
    }

    /// <summary>
    /// Always enabled, since adding does not depend on a selected row.
    /// </summary>
    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      return true;
    }
  }
}
