/*
 * Edits a network's replication settings without saving anything. InitDialog stores the network,
 * puts its name into the caption and gives the grid the network's ReplicationConfig, which the
 * grid changes in place. OK only closes with DialogResult.OK, and the caller reads
 * ReplicationNetwork to save it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ReplicationLib.ReplicationNetwork;

namespace ReplicationUI.ReplicationNetwork
{
    /// <summary>
    /// Настройки репликации аптечной сети (её REPLICATION_CONFIG). Правится объект сети,
    /// сохраняет его вызывающий после ОК.
    /// </summary>
    public class ReplicationNetworkReplicationConfigEditForm : BaseDialogForm
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();

        public ReplicationNetworkReplicationConfigEditForm()
        {
            // This fixed caption applies only until InitDialog replaces it with one that includes
            // the network name.
            Text = "Аптечная сеть: настройки репликации";
            ClientSize = new Size(520, 440);
            propertyGrid.Location = new Point(12, 12);
            propertyGrid.Size = new Size(496, 376);
            propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid.ToolbarVisible = false;
            ucButtonsPanel.Location = new Point(208, 398);
            ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // No check is made here; validation and saving are left to whoever opened the dialog.
            ucButtonsPanel.ButtonOkClick += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            Controls.Add(propertyGrid);
            Controls.Add(ucButtonsPanel);
        }

        public REPLICATION_NETWORK ReplicationNetwork { get; private set; }

        public void InitDialog(REPLICATION_NETWORK aNetwork)
        {
            ReplicationNetwork = aNetwork;
            // A null NAME is formatted as an empty string.
            Text = string.Format("Аптечная сеть {0}: настройки репликации", aNetwork.NAME);
            propertyGrid.SelectedObject = aNetwork.ReplicationConfig;
        }
    }
}
