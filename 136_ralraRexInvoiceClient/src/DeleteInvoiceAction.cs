/*
 * Grid action that deletes an invoice in SAVE state while holding an INV_BLOCK lock on the row's
 * guid. The lock is released even when the delete or refresh fails. IsEnabled and Execute test the
 * same SAVE condition, so Execute skips a row whose state has changed since the action was
 * enabled.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие удаления накладной
    /// </summary>
    public class DeleteInvoiceAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Исполнение действия
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var bl = new INVOICE_BL();

            var documentState = Utils.GetString(row, "DOCUMENT_STATE");

            if (row != null && documentState == "SAVE")
            {
                var invLock = new MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
                invLock.Lock();

                // The finally block releases the lock whether Delete, RefreshRow or the state
                // assignment throws.
                try
                {
                    bl.Delete(gridController.RowGuid(row));
                    gridController.RefreshRow(gridController.RowGuid(row));
                    // After this assignment the row no longer reads SAVE, so IsEnabled returns
                    // false for it and a second Execute does nothing.
                    row["DOCUMENT_STATE"] = "DEL";
                }
                finally
                {
                    invLock.Unlock();
                }
            }
        }

        /// <summary>
        /// Условие, когда действие должно быть доступно
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var documentState = Utils.GetString(row, "DOCUMENT_STATE");

            return row != null && documentState == "SAVE";
        }

        #endregion
    }
}
