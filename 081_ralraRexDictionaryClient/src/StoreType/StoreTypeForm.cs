/*
 * Modal editor for a STORE_TYPE record with a mnemocode, a name and a flag. InitForm must run
 * before the form is shown, because it loads or creates the item that the OK handler later writes
 * into, and it sets the read-only state for View. The OK handler requires both text fields to be
 * non-blank, copies the trimmed values and the flag into the item, and saves it through the
 * STORE_TYPE_BL created together with the form. If the save throws, the message is shown and the
 * dialog stays open for another attempt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.StoreType
{
    /// <summary>
    /// Тип склада: мнемокод, наименование и признак «приходная накладная требует госконтракт».
    /// OK сохраняет тип через STORE_TYPE_BL (копия - новым типом).
    /// </summary>
    public class StoreTypeForm : Form
    {
        private readonly STORE_TYPE_BL bl = new STORE_TYPE_BL();
        /// <summary>
        /// The record being edited; it is null until InitForm runs, and bOk_Click depends on it.
        /// </summary>
        private STORE_TYPE item;
        private readonly TextBox tbMnemocode = new TextBox();
        private readonly TextBox tbName = new TextBox();
        private readonly CheckBox chkGosContract = new CheckBox();
        private readonly Button bOk = new Button();

        public StoreTypeForm()
        {
            Text = "Тип склада";
            ClientSize = new Size(420, 128);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbMnemocode.Location = new Point(110, 12);
            tbMnemocode.Size = new Size(150, 20);
            tbName.Location = new Point(110, 39);
            tbName.Size = new Size(298, 20);
            chkGosContract.Text = "Приходная накладная требует госконтракт";
            chkGosContract.AutoSize = true;
            chkGosContract.Location = new Point(110, 66);
            bOk.Text = "OK";
            bOk.Location = new Point(252, 96);
            bOk.Click += bOk_Click;
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 96) };
            Controls.Add(new Label { Text = "Мнемокод:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(tbMnemocode);
            Controls.Add(tbName);
            Controls.Add(chkGosContract);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Add - новый тип; Edit, Copy, View - тип выбранной строки (копия получит новый
        /// идентификатор при сохранении); View только показывает.
        /// </summary>
        public void InitForm(IGridController gridController, EEditMode editMode)
        {
            // Add starts from a blank STORE_TYPE; every other mode loads the record by the GUID of
            // the grid's current row.
            if (editMode == EEditMode.Add)
                item = new STORE_TYPE();
            else
                item = bl.Load(gridController.RowGuid());
            // If Load returns null, form setup stops with an exception instead of opening an empty
            // editor.
            if (item == null)
                throw new InvalidOperationException("Тип склада не найден");
            // Copy keeps every loaded value but clears ID_STORE_TYPE_GLOBAL to Guid.Empty, so Save
            // receives an item without the source's identity.
            if (editMode == EEditMode.Copy)
                item.ID_STORE_TYPE_GLOBAL = Guid.Empty;
            tbMnemocode.Text = item.MNEMOCODE;
            tbName.Text = item.NAME;
            chkGosContract.Checked = item.REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE;
            // In View the text boxes are read-only and both the checkbox and OK are disabled, so
            // only Cancel can close the form.
            bool readOnly = editMode == EEditMode.View;
            tbMnemocode.ReadOnly = tbName.ReadOnly = readOnly;
            chkGosContract.Enabled = bOk.Enabled = !readOnly;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as missing; for example, a mnemocode of "   " is
            // rejected here, so the trimmed values saved below are never empty.
            if (string.IsNullOrWhiteSpace(tbMnemocode.Text) || string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show(this, "Необходимо указать мнемокод и наименование.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The values are copied into the item before saving, so if Save throws, the item still
            // holds the new values while the dialog stays open.
            item.MNEMOCODE = tbMnemocode.Text.Trim();
            item.NAME = tbName.Text.Trim();
            item.REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE = chkGosContract.Checked;
            try
            {
                bl.Save(item);
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only after Save returns without an exception; setting DialogResult closes
            // the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
