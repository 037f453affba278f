/*
 * Grid action that opens the registration certificate edit dialog for the current row. On OK it
 * assigns the edited item to the row's invoice item id and to its lot id, whichever are set, then
 * refreshes the grid. It is enabled only when at least one of those two ids is non-empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
  public class RegCertEditAction : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      Guid idLotGlobal = Utils.GetGuid(row, "ID_LOT_GLOBAL");
      Guid idInvoiceItemGlobal = Utils.GetGuid(row, "ID_INVOICE_ITEM_GLOBAL");
      Guid idRegCert = Utils.GetGuid(row, "ID_REG_CERT");

      // Same condition as IsEnabled, checked again at run time so a row with neither id does
      // nothing.
      if (idLotGlobal == Guid.Empty && idInvoiceItemGlobal == Guid.Empty)
        return;
      RegCertController controller = new RegCertController(false);
      // The item carries only the row's certificate id; this same object is passed to the dialog
      // and then to Assign.
      DataRowItem item = new DataRowItem(0, idRegCert, String.Empty, String.Empty);
      DialogResult res = controller.EditDialog(item, EEditMode.Update);
      if (res != DialogResult.OK) return;
      // A row with both ids gets two Assign calls with the same item.
      if (idInvoiceItemGlobal != Guid.Empty)
      {
        controller.Assign(idInvoiceItemGlobal, item);
      }
      if (idLotGlobal != Guid.Empty)
      {
        controller.Assign(idLotGlobal, item);
      }
      ((GridController)gridController).RefreshData();
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      Guid idLotGlobal = Utils.GetGuid(row, "ID_LOT_GLOBAL");
      Guid idInvoiceItemGlobal = Utils.GetGuid(row, "ID_INVOICE_ITEM_GLOBAL");
      return !(idLotGlobal == Guid.Empty && idInvoiceItemGlobal == Guid.Empty);
    }
  }
}
