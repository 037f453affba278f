/*
 * Dialog that creates or edits a claim type through ClaimTypeBl. ShowDialog() binds a fresh
 * CLAIM_TYPE with a new Guid and the next number from the business layer as its code.
 * ShowDialog(Guid) binds the type loaded by that id. OK runs SaveClaimType, which copies the
 * trimmed fields through Control2Object and saves through the business layer. Only after both
 * steps succeed is DialogResult set to OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ClaimType.BusinessLogic;
using ralraRex.ClaimType.BusinessObjects;

namespace ralraRex.ClaimType.Client
{
    /// <summary>
    /// Тип претензии: код, рекламация, причина. ShowDialog() - новый тип (код - следующий номер
    /// с сервера), ShowDialog(id) - правка. OK сохраняет тип, пустой код не сохраняется.
    /// </summary>
    public class FrmClaimType : Form
    {
        private readonly TextBox tbMnemocode;
        private readonly TextBox tbReclamation;
        private readonly TextBox tbReason;
        /// <summary>
        /// One business-layer instance serves numbering, loading and saving for the whole life of
        /// the form.
        /// </summary>
        private readonly ClaimTypeBl _bl = new ClaimTypeBl();
        private CLAIM_TYPE _claimType;

        public FrmClaimType()
        {
            Text = "Тип претензии";
            ClientSize = new Size(440, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbMnemocode = new TextBox { Location = new Point(100, 10), Size = new Size(150, 21) };
            tbReclamation = new TextBox { Location = new Point(100, 37), Size = new Size(328, 21) };
            tbReason = new TextBox { Location = new Point(100, 64), Size = new Size(328, 21) };
            Controls.Add(new Label { Text = "Код:", AutoSize = true, Location = new Point(10, 13) });
            Controls.Add(new Label { Text = "Рекламация:", AutoSize = true, Location = new Point(10, 40) });
            Controls.Add(new Label { Text = "Причина:", AutoSize = true, Location = new Point(10, 67) });
            Controls.Add(tbMnemocode);
            Controls.Add(tbReclamation);
            Controls.Add(tbReason);

            var bOk = new Button { Text = "OK", Location = new Point(272, 105) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(353, 105) };
            // A failed check or save leaves DialogResult unset, so the dialog stays open.
            bOk.Click += (s, e) => { if (SaveClaimType()) DialogResult = DialogResult.OK; };
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// The new modifier hides Form.ShowDialog, so this binding runs only when the call is made
        /// on a FrmClaimType reference. A call through a Form reference shows the dialog with
        /// nothing bound.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // The server number is only proposed as the code; the user may overwrite it before
            // saving.
            Bind(new CLAIM_TYPE { ID_CLAIM_TYPE_GLOBAL = Guid.NewGuid(), MNEMOCODE = _bl.GetNewClaimTypeNumber().ToString() });
            return base.ShowDialog();
        }

        public DialogResult ShowDialog(Guid claimTypeId)
        {
            Bind(_bl.GetClaimType(claimTypeId));
            return base.ShowDialog();
        }

        /// <summary>
        /// Must run before OK, since Control2Object writes into _claimType. It reads every property
        /// of claimType, so the argument must not be null.
        /// </summary>
        internal void Bind(CLAIM_TYPE claimType)
        {
            _claimType = claimType;
            tbMnemocode.Text = claimType.MNEMOCODE;
            tbReclamation.Text = claimType.RECLAMATION;
            tbReason.Text = claimType.REASON;
        }

        /// <summary>
        /// Поля формы - в тип претензии; false - код не задан
        /// </summary>
        internal bool Control2Object()
        {
            // A blank or whitespace-only code shows an error and saves nothing. A code of " 12 "
            // is stored as "12".
            if (string.IsNullOrWhiteSpace(tbMnemocode.Text))
            {
                MessageBox.Show("Не задан код типа претензии", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            _claimType.MNEMOCODE = tbMnemocode.Text.Trim();
            _claimType.RECLAMATION = tbReclamation.Text.Trim();
            _claimType.REASON = tbReason.Text.Trim();
            return true;
        }

        private bool SaveClaimType()
        {
            if (!Control2Object())
                return false;
            // _claimType already holds the edited fields at this point. If Save throws, the
            // exception leaves the click handler and DialogResult stays unset.
            _bl.Save(_claimType);
            return true;
        }
    }
}
