/*
 * Grid action that sets the selected work period's state to "RESP" through WorkPeriod_BL, then
 * refreshes the grid.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriodResponce : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Returns without doing anything when there is no row or controller, since the row's
            // guid is needed.
            if (row == null || gridController == null)
                return;
            WorkPeriod_BL _bl = new WorkPeriod_BL();
            System.Guid id = gridController.RowGuid(row);
            _bl.ResponceSetState(id, "RESP");
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }

        #endregion
    }
}
