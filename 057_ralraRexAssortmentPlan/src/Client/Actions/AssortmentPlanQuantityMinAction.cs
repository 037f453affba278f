/*
 * Grid action that opens the minimum-quantity editor for the contractor given by the grid's
 * @ID_CONTRACTOR parameter.
 */
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Server;
using ralraRex.AssortmentPlan.Client.Actions;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.Controls;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class AssortmentPlanQuantityMinAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The contractor is read from the grid parameter rather than a filter control, and the
            // controller is built without checking it for zero.
            long idContractor = MetaData.Core.Utils.GetLong(gridController.GetParameterValue("@ID_CONTRACTOR"));

            AssortmentPlanQuantityMinController controller = new AssortmentPlanQuantityMinController(gridController, idContractor);
            
            // Edit receives a null item, so the only inputs from here are the grid and contractor
            // passed to the constructor.
            controller.Edit(null, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return !MetaData.Core.Utils.GetBool(SysOption.GetValue("USE_MUAP_ONLY"));
        }

        #endregion
    }
}
