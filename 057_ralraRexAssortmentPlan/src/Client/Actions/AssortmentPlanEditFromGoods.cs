/*
 * Grid action that edits the current row directly with an AssortmentPlanController, without going
 * through AssortmentPlanManager.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;

namespace ralraRex.AssortmentPlan.Client.Actions
{
    public class AssortmentPlanEditFromGoods : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            DataRowItem item = new DataRowItem(gridController, row);
            // The row item's Id and the row's ID_CONTRACTOR column fill the controller's goods and
            // contractor arguments, in the same order that the manager's five-argument Execute
            // uses.
            AssortmentPlanController controller = new AssortmentPlanController(item.Id, MetaData.Core.Utils.GetLong(item.Row, "ID_CONTRACTOR"), gridController);
            
            controller.Edit(item, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
