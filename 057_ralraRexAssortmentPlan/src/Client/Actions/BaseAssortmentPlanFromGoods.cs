/*
 * Grid action that fills the base assortment plan from goods through the base plan logic, then
 * reloads the grid.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.Server;
using ralraRex.CommonEx;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Заполнить из товаров
    /// </summary>
    public class BaseAssortmentPlanFromGoods : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            BASE_ASSORTMENT_PLAN_BL bl = new BASE_ASSORTMENT_PLAN_BL();

            bl.FromGoods();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Offered only on a base plan grid, one without an ID_CONTRACTOR column, and only
            // while USE_MUAP_ONLY is off.
            return !MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY")) && AssortmentPlanManager.IsBaseAssortmentPlan(gridController, row);
        }

        #endregion
    }
}
