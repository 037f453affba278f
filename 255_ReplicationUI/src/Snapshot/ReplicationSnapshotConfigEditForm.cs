/*
 * Edits a REPLICATION_SNAPSHOT_CONFIG passed in by the caller, in one of two modes. The upper grid
 * always shows only the name and description, through a wrapper that writes them straight into the
 * config. In HeadAndItems mode the items control below is filled from the config and, on OK,
 * written back into it. OK requires a name and closes with DialogResult.OK. Nothing is saved here:
 * the caller reads ReplicationSnapShotConfig, which is the same object it passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ReplicationLib.Snapshot;

namespace ReplicationUI.Snapshot
{
    /// <summary>
    /// Конфигурация начальной выгрузки: заголовок (название, описание) и, в режиме
    /// HeadAndItems, состав справочников, документов и SQL. Правится переданный объект; сохраняет
    /// его вызывающий после ОК.
    /// </summary>
    public class ReplicationSnapshotConfigEditForm : BaseDialogForm
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly ReplicationSnapshotConfigItemsControl itemsControl = new ReplicationSnapshotConfigItemsControl();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();
        private REPLICATION_SNAPSHOT_CONFIG config;

        public ReplicationSnapshotConfigEditForm()
        {
            ClientSize = new Size(720, 560);
            propertyGrid.Location = new Point(12, 12);
            // The grid is kept short (120 px) for the two head fields; the items control starts at
            // y 140 and ends at 508, 10 px above the buttons at 518.
            propertyGrid.Size = new Size(696, 120);
            propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid.ToolbarVisible = false;
            propertyGrid.HelpVisible = false;
            itemsControl.Location = new Point(12, 140);
            itemsControl.Size = new Size(696, 368);
            itemsControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ucButtonsPanel.Location = new Point(408, 518);
            ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ucButtonsPanel.ButtonOkClick += ucButtonsPanel_ButtonOkClick;
            Controls.Add(propertyGrid);
            Controls.Add(itemsControl);
            Controls.Add(ucButtonsPanel);
        }

        public REPLICATION_SNAPSHOT_CONFIG ReplicationSnapShotConfig
        {
            get { return config; }
        }

        public void InitDialog(string caption, SnapshotConfigEditMode mode, REPLICATION_SNAPSHOT_CONFIG aConfig)
        {
            Text = caption;
            config = aConfig;
            // Wrapping the config hides all its other properties from the grid.
            propertyGrid.SelectedObject = new SnapshotConfigHead(aConfig);
            // In any other mode the items control stays hidden, and its contents are neither
            // loaded nor written back.
            itemsControl.Visible = mode == SnapshotConfigEditMode.HeadAndItems;
            if (itemsControl.Visible)
                itemsControl.ObjectToControl(aConfig);
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // The name is checked on the config itself, because the grid's wrapper writes NAME
            // straight through to it.
            if (string.IsNullOrEmpty(config.NAME))
            {
                MessageBox.Show("Не задано название конфигурации", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (itemsControl.Visible)
            {
                // Validate makes the focused control commit an edit still in progress before
                // ControlToObject reads the items, so a value still being typed is not lost.
                Validate();
                itemsControl.ControlToObject(config);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Заголовок конфигурации в сетке свойств: только название и описание.
        /// </summary>
        private sealed class SnapshotConfigHead
        {
            private readonly REPLICATION_SNAPSHOT_CONFIG config;

            public SnapshotConfigHead(REPLICATION_SNAPSHOT_CONFIG config)
            {
                this.config = config;
            }

            /// <summary>
            /// DisplayName sets the caption the grid shows in place of the property name; the
            /// getters and setters pass straight to the wrapped config.
            /// </summary>
            [System.ComponentModel.DisplayName("Название")]
            public string NAME
            {
                get { return config.NAME; }
                set { config.NAME = value; }
            }

            [System.ComponentModel.DisplayName("Описание")]
            public string DESCRIPTION
            {
                get { return config.DESCRIPTION; }
                set { config.DESCRIPTION = value; }
            }
        }
    }
}
