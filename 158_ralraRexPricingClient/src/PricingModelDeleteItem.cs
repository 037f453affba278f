/*
 * A shared wrapper asks for confirmation, deletes the selected row through the server delete
 * action under the given element type, then refreshes the grid; the pricing model action calls it
 * with its own element type.
 */
using System.Windows.Forms;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Client
{
    class PricingDeleteItemActionWrapper
    {
        public static void Delete(IGridController gridController, string elementType)
        {
            // Any answer other than OK returns before the row id is read, so nothing is deleted.
            if (MessageBox.Show("Вы действительно хотите удалить элемент?", "Предупреждение", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            long selectedRowId = gridController.RowId();
            // A zero id returns without deleting or refreshing.
            if (selectedRowId == 0)
                return;

            PricingDeleteItemAction delet = new PricingDeleteItemAction();
            delet.Delete(elementType, selectedRowId);

            gridController.RefreshData();
        }
    }

    public class PricingModelDeleteItem : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            PricingDeleteItemActionWrapper.Delete(gridController, "PRICING_PRICING_MODEL");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
