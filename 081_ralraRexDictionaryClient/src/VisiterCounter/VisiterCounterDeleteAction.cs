/*
 * Grid action that deletes the selected visitor counter by its row guid through
 * VISITER_COUNTER_BL, then refreshes the grid.
 */
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Data;

namespace ralraRex.Dictionary.Client.VisiterCounter
{
    public class VisiterCounterDeleteAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Server.VisiterCounter.VISITER_COUNTER_BL visitBl = new Server.VisiterCounter.VISITER_COUNTER_BL();
            visitBl.Delete(gridController.RowGuid(row));

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only when a row is selected, because Execute reads that row's guid.
            return (row != null ? true : false);
        }

        #endregion
    }
}
