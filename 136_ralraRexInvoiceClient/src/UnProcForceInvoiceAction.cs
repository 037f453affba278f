/*
 * A grid action that cancels the posting of an invoice row. It is enabled only when the row's
 * state is PROC and it has no EXTERNAL_STORE. It runs under an INV_BLOCK lock keyed by the row
 * guid: it cancels the posting on the server, refreshes the row, and then marks the row SAVE
 * locally.
 */
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.Invoice.Server;

namespace ralraRex.Invoice.Client
{
  public class UnProcForceInvoiceAction: InventorySessionLock
  {
    protected override void InnerExecute(IGridController gridController, DataRow row)
    {
      INVOICE_BL bl = new INVOICE_BL();

      string documentState = Utils.GetString(row, "DOCUMENT_STATE");
      string externalStore = Utils.GetString(row, "EXTERNAL_STORE");

      // Документ проведён и не связан с внешним складом
      if (row != null && documentState == "PROC" && externalStore == null)
      {
        MetaBindableLock iLock = new MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
        iLock.Lock();
        try
        {
          // отменить проведение документа
          bl.UnProcForce(gridController.RowGuid(row));

          // обновить данные в строке
          gridController.RefreshRow(gridController.RowGuid(row));
          // The state is written after the refresh, so the row shows SAVE without waiting for
          // another reload.
          row["DOCUMENT_STATE"] = "SAVE";
        }
        finally
        {
          // The lock is released in finally, so it is freed even when cancelling or refreshing
          // throws.
          iLock.Unlock();
        }
      }
    }
    protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
    {
      string documentState = Utils.GetString(row, "DOCUMENT_STATE");
      string externalStore = Utils.GetString(row, "EXTERNAL_STORE");

      // Документ проведён и не связан с внешним складом
      return row != null && documentState == "PROC" && externalStore == null;
    }
  }
}
