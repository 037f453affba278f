/*
 * Grid action that opens a new assortment plan entry through AssortmentPlanManager, in single-item
 * rather than group mode.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Добавить
    /// </summary>
    public class AssortmentPlanAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            AssortmentPlanManager.Execute(gridController, row, EEditMode.New, false);
        }

        /// <summary>
        /// Disabled while the USE_MUAP_ONLY system option is on; otherwise usable on a base plan
        /// grid (one without an ID_CONTRACTOR column) or when the filter holds a non-zero
        /// contractor.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (MetaData.Core.Utils.GetBool(CommonEx.SysOption.GetValue("USE_MUAP_ONLY")))
            {
                return false;
            }

            return AssortmentPlanManager.IsBaseAssortmentPlan(gridController, row) || AssortmentPlanManager.GetContractor(gridController) != 0;
        }

        #endregion
    }
}
