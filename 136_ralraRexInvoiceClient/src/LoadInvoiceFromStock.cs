/*
 * Opens the invoice editor at the invoice item linked to the current grid row. It calls the stored
 * procedure USP_GET_INVOICE_FROM_LOTS with the row guid, and the first result row supplies the
 * invoice and item guids. The invoice row is loaded from the first grid of the INVOICE plugin
 * view. It is copied into a one-row clone of its table, which becomes that grid's data source. The
 * row then goes to EditInvoiceAction together with the item guid to focus.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client
{
  public class LoadInvoiceFromStock : IPluginGridAction
  {
    public void Execute(IGridController gridController, DataRow row)
    {
      var docGuid = gridController.RowGuid();      
      var db = new DataService_BL();
      // An empty row guid is sent as SQL NULL; otherwise the guid is passed as a quoted literal.
      var ds = db.Execute(string.Format("EXEC USP_GET_INVOICE_FROM_LOTS {0}", docGuid == Guid.Empty ? "NULL" : string.Format("'{0}'", gridController.RowGuid())));
      var l = new SqlLoader<InvoiceItemFromStock>();
      var d = l.GetList(ds.Tables[0]);
      // Only the first result row is used; nothing opens if there are no rows or either guid is
      // empty.
      if (d.Count > 0)
      {
        var invoiceGuid = d[0].ID_INVOICE_GLOBAL;
        var invoiceItemGuid = d[0].ID_INVOICE_ITEM_GLOBAL;
        if (invoiceGuid != Guid.Empty && invoiceItemGuid != Guid.Empty)
        {
          var iView = AppManager.GetPluginView("INVOICE");
          var newInvoiceRow = iView.Grid(0).LoadRowByGuid(invoiceGuid);
          // Table.Clone copies only the schema, so the new row belongs to a fresh table holding
          // just this one row.
          var invoiceRow = newInvoiceRow.ItemArray.Clone();
          var dataTable = newInvoiceRow.Table.Clone();
          var isRow = dataTable.NewRow();
          isRow.ItemArray = (object[]) invoiceRow;
          dataTable.Rows.Add(isRow);
          ((GridController) iView.Grid(0)).DataSource = isRow.Table;
          var action = new EditInvoiceAction();
          if (action.IsEnabled(iView.Grid(0), isRow))
            action.Execute(iView.Grid(0), isRow, invoiceItemGuid);
        }
      }
    }

    public bool IsEnabled(IGridController gridController, DataRow row)
    {
      return !(row == null);
    }

    internal class InvoiceItemFromStock
    {
      public Guid ID_INVOICE_GLOBAL { get; set; }
      public Guid ID_INVOICE_ITEM_GLOBAL { get; set; }
    }
  }
}
