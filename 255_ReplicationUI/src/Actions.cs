/*
 * Grid actions for replication-configuration rows. Each class pairs an Execute, which works on the
 * row the grid controller reports through RowGuid, with an IsEnabled gate built from the row's
 * IS_SELF and IS_REPLICATION_NETWORK flags and UtilsEx.HasReplication. Execute either calls
 * REPLICATION_CONFIG_BL directly or opens a modal form. It then refreshes the grid so the change
 * shows.
 */
using System;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.Replication;
using System.Data;

using ReplicationLib;
using ReplConfig = ReplicationLib.ReplConfig;

namespace ReplicationUI
{
    public class IsActiveInvert : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The id comes from the grid controller's current row, not from the row parameter.
            Guid id = gridController.RowGuid();

            REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
            bl.IsActiveInvert(id);

            // The whole grid is reloaded because the active flag was changed in storage, not in
            // the DataRow.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class RepConfigSetSelf : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
            Guid id = gridController.RowGuid();
            bl.SetSelf(id);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Rows for a replication network cannot be made the self configuration.
            bool isReplicationNetwork = Utils.GetBool(row, "IS_REPLICATION_NETWORK");
            return row != null && !isReplicationNetwork;
        }
    }

    public class RepConfigEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
            Guid id = gridController.RowGuid();
            // The configuration is loaded first because its fields choose which editor opens.
            ReplConfig.REPLICATION_CONFIG replicationConfig = bl.Load(id, false);

            bool hasReplication = UtilsEx.HasReplication();
            if (hasReplication)
            {
                // When replication is available, a configuration with no global contractor id is
                // edited as a replication network, loaded by this configuration's id. It is saved
                // only when the dialog returns OK.
                if (replicationConfig.ID_CONTRACTOR_GLOBAL == Guid.Empty)
                {
                    using (ReplicationNetwork.ReplicationNetworkReplicationConfigEditForm frm = new ReplicationNetwork.ReplicationNetworkReplicationConfigEditForm())
                    {
                        ReplicationLib.ReplicationNetwork.REPLICATION_NETWORK replicationNetwork = ReplicationLib.ReplicationNetwork.ReplicationNetwork_BL.LoadByReplicationConfig(id);
                        frm.InitDialog(replicationNetwork);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            ReplicationLib.ReplicationNetwork.ReplicationNetwork_BL.Save(frm.ReplicationNetwork);
                            gridController.RefreshData();
                        }
                    }
                }
                else
                {
                    //editing ralraRex.Replication.ReplConfig
                    using (ReplConfigForm frm = new ReplConfigForm())
                    {
                        frm.InitForm(EEditMode.emEdit, id);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            gridController.RefreshData();
                        }
                    }
                }
            }
            else
            {
                // Without replication only the self configuration can be edited. Other rows fall
                // through and nothing happens.
                if (replicationConfig.IS_SELF)
                {
                    ReplConfigSelf frm = new ReplConfigSelf();
                    frm.InitForm(EEditMode.emEdit, id);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        gridController.RefreshData();
                    }
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isSelf = Utils.GetBool(row, "IS_SELF");
            // The self row is always editable; any other row is editable only when replication is
            // available.
            return isSelf || UtilsEx.HasReplication();
        }
    }

    public class RepConfigAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            ReplConfigForm frm = new ReplConfigForm();

            Guid id = gridController.RowGuid();

            // Add mode still receives the current row's id, and the grid is refreshed only on OK.
            frm.InitForm(EEditMode.emAdd, id);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding does not depend on a selected row, only on replication being available.
            return UtilsEx.HasReplication();
        }
    }

    public class RepConfigDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid id = gridController.RowGuid();

            REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
            // The configuration is loaded only to put its contractor name in the Yes/No
            // confirmation. If Load returns null, nothing is asked or deleted.
            var repConfigHead = bl.Load(id, false);
            if (repConfigHead != null)
            {
                if (ReplLog.Ask("Удалить " + repConfigHead.CONTRACTOR_NAME) == DialogResult.Yes)
                {
                    bl.Delete(id);
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isReplicationNetwork = Utils.GetBool(row, "IS_REPLICATION_NETWORK");
            bool isSelf = Utils.GetBool(row, "IS_SELF");
            // The self configuration and network rows can never be deleted here, and nothing can
            // be deleted without replication.
            return !isSelf && UtilsEx.HasReplication() && !isReplicationNetwork;
        }
    }
}
