/*
 * Grid action that edits plan rows as a group, for the goods group chosen in the form's panel.
 */
using System.Data;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Изменить группой
    /// </summary>
    public class AssortmentPlanEditGroup : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            AssortmentPlanManager.Execute(gridController, row, EEditMode.Edit, true);
        }

        /// <summary>
        /// Requires USE_MUAP_ONLY off, a current row and a non-zero goods group from the panel; a
        /// contractor plan grid also needs a non-zero contractor in the filter, while a base grid
        /// does not.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY")))
            {
                return false;
            }

            if (AssortmentPlanManager.IsBaseAssortmentPlan(gridController, row))
            {
                return AssortmentPlanManager.GetCurrentGoodsGroup(gridController) != 0 && row != null;
            }

            return AssortmentPlanManager.GetCurrentGoodsGroup(gridController) != 0 && AssortmentPlanManager.GetContractor(gridController) != 0 && row != null;
        }

        #endregion
    }
}
