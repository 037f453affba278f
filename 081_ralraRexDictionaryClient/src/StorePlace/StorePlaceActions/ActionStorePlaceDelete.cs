/*
 * Deletes the clicked storage place through the controller after a Yes/No warning that goods
 * linked to it will be unlinked.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    /// <summary>
    /// Удалить
    /// </summary>
    public class ActionStorePlaceDelete : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            // No is the default button, so pressing Enter cancels; only Yes continues to the
            // locked delete.
            if (MessageBox.Show("Удаление места хранения приведет к тому, что все привязанные к этому месту хранения товары будут отвязаны. Продолжить?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            var control = new StorePlaceController(grid);
            control.Delete(new DataRowItem(grid, row));
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Enabled only for rows whose DATE_DELETED is still DateTime.MinValue, that is, not
            // already deleted.
            return (row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue);
        }
    }
}
