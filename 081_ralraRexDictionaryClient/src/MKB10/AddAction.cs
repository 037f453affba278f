/*
 * Grid action that opens the MKB10 edit dialog to add a record at the selected record's level, and
 * is always enabled.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class AddAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new MKB10Controller(gridController, false);

            var item = new DataRowItem(gridController, row);
            // Add mode never reads the dialog item, so null is passed; the row's id is used only
            // so Load can copy that record's parent and level.
            controller.CurrentId = item.Id;

            controller.EditDialog(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
