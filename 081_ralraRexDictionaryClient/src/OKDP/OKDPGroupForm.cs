/*
 * Dialog for the name of an OKDP group. The caller assigns Group before showing the form. The
 * setter copies NAME into the text box, and a null value would throw there. OK writes the trimmed
 * name into the group, runs the name validation, and saves through OKDP_BL only if validation lets
 * it continue. Only then is DialogResult set to OK. Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.OKDP.Validation;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.OKDP
{
    /// <summary>
    /// Группа дерева ОКДП: наименование. OK проверяет группу и сохраняет её через OKDP_BL (новая
    /// группа получает ключ).
    /// </summary>
    public class OKDPGroupForm : Form
    {
        private readonly TextBox tbName = new TextBox();
        private OKDPObject group;

        public OKDPGroupForm()
        {
            Text = "Группа ОКДП";
            ClientSize = new Size(420, 74);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // A fixed dialog without maximize or minimize buttons.
            MaximizeBox = MinimizeBox = false;

            tbName.Location = new Point(110, 12);
            tbName.Size = new Size(298, 20);
            var bOk = new Button { Text = "OK", Location = new Point(252, 42) };
            // Only Cancel has a preset DialogResult. OK closes the form itself, and only after a
            // successful save.
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 42) };
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(tbName);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Редактируемая группа; присвоение показывает её в форме.
        /// </summary>
        public OKDPObject Group
        {
            get { return group; }
            set
            {
                group = value;
                tbName.Text = value.NAME;
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // The name is written into the group object before validation, so the object holds the
            // new name even if the dialog stays open.
            group.NAME = tbName.Text.Trim();
            var results = new ValidationArgs(group);
            results.AddError(new InvalidNameValidationError(group));
            // When validation does not allow continuing, the method returns here and the dialog
            // stays open without saving.
            if (!ValidationUtils.ContinueWithWarningsAndBreakOnErrors(results))
                return;
            new OKDP_BL().Save(group);
            // Setting DialogResult closes the modal dialog, and callers treat OK as saved.
            DialogResult = DialogResult.OK;
        }
    }
}
