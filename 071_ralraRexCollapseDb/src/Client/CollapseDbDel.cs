/*
 * Grid action that deletes the selected collapse record through CollapseDb_BL and then reloads the
 * grid.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CollapseDb.Server;
using System.Data;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbDel : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The id comes from the controller's current row, not from the row parameter.
            Guid id_collapse_db_global = gridController.RowGuid();

            CollapseDb_BL bl = new CollapseDb_BL();
            bl.Del(id_collapse_db_global);

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only rows in state "SAVE" can be deleted.
            return row != null && row["STATE"].ToString() == "SAVE";
        }
    }
}
