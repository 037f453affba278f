/*
 * Opens the contractor collapse form for the selected rows and reloads the whole grid when the
 * form closes with OK.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    public class ContractorCollapseAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (var form = new ContractorCollapseForm())
            {
                form.Init(gridController.SelectedRows());
                if (form.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            List<DataRow> selectedRows = gridController.SelectedRows();
            // Available only when exactly two rows are selected and the user may collapse; a null
            // selection list also disables it.
            return selectedRows != null && selectedRows.Count == 2 && ContractorSecurity.CanCollapse(gridController);
        }
    }
}
