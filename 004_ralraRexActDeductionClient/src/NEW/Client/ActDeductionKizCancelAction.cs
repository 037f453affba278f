using System;
using System.Data;
using System.Text;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    /// <summary>
    /// Действие реализующее отзыв КИЗ при обороте акта списания маркированных товаров
    /// </summary>
    public class ActDeductionKizCancelAction : InventorySessionLock
    {
        /// <summary>
        /// Метод определяющий возможность исполнения отзыва КИЗ
        /// </summary>
        /// <param name="grid">Контроллер таблицы с записями</param>
        /// <param name="row">Выбранная строка</param>
        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            // The fields are read before the null check in the return statement, so Utils must
            // cope with a null row.
            var state = Utils.GetString(row, "DOCUMENT_STATE");
            var isKiz = Utils.GetBool(row, "IS_KIZ");

            return row != null && state == "PROC" && isKiz;
        }

        /// <summary>
        /// Метод выполняющий отзыв КИЗ из выбранной строки
        /// </summary>
        /// <param name="gridController">Контроллер таблицы с записями</param>
        /// <param name="row">Выбранная строка</param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var bl = new ACT_DEDUCTION_BL();

            var state = Utils.GetString(row, "DOCUMENT_STATE");

            if (row == null || state != "PROC")
                return;

            // Locks the act by its Guid so nobody else changes it while the recall runs; finally
            // always releases the lock.
            var ml = new MetaBindableLock("ACT_DEDUCTION", gridController.RowGuid(row));
            ml.Lock();
            try
            {
                var idActDeduction = gridController.RowGuid(row);

                var reason = "";

                // A cancelled dialog or a blank reason aborts the recall before anything reaches
                // the server.
                var entered = GTINUtilsEx.ShowStringForm(Kiz.Extensions.Bases.Kz.UI, "Причина отзыва/отказа КИЗ", string.Empty, out reason);

                if (!entered)
                    return;

                if (string.IsNullOrWhiteSpace(reason))
                    return;

                var idActDeductionKizOperation = bl.KizCancel(idActDeduction, reason);

                // An empty operation Guid means the recall was not registered, so the row keeps
                // its posted state.
                if (idActDeductionKizOperation == Guid.Empty)
                    return;

                // Sets the local row to SAVE at once so the grid reflects the unposted act before
                // the refresh.
                row["DOCUMENT_STATE"] = "SAVE";

                gridController.RefreshRow(idActDeduction);
            }
            finally
            {
                ml.Unlock();
            }
        }
    }
}
