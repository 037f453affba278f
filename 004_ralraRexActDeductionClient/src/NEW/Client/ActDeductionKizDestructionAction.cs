using System.Data;
using System.Text;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    /// <summary>
    /// Действие реализующее уничтожения КИЗ при обороте акта списания маркированных товаров
    /// </summary>
    public class ActDeductionKizDestructionAction : InventorySessionLock
    {
        /// <summary>
        /// Метод определяющий возможность исполнения уничтожения КИЗ
        /// </summary>
        /// <param name="grid">Контроллер таблицы с записями</param>
        /// <param name="row">Выбранная строка</param>
        protected override bool InnerIsEnabled(IGridController grid, DataRow row)
        {
            // The fields are read before the null check in the return statement, so Utils must
            // cope with a null row.
            var state = Utils.GetString(row, "DOCUMENT_STATE");
            var canDestruction = Utils.GetBool(row, "CAN_DESTRUCTION");

            return row != null && state == "PROC" && canDestruction;
        }

        /// <summary>
        /// Метод выполняющий уничтожения КИЗ из выбранной строки
        /// </summary>
        /// <param name="gridController">Контроллер таблицы с записями</param>
        /// <param name="row">Выбранная строка</param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var bl = new ACT_DEDUCTION_BL();

            var state = Utils.GetString(row, "DOCUMENT_STATE");

            if (row == null || state != "PROC")
                return;

            // Locks the act by its Guid during the destruction; finally releases the lock even
            // when the dialog is cancelled.
            var ml = new MetaBindableLock("ACT_DEDUCTION", gridController.RowGuid(row));
            ml.Lock();
            try
            {
                var idActDeduction = gridController.RowGuid(row);

                // The act is loaded fresh so the form edits current data rather than the grid row.
                var actDeduction = bl.Load(idActDeduction, false);

                using (var frm = new DestructionForm(actDeduction))
                {
                    if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;

                    // Edits from the form are saved first so that KizDestruction works on the
                    // stored act.
                    bl.Save(actDeduction);

                    bl.KizDestruction(idActDeduction);
                }
            }
            finally
            {
                ml.Unlock();
            }
        }
    }
}
