/*
 * Grid action that opens the processing form for the current record, then reloads the grid after
 * the modal dialog closes so any state change shows.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;
using ralraRex.CollapseDb.BusinessObjects;
using ralraRex.CollapseDb.Server;
using ralraRex.Client.Core;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Id of the controller's current row; the row parameter is not used here.
            Guid id_collapse_db_global =  gridController.RowGuid();

            CollapseDbProcForm form = new CollapseDbProcForm();
            // InitForm must run before ShowDialog so the form knows which record to process.
            form.InitForm(id_collapse_db_global);
            form.ShowDialog();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Processing is offered only for rows in state "SAVE"; a null row disables it.
            return row != null && row["STATE"].ToString() == "SAVE";
        }
    }
}
