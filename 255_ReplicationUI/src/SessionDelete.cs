/*
 * Deletes, through REPLICATION_CONFIG_BL, the record whose id RowGuid() returns when called
 * without a row. The action is enabled when replication exists and a row is given, and the grid is
 * not refreshed afterwards.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class SessionDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid id = gridController.RowGuid();
            REPLICATION_CONFIG_BL biz = new REPLICATION_CONFIG_BL();
            biz.Delete(id);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return ReplicationLib.UtilsEx.HasReplication() && row != null;
        }

        #endregion
    }
}
