/*
 * Grid action that opens the supplier binding editor for the base plan, passing only the grid
 * controller and a null item.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.AssortmentPlan.Server;
using ralraRex.AssortmentPlan.Client.Actions;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Controls;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class BaseAssortmentPlanBindSuppliersAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            BaseAssortmentPlanBindSuppliersController controller = new BaseAssortmentPlanBindSuppliersController(gridController);

            controller.Edit(null, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs USE_MUAP_ONLY off and at least one row in the grid's data source, whether or
            // not a row is current.
            return !MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY")) && gridController.DataSource.Rows.Count > 0;
        }

        #endregion
    }
}
