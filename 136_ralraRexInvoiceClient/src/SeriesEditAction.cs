/*
 * Grid action that opens the series edit dialog for the current row's goods. On OK it assigns the
 * result to the row's invoice item id and to its lot id, whichever are set, then refreshes the
 * grid. The dialog is limited to the invoice's document unless the row has a lot. Editing can be
 * restricted for marked rows by a system option.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
  public class SeriesEditAction : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      Guid idLotGlobal = Utils.GetGuid(row, "ID_LOT_GLOBAL");
      Guid idInvoiceItemGlobal = Utils.GetGuid(row, "ID_INVOICE_ITEM_GLOBAL");
      long idGoods = Utils.GetLong(row, "ID_GOODS");
      long idSeries = Utils.GetLong(row, "ID_SERIES");
      Guid idDocFilter = Utils.GetGuid( row, "ID_INVOICE_GLOBAL");

      // Rows without a positive goods id are skipped, as in IsEnabled.
      if (idGoods <= 0)
        return;

      // Also skipped when neither the lot id nor the invoice item id is set.
      if (idLotGlobal == Guid.Empty && idInvoiceItemGlobal == Guid.Empty || idGoods <= 0)
        return;

      // For a row with a lot, Guid.Empty is passed as the document filter instead of the invoice
      // id.
      if (idLotGlobal != Guid.Empty)
        idDocFilter = Guid.Empty;

      string sKizDisableEditSeries = SysOption.GetValue("DISABLE_EDIT_KIZ_LOT_SERIES");
      bool disableEditSeries = Utils.GetBool(sKizDisableEditSeries);
      // The restriction applies only when the option reads as true and the row itself has IS_KIZ
      // set.
      bool kizDisableEditSeries = disableEditSeries && Utils.GetBool(row, "IS_KIZ");
      SeriesController controller = new SeriesController(idDocFilter, kizDisableEditSeries, idGoods);
      // The item starts from the row's current series id; the certificate id slot is empty.
      DataRowItem item = new DataRowItem(idSeries, Guid.Empty, String.Empty, String.Empty);
      DialogResult res = controller.EditDialog(item, EEditMode.Update);
      if (res != DialogResult.OK) return;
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
      long idGoods = Utils.GetLong(row, "ID_GOODS");

      return !(idLotGlobal == Guid.Empty && idInvoiceItemGlobal == Guid.Empty || idGoods <= 0);
    }
  }
}
