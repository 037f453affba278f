/*
 * Grid action that opens the edit form in modify mode for the current record, then reloads the
 * grid after the modal dialog closes.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;
using ralraRex.CollapseDb.BusinessObjects;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Read from the controller's current row; the row argument is used only by IsEnabled.
            Guid id_collapse_db_global = gridController.RowGuid();

            CollapseDbEditForm form = new CollapseDbEditForm();
            form.InitForm(EEditMode.Modify, id_collapse_db_global);
            form.ShowDialog();
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Editing is offered only for rows in state "SAVE"; a null row disables it.
            return row != null && row["STATE"].ToString() == "SAVE";
        }
    }

}
