/*
 * Restores a deleted storage place through the controller; enabled only when the row's
 * DATE_DELETED differs from DateTime.MinValue, the mirror of the delete action's condition.
 */
using System;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    /// <summary>
    /// Восстановить
    /// </summary>
    public class ActionStorePlaceRestore : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var control = new StorePlaceController(grid);
            control.Restore(new DataRowItem(grid, row));
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return (row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue);
        }
    }
}
