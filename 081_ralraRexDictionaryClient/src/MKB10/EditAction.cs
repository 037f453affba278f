/*
 * Grid action that opens the MKB10 edit dialog for the clicked record in edit mode, enabled
 * whenever a row is present.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class EditAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new MKB10Controller(gridController, false);
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Edit mode reads the item's Id in Load, so a row is required.
            return row != null;
        }
    }
}
