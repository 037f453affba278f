/*
 * Grid action that opens the edit form in add mode, then reloads the grid once the modal dialog
 * closes.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data;
using ralraRex.CollapseDb.BusinessObjects;
using ralraRex.Client.Core;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            CollapseDbEditForm form = new CollapseDbEditForm();
            // Guid.Empty is passed because no record exists yet in add mode.
            form.InitForm(EEditMode.AddNew, Guid.Empty);
            form.ShowDialog();
            // Runs after ShowDialog returns, whatever the form's outcome.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled even when no row is selected.
            return true;
        }
    }
}
