/*
 * Grid action that restores an invoice whose STATE is "DEL". Under a row lock it restores the
 * document, reloads it, recalculates its current reserve and refreshes the grid row.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.InvoiceOut
{
    public class InvoiceOutRestore : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var bl = new INVOICE_OUT_BL();
            var metaLock = new MetaBindableLock("INVOICE_OUT", grid.RowGuid(row));

            // The lock is released in finally, so a failing restore or reserve update still
            // unlocks the document.
            metaLock.Lock();
            try
            {
                bl.Restore(grid.RowGuid(row));
                INVOICE_OUT obj = bl.Load(grid.RowGuid(row));
                new DocumentReserve().ActualCurrentReserve(obj);
                grid.RefreshRow(grid.RowGuid(row));
            }
            finally
            {
                metaLock.Unlock();
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            var state = row.GetString("STATE");
            return state == "DEL";
        }
    }
}
