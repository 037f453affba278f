/*
 * After confirmation, hides the selected pricing model through the server delete action's hide
 * call and refreshes the grid, with the same steps as the delete wrapper.
 */
using System.Windows.Forms;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Client
{
    public class PricingModelHideItem : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            if (MessageBox.Show("Вы действительно хотите скрыть элемент?", "Предупреждение", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            long selectedRowId = gridController.RowId();
            // A zero id returns without hiding or refreshing.
            if (selectedRowId == 0)
                return;

            PricingDeleteItemAction delet = new PricingDeleteItemAction();
            delet.Hide("PRICING_PRICING_MODEL", selectedRowId);

            // The grid is reloaded so that it reflects the hidden model.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
