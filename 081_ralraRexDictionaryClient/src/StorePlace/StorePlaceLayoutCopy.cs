/*
 * Grid action that opens the editor on a copy of the selected layout scheme, enabled for any
 * selected row, deleted or not.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Копирование существующего экземпляра
    /// </summary>
    public class StorePlaceLayoutCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var controller = new StorePlaceLayoutController(gridController);
            // Copy mode makes the controller's Load send @IS_COPY true for this row's id.
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
