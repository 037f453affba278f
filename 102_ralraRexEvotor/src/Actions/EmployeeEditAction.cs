/*
 * Links the selected Evotor employee to a user picked as one row in the META_USER plugin view. It
 * saves that user's ID against the employee's GUID through EmployeeDataManager, then refreshes the
 * grid.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Evotor.Actions
{
    public class EmployeeEditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idEmployee = gridController.RowGuid(row);

            using (var form = AppManager.GetPluginView("META_USER"))
            {
                // Cancel, a view with no grid controllers, or no selected row each return early
                // and skip the update and the grid refresh.
                if (form.Show(ESelectMode.Single) == DialogResult.Cancel)
                    return;
                if (form.GridControllers.Count <= 0)
                    return;
                var rowCashRegister = form.GridControllers[0].SelectedRows().FirstOrDefault();
                if (rowCashRegister == null)
                    return;
                // Unlike the cash register and store keys, the user key is read as a Guid from the
                // ID_USER column.
                var ID_USER = rowCashRegister.Field<System.Guid>("ID_USER");

                EmployeeDataManager manager = new EmployeeDataManager(null);
                manager.UpdateF3TailUser(idEmployee, ID_USER);
            }
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
