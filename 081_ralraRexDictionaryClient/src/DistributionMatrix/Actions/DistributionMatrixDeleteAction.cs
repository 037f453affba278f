/*
 * Deletes the selected distribution matrix records through DISTRIBUTION_MATRIX_BL and refreshes
 * the grid once afterwards. Execute works on all selected rows, ignoring the row argument, and
 * asks for confirmation only when more than one row is selected. IsEnabled allows the action while
 * no selected row has STATUS "Deleted".
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server.DistributionMatrix;

namespace ralraRex.Dictionary.Client.DistributionMatrix.Actions
{
    /// <summary>
    /// Удаление записей матрицы распределения
    /// </summary>
    internal class DistributionMatrixDeleteAction : DictionaryDeleteAction
    {
        public DistributionMatrixDeleteAction()
            : base(new DistributionMatrixDictionaryConfiguration())
        {
        }

        public override void Execute(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            if (rows != null && rows.Count > 0)
            {
                // A single selected row is deleted without a prompt; for three rows the message
                // shows (3), and No cancels all of them.
                if (rows.Count > 1)
                {
                    string mes = string.Format("Удалить выбранные записи ({0})?", rows.Count);
                    var result = MessageBox.Show(mes, "Сообщение", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    if (result == DialogResult.No)
                        return;
                }

                var bl = new DISTRIBUTION_MATRIX_BL();
                foreach (DataRow r in rows)
                {
                    long id = gridController.RowId(r);
                    bl.Delete(id, true);
                }
                gridController.RefreshData();
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            if (rows != null)
            {
                // All returns true on an empty selection, so the action is enabled then, though
                // Execute does nothing for zero rows.
                return rows.All(r => (string)r["STATUS"] != "Deleted");
            }
            return false;
        }
    }
}
