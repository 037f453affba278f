/*
 * Unlocks the document in the selected row through Replication_BL.DocumentUnlock. As an
 * IPluginGridSecurityAction, it is enabled only for a non-null row whose document is locked, and
 * only when replication exists. The grid is not refreshed afterwards.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class UnlockDocumentAfterReplication : IPluginGridSecurityAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Replication_BL biz = new Replication_BL(true);
            biz.DocumentUnlock(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && ReplicationLib.UtilsEx.HasReplication() && ReplicationLib.UtilsEx.DocumentIsLocked(gridController.RowGuid(row));
        }

        #endregion
    }
}
