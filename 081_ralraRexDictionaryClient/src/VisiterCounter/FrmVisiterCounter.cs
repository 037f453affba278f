/*
 * Dialog that edits a visitor counter's name and contractor. The caller assigns VisiterCounter,
 * and the setter copies NAME and ID_CONTRACTOR_GLOBAL into the text box and the contractor
 * selector. OK checks the name, then writes both values back into that same object and closes with
 * DialogResult.OK. Cancel leaves the object untouched, and storing it is left to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects.VisiterCounter;

namespace ralraRex.Dictionary.Client.VisiterCounter
{
    /// <summary>
    /// Настройки счётчика посетителей: наименование и аптека (контрагент) счётчика. OK переносит
    /// их в счётчик; сохраняет его вызвавшее действие. EXT_SETTING остаётся как было.
    /// </summary>
    public class FrmVisiterCounter : Form
    {
        private VISITER_COUNTER visiterCounter;
        private readonly TextBox tbName = new TextBox();
        /// <summary>
        /// The selector is bound to the CONTRACTOR dictionary through its mnemocode, so the Guid it
        /// holds is taken as the counter's contractor.
        /// </summary>
        private readonly MetaPluginDictionarySelectControl editContractor = new MetaPluginDictionarySelectControl { PluginMnemocode = "CONTRACTOR" };

        public FrmVisiterCounter()
        {
            Text = "Настройки счетчика посетителей";
            ClientSize = new Size(420, 102);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbName.Location = new Point(110, 12);
            tbName.Size = new Size(298, 20);
            editContractor.Location = new Point(110, 39);
            editContractor.Size = new Size(298, 20);
            var bOk = new Button { Text = "OK", Location = new Point(252, 70) };
            // Only Cancel carries its own DialogResult; OK closes the form through bOk_Click, so a
            // failed name check keeps the dialog open.
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 70) };
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Аптека:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(tbName);
            Controls.Add(editContractor);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Редактируемый счётчик; присвоение показывает его в форме.
        /// </summary>
        public VISITER_COUNTER VisiterCounter
        {
            get { return visiterCounter; }
            set
            {
                // The setter dereferences value, so it must not be null. It must be assigned
                // before the user presses OK, because bOk_Click writes into this field.
                visiterCounter = value;
                tbName.Text = value.NAME;
                editContractor.Guid = value.ID_CONTRACTOR_GLOBAL;
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name shows an error and returns without a DialogResult.
            // For example, "  " is rejected, while " Main " is saved as "Main".
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show(this, "Необходимо указать наименование.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            visiterCounter.NAME = tbName.Text.Trim();
            visiterCounter.ID_CONTRACTOR_GLOBAL = editContractor.Guid;
            DialogResult = DialogResult.OK;
        }
    }
}
