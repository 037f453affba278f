/*
 * Grid action that starts creating a new layout scheme; it is enabled regardless of the selected
 * row.
 */
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Создание нового экземпляра
    /// </summary>
    public class StorePlaceLayoutAdd : IPluginGridAction
    {
        /// <summary>
        /// Выполнить
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var controller = new StorePlaceLayoutController(gridController);
            // No row is needed: in Add mode the controller's Load requests id 0 and may prefill
            // the name from the filter panel.
            controller.EditDialog(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
