/*
 * Performs the same marking step as PrepareDocument4Replication but uses a different enabling
 * rule. The document must not be locked and must belong to a replication client, and replication
 * must exist. In addition, either the prepared replication type or the prepare action setting must
 * be on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class PrepareDocument4ReplicationInvoice : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Replication_BL biz = new Replication_BL(true);
            Guid id = gridController.RowGuid(row);
            string modelMnemocode = gridController.PluginForm.MetaPlugin.Mnemocode;
            biz.SetPrepared(id, modelMnemocode);
            gridController.RefreshRow(id);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {

            // Unlike the plain variant, REPL_STATUS is not read, so the action stays enabled for a
            // document whose status is already filled; RowGuid is called once per document check.
            return row != null && !ReplicationLib.UtilsEx.DocumentIsLocked(gridController.RowGuid(row)) 
                && ReplicationLib.UtilsEx.IsDocumentForClientOfReplication(gridController.RowGuid(row)) &&
                ReplicationLib.UtilsEx.HasReplication() &&
                (ReplicationLib.UtilsEx.PreparedReplicationType() || ReplicationLib.UtilsEx.IsEnableActionPrepareForReplication());
        }

        #endregion
    }
}
