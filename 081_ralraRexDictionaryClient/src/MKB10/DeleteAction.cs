/*
 * Grid action that deletes the clicked MKB10 record through the controller, then refreshes the
 * grid.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class DeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new MKB10Controller(gridController, false);
            controller.Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A DATE_DELETED equal to DateTime.MinValue marks a live row; RestoreAction enables on
            // the opposite test.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == System.DateTime.MinValue;
        }
    }
}
