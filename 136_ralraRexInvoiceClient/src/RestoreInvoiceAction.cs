/*
 * Restores a deleted invoice from a grid row. For a row whose DOCUMENT_STATE is DEL, it takes the
 * INV_BLOCK lock on the row guid, calls Restore and refreshes the row, then sets the state back to
 * SAVE. The lock is released in finally. IsEnabled applies the same DEL condition.
 */
using ralraRex.MetaData.Core;
using ralraRex.Invoice.Server;
using System.Data;

namespace ralraRex.Invoice.Client
{
    public class RestoreInvoiceAction : IPluginGridAction
    {
        /// <summary>
        /// Выполнение действия
        /// </summary>
        /// <param name="gridController">Грид контроллер</param>
        /// <param name="row">Выбранная строка</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            INVOICE_BL bl = new INVOICE_BL();
            string documentState = Utils.GetString(row, "DOCUMENT_STATE");
            if (row != null && documentState == "DEL")
            {
                ralraRex.MetaData.MetaBindableLock locker = new ralraRex.MetaData.MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
                locker.Lock();
                try
                {
                    bl.Restore(gridController.RowGuid(row));
                    gridController.RefreshRow(gridController.RowGuid(row));
                    // After the local state becomes SAVE, this action no longer applies to the row
                    // and posting does.
                    row["DOCUMENT_STATE"] = "SAVE";
                }
                finally
                {
                    locker.Unlock();
                }
            }
        }
        
        /// <summary>
        /// Проверка включенности действия
        /// </summary>
        /// <param name="gridController">Грид контроллер</param>
        /// <param name="row">Выбранная строка</param>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            string documentState = Utils.GetString(row, "DOCUMENT_STATE");
            return (row != null && documentState == "DEL");
        }
    }
}
