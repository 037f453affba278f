/*
 * Opens the selected VAT correction in an edit form and reloads the grid after the form closes.
 * Unlike the add action, it needs both a grid and a selected row, and it loads the record named by
 * the grid's current row id.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Client.Core.VatCorrect
{
    public class InventoryVedEdit : IPluginGridAction
    {
        private GridController gridController;

        public void Execute(IGridController grid, DataRow row)
        {
            // The cast throws InvalidCastException if a different IGridController implementation
            // is passed.
            gridController = (GridController)grid;

            VatCorrectForm form = new VatCorrectForm();
            form.InitializeForm(EEditMode.EDIT, grid.RowGuid());
            form.FormClosed += InventoryVedForm_Closed;
            AppManager.RegisterForm(form, "");
            form.Show();
        }
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }
        public void InventoryVedForm_Closed(object sender, FormClosedEventArgs e)
        {
            var form = sender as Form;
            if (form == null) return;

            gridController.RefreshData();
        }
    }
}
