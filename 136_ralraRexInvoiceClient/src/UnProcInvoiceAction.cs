/*
 * Reverts a processed invoice through INVOICE_BL.UnProc, refreshes its grid row and marks the
 * local row "SAVE". It runs inside the InventorySessionLock base and is enabled only for rows in
 * state "PROC" whose EXTERNAL_STORE is null.
 */
using System.Data;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client
{
  public class UnProcInvoiceAction : InventorySessionLock
  {
    protected override void InnerExecute(IGridController gridController, DataRow row)
    {
      INVOICE_BL bl = new INVOICE_BL();
      string docState = Utils.GetString(row, "DOCUMENT_STATE");
      string externalStore = Utils.GetString(row, "EXTERNAL_STORE");
      // Repeats the InnerIsEnabled condition, so a row that changed state after enabling is left
      // alone.
      if (row != null && docState == "PROC" && externalStore == null)
      {
        MetaBindableLock _lock = new MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
        // The "INV_BLOCK" lock on this invoice is held around UnProc and the refresh, and the
        // finally block releases it even if either call throws.
        _lock.Lock();
        try
        {
          bl.UnProc(gridController.RowGuid(row));
          gridController.RefreshRow(gridController.RowGuid(row));
          // The local row state is set after the refresh.
          row["DOCUMENT_STATE"] = "SAVE";
        }
        finally
        {
          _lock.Unlock();
        }
      }
    }

    protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
    {
      string docState = Utils.GetString(row, "DOCUMENT_STATE");
      string externalStore = Utils.GetString(row, "EXTERNAL_STORE");
      return row != null && docState == "PROC" && externalStore == null;
    }
  }
}
