/*
 * Marks the document in the selected grid row as prepared for replication under the current
 * plugin's model mnemocode, then refreshes just that row.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class PrepareDocument4Replication : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Replication_BL biz = new Replication_BL(true);
            // RowGuid gives the document id, and the same id is used to refresh only that row
            // instead of reloading the grid.
            Guid id = gridController.RowGuid(row);
            string modelMnemocode = gridController.PluginForm.MetaPlugin.Mnemocode;
            biz.SetPrepared(id, modelMnemocode);
            gridController.RefreshRow(id);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Если документ доступен к и репликации этого типа уже не подготовлен !!!

            string repl_status = ralraRex.MetaData.Core.Utils.GetString(row, "REPL_STATUS");

            // Any non-empty REPL_STATUS disables the action, whatever its value; the replication
            // checks are evaluated only for a non-null row.
            return row != null && ReplicationLib.UtilsEx.HasReplication() && ReplicationLib.UtilsEx.PreparedReplicationType() && string.IsNullOrEmpty(repl_status);
        }

        #endregion
    }
}
