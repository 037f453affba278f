/*
 * Grid action that opens a store movement document for a row whose state is "PROC", without
 * refreshing the grid afterwards.
 */
using ralraRex.Client.Core;
using ralraRex.MetaData.Core;
using System;
using System.Data;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbLotMovement : IPluginGridAction
    {

        public void Execute(IGridController grid, DataRow row)
        {
            // Unlike the other actions, the id is taken from the row passed in.
            Guid id_source = grid.RowGuid(row);
            StoreMovementForm form = new StoreMovementForm();
            // The number is handed to ShowDocument unchanged together with the row's id.
            form.ShowDocument(54, id_source);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Either argument null disables the action.
            if(grid == null || row == null)
            {
                return false;
            }
            string state = Utils.GetString(row, "STATE");
            return state == "PROC";
        }
    }
}
