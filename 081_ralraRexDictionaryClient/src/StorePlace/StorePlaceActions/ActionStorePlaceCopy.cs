/*
 * Opens the store-place dialog in copy mode from the clicked row; enabled whenever both a grid and
 * a row are present, deleted rows included.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    /// <summary>
    /// Копировать
    /// </summary>
    public class ActionStorePlaceCopy : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var control = new StorePlaceController(grid);
            control.EditDialog(new DataRowItem(grid, row), EEditMode.modeCopy);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }
    }
}
