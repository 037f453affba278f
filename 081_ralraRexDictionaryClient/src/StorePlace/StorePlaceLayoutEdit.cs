/*
 * Grid action that opens the editor on the selected layout scheme in Edit mode; it needs a
 * selected row.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Редактирование существующего экземпляра
    /// </summary>
    public class StorePlaceLayoutEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var controller = new StorePlaceLayoutController(gridController);
            // Deleted rows are not excluded here; the controller's CanModifyObject returns false
            // for them.
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
