/*
 * Modal editor for a SUBSTANCE name. InitForm gets SUBSTANCE_BL from BLProvider, loads or creates
 * the item and sets the read-only state. The OK handler depends on both the BL and the item being
 * set: it checks the name, saves, and writes the id returned by Save back into the item. Any
 * exception from Save is shown in a message box and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Substance.Documents
{
    /// <summary>
    /// Действующее вещество: наименование. OK сохраняет вещество через SUBSTANCE_BL (копия -
    /// новым веществом); Details только показывает.
    /// </summary>
    public class SubstanceFormDict : Form
    {
        /// <summary>
        /// Set only in InitForm, not at construction, so it stays null until InitForm runs.
        /// </summary>
        private SUBSTANCE_BL bl;
        private SUBSTANCE item;
        private readonly TextBox tbName = new TextBox();
        private readonly Button bOk = new Button();

        public SubstanceFormDict()
        {
            Text = "Действующее вещество";
            ClientSize = new Size(420, 74);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbName.Location = new Point(110, 12);
            tbName.Size = new Size(298, 20);
            bOk.Text = "OK";
            bOk.Location = new Point(252, 42);
            bOk.Click += bOk_Click;
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 42) };
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(tbName);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Add - новое вещество; Edit, Copy, Details - вещество выбранной строки.
        /// </summary>
        public void InitForm(IGridController gridController, EEditMode editMode)
        {
            bl = (SUBSTANCE_BL)BLProvider.Instance.GetBL(typeof(SUBSTANCE_BL));
            // Add starts from a new SUBSTANCE; the other modes load the record by the numeric id
            // of the grid's current row.
            if (editMode == EEditMode.Add)
                item = new SUBSTANCE();
            else
                item = (SUBSTANCE)bl.Load(gridController.RowId());
            // A null result from Load stops setup with an exception instead of opening an empty
            // editor.
            if (item == null)
                throw new InvalidOperationException("Действующее вещество не найдено");
            // Copy resets ID_SUBSTANCE to 0 and keeps the loaded name as the starting text.
            if (editMode == EEditMode.Copy)
                item.ID_SUBSTANCE = 0;
            tbName.Text = item.NAME;
            // Details is the view-only mode: the text box is read-only and OK is disabled, so only
            // Cancel closes the form.
            tbName.ReadOnly = editMode == EEditMode.Details;
            bOk.Enabled = editMode != EEditMode.Details;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name is refused before anything is written into the item.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show(this, "Необходимо указать наименование.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            item.NAME = tbName.Text.Trim();
            try
            {
                // The id returned by Save is stored back, so an item saved with ID_SUBSTANCE 0
                // afterwards holds the value Save returned.
                item.ID_SUBSTANCE = bl.Save(item);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
