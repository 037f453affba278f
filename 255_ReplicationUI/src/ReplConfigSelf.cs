/*
 * Shows the database's own REPLICATION_CONFIG in a property grid and saves it on OK. InitForm must
 * run before OK. It loads the record through the shared bl instance and hands it to the grid,
 * which edits that object in place. The OK handler then passes the same object to bl.Save and
 * closes the form with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ReplicationLib.ReplConfig;

namespace ReplicationUI
{
    /// <summary>
    /// Настройки собственной базы, когда репликация не включена: загружаются по id и
    /// сохраняются по ОК (REPLICATION_CONFIG_BL.Save).
    /// </summary>
    public class ReplConfigSelf : BaseDialogForm
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();
        private readonly REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();
        private REPLICATION_CONFIG editObject;

        public ReplConfigSelf()
        {
            Text = "Настройки собственной базы";
            // The grid is 496 px wide at x 12, which leaves 12 px margins in the 520 px client
            // area; it ends at y 388, 10 px above the buttons at 398.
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

        public void InitForm(EEditMode editMode, Guid rowGuid)
        {
            editObject = bl.Load(rowGuid, true);
            propertyGrid.SelectedObject = editObject;
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // If Save throws, the form stays open and DialogResult is not set.
            bl.Save(editObject);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
