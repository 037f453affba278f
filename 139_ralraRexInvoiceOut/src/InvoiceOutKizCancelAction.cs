/*
 * Grid action that cancels KIZ processing of a processed outgoing invoice. It locks the document
 * and calls KizCancelEx with an empty reason, aborting on any message. It then obtains a reason
 * and calls KizCancelEx again, treating a non-empty returned guid as success and marking the row
 * SAVE. Whatever happens inside the try, the lock is released and, if the id was read, the row is
 * refreshed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Plugins;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.Gardelia;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using System.Collections.Concurrent;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut
{
    [ClientInterface()]
    public class InvoiceOutKizCancelAction : InventorySessionLock
    {
        protected override bool InnerIsEnabled(IGridController grid, System.Data.DataRow row)
        {
            var state = Utils.GetString(row, "STATE");
            var isKiz = Utils.GetBool(row, "IS_KIZ");

            // Enabled only for rows in PROC state flagged IS_KIZ.
            return row != null && state == "PROC" && isKiz;
        }

        protected override void InnerExecute(IGridController gridController, System.Data.DataRow row)
        {
            //Получаю бисовую версию InvoiceOut
            var invoiceOutBL = new INVOICE_OUT_BL();
            //Получаю состояние выбранной строки 
            var invoiceOutState = Utils.GetString(row, "STATE");
            //Проверяю, что документ не пустой и находится в PROC-состоянии
            if (row == null || invoiceOutState != "PROC") return;
            //Получаю Guid текущего документа, который должен попасть в функцию KizCancelEx
            var invoiceOutDocument = new MetaBindableLock("INVOICE_OUT", gridController.RowGuid(row));

            //Блокирую документ.
            invoiceOutDocument.Lock();

            var invoiceOutId = Guid.Empty;
            try
            {
                //Присваиваем Guid документа.
                invoiceOutId = gridController.RowGuid(row);

                string message;
                // The first call passes an empty reason and only its message is checked; any
                // non-blank message stops before a reason is requested.
                invoiceOutBL.KizCancelEx(invoiceOutId, string.Empty, out message);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    ValidationUtils.ShowError(message);
                    return;
                }

                string reason;
                // A false result or a blank reason ends the action without the second call.
                if (!Kz.UI.ShowStringForm("Причина отзыва/отказа КИЗ", string.Empty, out reason))
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(reason))
                {
                    return;
                }
                // An empty guid means the cancellation failed. Any message is shown, and the row
                // state stays unchanged.
                if (invoiceOutBL.KizCancelEx(invoiceOutId, reason, out message) == Guid.Empty)
                {
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        ValidationUtils.ShowError(message);
                    }
                    return;
                }

                // Updates the local row at once; the finally block then reloads it from the grid.
                row["STATE"] = "SAVE";
            }
            finally
            {
                invoiceOutDocument.Unlock();

                // invoiceOutId is set inside the try, so it stays empty if RowGuid throws, and
                // then no refresh is attempted.
                if (invoiceOutId != Guid.Empty)
                {
                    gridController.RefreshRow(invoiceOutId);
                }
            }
        }
    }
}
