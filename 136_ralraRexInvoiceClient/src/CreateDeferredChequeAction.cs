/*
 * Grid action that creates a deferred cheque for each selected invoice, using a reserve date the
 * user picks in a dialog. It is enabled only when all selected rows are in state PROC and none has
 * an ID_CHEQUE_GLOBAL yet.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls.Forms;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    public class CreateDeferredChequeAction : IPluginGridAction
	{
      public void Execute(IGridController gridController, DataRow row)
      {
         var rows = gridController.SelectedRows();
         if (rows == null || rows.Count == 0)
            return;

         // The cached ReserveDays option is passed to the date dialog.
         var options = SysOptionCached.GetNortavel();
         using (var form = new FormDateReserve(options.ReserveDays))
         {
            if (form.ShowDialog() == DialogResult.OK)
            {
               // Each row is sent separately, and the grid refreshes once after all of them. An
               // exception stops the loop and skips the refresh.
               foreach (DataRow selected in rows)
                  new INVOICE_BL().CreateDeferredCheque(gridController.RowId(selected), form.DateReserve);
               gridController.RefreshData();
            }
         }
      }

      public bool IsEnabled(IGridController gridController, DataRow row)
      {
         var rows = gridController.SelectedRows();
         if (rows == null || rows.Count == 0)
            return false;

         foreach (DataRow selected in rows)
         {
            if (selected["DOCUMENT_STATE"].ToString() != "PROC" || selected["ID_CHEQUE_GLOBAL"] != DBNull.Value)
               return false;
         }
         return true;
      }
   }
}
