/*
 * Grid action that deletes the Evotor employee of the selected row, looked up by the row's GUID,
 * through EmployeeDataManager and then refreshes the grid; it is enabled only when a row is
 * selected.
 */
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Evotor.Actions
{
    public class EmployeeDeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var idEmployee = gridController.RowGuid(row);

            EmployeeDataManager manager = new EmployeeDataManager(null);
            manager.Delete(idEmployee);

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
