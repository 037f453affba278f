/*
 * A dialog that loads the active partners other than this node into a combo box. It lists the
 * chosen partner's manual-export tables, using each stored EXPORT flag as the check state. On OK
 * it writes the check marks back to those objects and runs the export over the chosen range of
 * whole days. The list is reloaded from the database whenever the partner changes, so checks made
 * before switching are lost. The dialog closes with OK only after the export call returns; an
 * exception leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ReplicationLib.ReplConfig;

namespace ralraRex.Replication
{
    /// <summary>
    /// Ручная выгрузка документов партнёру за период: партнёр, даты и отмеченные документы его
    /// ручной выгрузки (ElementsManualExport) уходят в Replication_BL.ExportDocuments.
    /// </summary>
    public class ExportDocuments : BaseDialogForm
    {
        private readonly ComboBox cbPartner = new ComboBox();
        private readonly DateTimePicker dtFrom = new DateTimePicker();
        private readonly DateTimePicker dtTo = new DateTimePicker();
        private readonly CheckedListBox clbDocuments = new CheckedListBox();
        private readonly UCButtonsPanel ucButtonsPanel = new UCButtonsPanel();
        private readonly REPLICATION_CONFIG_BL bl = new REPLICATION_CONFIG_BL();

        public ExportDocuments()
        {
            Text = "Выгрузка документов";
            ClientSize = new Size(480, 420);
            var lPartner = new Label { Text = "Партнёр", Location = new Point(12, 15), AutoSize = true };
            cbPartner.Location = new Point(100, 12);
            cbPartner.Size = new Size(368, 21);
            cbPartner.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each item shows its CONTRACTOR_NAME, while SelectedItem remains the
            // REPLICATION_CONFIG object.
            cbPartner.DisplayMember = "CONTRACTOR_NAME";
            cbPartner.SelectedIndexChanged += cbPartner_SelectedIndexChanged;
            var lPeriod = new Label { Text = "Период", Location = new Point(12, 45), AutoSize = true };
            dtFrom.Location = new Point(100, 42);
            dtFrom.Size = new Size(170, 21);
            dtTo.Location = new Point(298, 42);
            dtTo.Size = new Size(170, 21);
            // The default range is yesterday through today.
            dtFrom.Value = DateTime.Today.AddDays(-1);
            dtTo.Value = DateTime.Today;
            clbDocuments.Location = new Point(12, 74);
            clbDocuments.Size = new Size(456, 290);
            clbDocuments.CheckOnClick = true;
            ucButtonsPanel.Location = new Point(168, 376);
            ucButtonsPanel.ButtonOkClick += ucButtonsPanel_ButtonOkClick;
            Controls.AddRange(new Control[] { lPartner, cbPartner, lPeriod, dtFrom, dtTo, clbDocuments, ucButtonsPanel });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (REPLICATION_CONFIG config in bl.ListActiveAndNotSelf(null))
                cbPartner.Items.Add(config);
            if (cbPartner.Items.Count > 0)
                cbPartner.SelectedIndex = 0;
        }

        private void cbPartner_SelectedIndexChanged(object sender, EventArgs e)
        {
            clbDocuments.Items.Clear();
            REPLICATION_CONFIG partner = cbPartner.SelectedItem as REPLICATION_CONFIG;
            if (partner == null)
                return;
            foreach (REPLICATION_CONFIG_TABLE document in bl.Load(partner.ID_REPLICATION_CONFIG).ElementsManualExport)
                clbDocuments.Items.Add(document, document.EXPORT);
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            REPLICATION_CONFIG partner = cbPartner.SelectedItem as REPLICATION_CONFIG;
            if (partner == null)
            {
                MessageBox.Show("Не выбран партнёр", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<REPLICATION_CONFIG_TABLE> documents = clbDocuments.Items.Cast<REPLICATION_CONFIG_TABLE>().ToList();
            // The index in Items matches the index of the check box, so position i pairs each
            // object with its mark. EXPORT is set on every item, checked or not.
            for (int i = 0; i < documents.Count; i++)
                documents[i].EXPORT = clbDocuments.GetItemChecked(i);

            Cursor = Cursors.WaitCursor;
            try
            {
                // Whole days are covered, from midnight of the start date to 23:59:59 of the end
                // date; for example, days 1 to 3 give 1 00:00:00 through 3 23:59:59. The full list
                // is passed along, and EXPORT marks which items are wanted.
                new Replication_BL(true).ExportDocuments(partner.ID_REPLICATION_CONFIG, dtFrom.Value.Date, dtTo.Value.Date.AddDays(1).AddSeconds(-1), documents);
            }
            finally
            {
                // The cursor is reset in finally, so it is restored even if the export throws.
                Cursor = Cursors.Default;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
