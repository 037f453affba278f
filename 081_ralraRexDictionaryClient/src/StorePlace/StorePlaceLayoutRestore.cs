/*
 * Grid action that restores the selected deleted layout scheme via the controller's locked restore
 * and grid refresh.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Восстановление существующего экземпляра
    /// </summary>
    public class StorePlaceLayoutRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var controller = new StorePlaceLayoutController(gridController);
            controller.Restore(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for rows already marked deleted, the mirror of the Delete action's
            // check.
            return row != null && Utils.GetDate(row, "DATE_DELETED") != System.DateTime.MinValue;
        }
    }
}
