/*
 * Grid action that deletes plan rows, using the base plan logic on a base grid and the contractor
 * plan logic otherwise, then reloads the grid.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.AssortmentPlan.Server;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    /// <summary>
    /// Удалить
    /// </summary>
    public class AssortmentPlanDelete : IPluginGridAction
    {
        private ASSORTMENT_PLAN_BL _bl;
        private BASE_ASSORTMENT_PLAN_BL _baseBl;

        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // On a base grid only the current row, from RowId(), is deleted, while the contractor
            // branch below deletes every selected row.
            if (AssortmentPlanManager.IsBaseAssortmentPlan(gridController, row))
            {
                _baseBl = new BASE_ASSORTMENT_PLAN_BL();
                _baseBl.Delete(gridController.RowId());
            }
            else
            {
                _bl = new ASSORTMENT_PLAN_BL();
                // The filter's contractor is read once and used for every selected row.
                long idContractor = AssortmentPlanManager.GetContractor(gridController);

                List<DataRow> rows = gridController.SelectedRows();

                foreach (DataRow r in rows)
                {
                    _bl.Delete(gridController.RowId(r), idContractor);
                }
            }

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs a current row and the USE_MUAP_ONLY option off.
            return (!MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY")) && row != null);
        }

        #endregion
    }
}
