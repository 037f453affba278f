/*
 * Removes invalid item rows from the revaluation act behind the selected grid row, then reloads
 * the grid. Execute and IsEnabled do the same setup: they wrap the row in a DataRowItem, build an
 * ActRevaluation2Controller from the grid controller and load the act through LoadAndValidateAct.
 * When no act comes back, the action is disabled or does nothing. One ACT_REVALUATION2_BL instance
 * serves both methods.
 */
using System.Data;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.ActRevaluation2.Client.Actions
{
    public class RemoveIncorrectRowsAction : IPluginGridAction
    {
        private readonly ACT_REVALUATION2_BL bl = new ACT_REVALUATION2_BL();


        public void Execute(IGridController gridController, DataRow row)
        {
            var dataRowitem = new DataRowItem(gridController, row);

            var actRevaluation2Controller = new ActRevaluation2Controller(gridController);
            ACT_REVALUATION2 current = actRevaluation2Controller.LoadAndValidateAct(dataRowitem);
            // When no act loads, the method returns before anything is removed or refreshed.
            if (current == null) 
                return;

            bl.RemoveInvalidItems(current, true);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var actRevaluation2Controller = new ActRevaluation2Controller(gridController);
            var dataRowitem = new DataRowItem(gridController, row);

            ACT_REVALUATION2 current = actRevaluation2Controller.LoadAndValidateAct(dataRowitem);
            // The act is reloaded on every IsEnabled call, and the action is offered only if that
            // load succeeds and the act has invalid items.
            return current != null && bl.HasInvalidItems(current);
        }
    }
}
