/*
 * Lets the user edit a REPLICATION_NETWORK passed in by the caller, and saves it on OK. InitDialog
 * sets the caption and puts the object into the grid, which changes it directly, so the caller's
 * object holds the edits even if the dialog is cancelled. The OK handler refuses to save a network
 * without a name; otherwise it saves through ReplicationNetwork_BL and closes with OK.
 * ReplicationNetwork then returns that same object.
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
    /// Аптечная сеть: название, комментарий и участники. ОК сохраняет сеть
    /// (ReplicationNetwork_BL.Save) и закрывает диалог; сеть без названия не сохраняется.
    /// </summary>
    public class ReplicationNetworkEditForm : BaseDialogForm
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();
        private REPLICATION_NETWORK network;

        public ReplicationNetworkEditForm()
        {
            ClientSize = new Size(520, 440);
            propertyGrid.Location = new Point(12, 12);
            propertyGrid.Size = new Size(496, 376);
            propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid.ToolbarVisible = false;
            ucButtonsPanel.Location = new Point(208, 398);
            ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ucButtonsPanel.ButtonOkClick += ucButtonsPanel_ButtonOkClick;
            Controls.Add(propertyGrid);
            Controls.Add(ucButtonsPanel);
        }

        public REPLICATION_NETWORK ReplicationNetwork
        {
            get { return network; }
        }

        public void InitDialog(string caption, REPLICATION_NETWORK aNetwork)
        {
            Text = caption;
            network = aNetwork;
            propertyGrid.SelectedObject = network;
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // Only null or empty names are rejected, so a name made of spaces passes; the dialog
            // stays open so the user can correct the name.
            if (string.IsNullOrEmpty(network.NAME))
            {
                MessageBox.Show("Не задано название сети", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An exception from Save leaves the dialog open with no result set.
            ReplicationNetwork_BL.Save(network);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
