/*
 * Row styling and grid actions for replication networks. Deleted networks are shown in red text,
 * and live ones on a pale blue background. Add, edit and copy open ReplicationNetworkEditForm with
 * a title and a network object; delete and undelete call ReplicationNetwork_BL directly. Every
 * action's IsEnabled depends on whether the row's DATE_DELETED is set.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using System.Data;

using ReplicationUI.Properties;
using ralraRex.CommonEx;
using ReplicationLib.ReplicationNetwork;
using ralraRex.Replication;
using ReplicationLib;

namespace ReplicationUI.ReplicationNetwork
{
    public class ReplicationNetworkStyle : IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // A null DATE_DELETED marks a live network. Otherwise the row stays on the default
            // background with red text.
            if ((row["DATE_DELETED"] is DBNull))
            {
                rowStyle.BackColor = Color.FromArgb(255, 240, 240, 255);
                rowStyle.SelectedCellBackColor = Color.FromArgb(255, 240, 240, 255);
            }
            else
            {
                rowStyle.ForeColor = Color.Red;
                rowStyle.SelectedForeColor = Color.Red;
                rowStyle.SelectedCellForeColor = Color.Red;
            }
        }
    }

    public class ReplicationNetworkAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (ReplicationNetworkEditForm frm = new ReplicationNetworkEditForm())
            {
                // A fresh, empty network is handed to the form, and the grid reloads only when the
                // dialog returns OK.
                REPLICATION_NETWORK replicationNetwork = new REPLICATION_NETWORK();
                frm.InitDialog("Аптечная сеть: Добавление", replicationNetwork);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

    }

    public class ReplicationNetworkEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (ReplicationNetworkEditForm frm = new ReplicationNetworkEditForm())
            {
                // Here the id is read from the row parameter, whereas delete and undelete take it
                // from the grid controller.
                Guid idReplicationNetwork = row.GetGuid("ID_REPLICATION_NETWORK");
                REPLICATION_NETWORK network = ReplicationNetwork_BL.Load(idReplicationNetwork);
                frm.InitDialog("Аптечная сеть: Редактирование", network);
                frm.ShowDialog();
                // Only this row is refreshed, whatever the dialog result.
                gridController.RefreshRow(idReplicationNetwork);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Editing and deleting are allowed only for live rows, where DATE_DELETED reads as
            // DateTime.MinValue.
            return row != null && row.GetDate("DATE_DELETED") == DateTime.MinValue;
        }
    }

    public class ReplicationNetworkCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            using (ReplicationNetworkEditForm frm = new ReplicationNetworkEditForm())
            {
                Guid idReplicationNetwork = row.GetGuid("ID_REPLICATION_NETWORK");
                REPLICATION_NETWORK network = ReplicationNetwork_BL.Load(idReplicationNetwork);
                // The form receives the copy rather than the loaded network. The grid is reloaded
                // afterwards whatever the dialog result.
                REPLICATION_NETWORK networkCopy = (REPLICATION_NETWORK)network.Copy();
                frm.InitDialog("Аптечная сеть: Добавление (Копия)", networkCopy);
                frm.ShowDialog();
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Copying is allowed for deleted networks as well.
            return row != null;
        }
    }

    public class ReplicationNetworkDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idReplicationNetwork = gridController.RowGuid();
            string name = row.GetString("NAME");
            // The confirmation shows the NAME column, and only a Yes answer deletes.
            if (ReplLog.Ask("Удалить: " + name) == DialogResult.Yes)
            {
                ReplicationNetwork_BL.Delete(idReplicationNetwork);
                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && row.GetDate("DATE_DELETED") == DateTime.MinValue;
        }
    }

    public class ReplicationNetworkUndelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idReplicationNetwork = gridController.RowGuid();
            ReplicationNetwork_BL.Undelete(idReplicationNetwork);
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only rows with a DATE_DELETED later than DateTime.MinValue, that is, deleted
            // networks, can be restored.
            return row != null && row.GetDate("DATE_DELETED") > DateTime.MinValue;
        }
    }
}
