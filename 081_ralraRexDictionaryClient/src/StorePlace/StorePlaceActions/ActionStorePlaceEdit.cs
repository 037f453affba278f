/*
 * Opens the store-place dialog in edit mode for the clicked row; enabled when grid and row are
 * both present, with no check of the deleted date.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    /// <summary>
    /// Изменить
    /// </summary>
    public class ActionStorePlaceEdit : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var control = new StorePlaceController(grid);
            control.EditDialog(new DataRowItem(grid, row), EEditMode.modeEdit);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }
    }
}
