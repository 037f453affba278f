/*
 * Restores the selected distribution matrix records by calling the same
 * DISTRIBUTION_MATRIX_BL.Delete as the delete action, with false instead of true as its second
 * argument, then refreshes the grid once. No confirmation is asked. IsEnabled allows the action
 * only when no selected row has STATUS "Active"; a null selection disables it.
 */
using System.Data;
using System.Linq;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server.DistributionMatrix;

namespace ralraRex.Dictionary.Client.DistributionMatrix.Actions
{
    /// <summary>
    /// Восстановление записей матрицы распределения
    /// </summary>
    internal class DistributionMatrixRestoreAction : DictionaryRestoreAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            if (rows != null && rows.Count > 0)
            {
                var bl = new DISTRIBUTION_MATRIX_BL();
                foreach (DataRow r in rows)
                {
                    long id = gridController.RowId(r);
                    bl.Delete(id, false);
                }
                gridController.RefreshData();
            }
        }

        public DistributionMatrixRestoreAction()
            : base(new DistributionMatrixDictionaryConfiguration())
        {
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            var rows = gridController.SelectedRows();
            if (rows != null)
            {
                // An empty selection passes All and enables the action; Execute then does nothing.
                return rows.All(r => (string)r["STATUS"] != "Active");
            }
            return false;
        }
    }
}
