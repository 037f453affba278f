/*
 * Grid action that restores a deleted MKB10 record, then the controller reloads the grid and the
 * tree.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class RestoreAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new MKB10Controller(gridController, false);
            controller.Restore(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a row whose DATE_DELETED is set, the inverse of DeleteAction.
            return row != null && Utils.GetDate(row, "DATE_DELETED") != System.DateTime.MinValue;
        }
    }
}
