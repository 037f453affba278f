/*
 * Grid action that marks the selected layout scheme deleted through the controller, which locks
 * the object, calls the delete procedure and refreshes the grid.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Удаление существующего экземпляра
    /// </summary>
    public class StorePlaceLayoutDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var controller = new StorePlaceLayoutController(gridController);
            controller.Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a selected row not already marked deleted.
            return row != null && Utils.GetDate(row, "DATE_DELETED") == System.DateTime.MinValue;
        }
    }
}
