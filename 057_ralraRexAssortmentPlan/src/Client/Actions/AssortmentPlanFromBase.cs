/*
 * Grid action that fills the filtered contractor's assortment plan from the base plan, then
 * reloads the grid.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.Server;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Заполнить из БАП
    /// </summary>
    public class AssortmentPlanFromBase : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Uses the same lookup as AssortmentPlanManager.GetContractor: a missing filter
            // control or a zero contractor ends the action without a message.
            object control = ((PluginFormView)gridController.PluginForm).FindControl(typeof(AssortmentPlanFilter));

            if (control == null)
            {
                return;
            }

            long idContractor = ((AssortmentPlanFilter)control).IdContractor;

            if (idContractor == 0)
            {
                return;
            }
            ASSORTMENT_PLAN_BL bl = new ASSORTMENT_PLAN_BL();

            bl.FromBase(idContractor);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY")))
            {
                return false;
            }

            // Offered only on contractor plan grids, with a contractor selected and USE_MUAP_ONLY
            // off.
            return !AssortmentPlanManager.IsBaseAssortmentPlan(gridController, row) && AssortmentPlanManager.GetContractor(gridController) != 0;
        }

        #endregion
    }
}
