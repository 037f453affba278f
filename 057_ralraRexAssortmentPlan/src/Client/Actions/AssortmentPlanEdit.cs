/*
 * Grid action that opens the single-item editor for the current plan row.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Изменить
    /// </summary>
    public class AssortmentPlanEdit : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Repeats the IsEnabled check: with no current row, or with zero or several selected
            // rows, nothing opens.
            if (gridController.SelectedRows().Count != 1 || row == null)
            {
                return;
            }
            AssortmentPlanManager.Execute(gridController, row, EEditMode.Edit, false);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null && gridController.SelectedRows().Count == 1);
        }

        #endregion
    }
}
