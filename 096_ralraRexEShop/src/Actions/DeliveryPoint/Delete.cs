/*
 * Asks for Yes/No confirmation, showing the row's NAME in the caption. On Yes it deletes the
 * delivery point identified by the grid's current row guid and then reloads the grid. On No, both
 * the data and the grid stay untouched.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Actions.DeliveryPoint
{
    public class Delete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var result = MessageBox.Show("Вы уверены?",
                string.Format("Удаление пункта выдачи {0}", Utils.GetString(row, "NAME")), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                var dataManager = new DeliveryPointDataManager();
                dataManager.Delete(gridController.RowGuid());
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A selected row is required because the caption reads NAME from it.
            return row != null;
        }
    }
}
