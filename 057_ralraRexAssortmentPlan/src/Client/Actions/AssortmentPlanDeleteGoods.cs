/*
 * Grid action that deletes the current row's goods from a contractor plan and reloads the grid.
 */
using System.Data;
using ralraRex.AssortmentPlan.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class AssortmentPlanDeleteGoods : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            ASSORTMENT_PLAN_BL bl = new ASSORTMENT_PLAN_BL();
            DataRowItem item = new DataRowItem(gridController, row);

            // The contractor id comes from the row's own ID_CONTRACTOR column, not from a filter
            // control.
            bl.Delete(item.Id, Utils.GetLong(item.Row, "ID_CONTRACTOR"));
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
