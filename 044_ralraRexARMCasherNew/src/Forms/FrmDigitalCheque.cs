/*
 * Collects a phone number and an e-mail address for an electronic cheque. The caller may prefill
 * both through the properties, shows the form and reads them back after OK. Blank fields read as
 * null and other values are trimmed. OK and Remove both return OK, so the caller tells them apart
 * by RemoveData, which only a Remove click sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Данные покупателя для электронного чека: телефон (ClientID) и e-mail (ClientEmail).
    /// «Удалить» — чек снова бумажный (RemoveData). Enter — принять, Esc — отказ.
    /// </summary>
    public class FrmDigitalCheque : Form
    {
        private readonly TextBox _txtClientId;
        private readonly TextBox _txtClientEmail;

        public FrmDigitalCheque()
        {
            Text = "Электронный чек";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 120);

            var lblId = new Label { Text = "Телефон:", Location = new Point(12, 15), AutoSize = true };
            _txtClientId = new TextBox { Location = new Point(90, 12), Width = 278 };
            var lblEmail = new Label { Text = "E-mail:", Location = new Point(12, 45), AutoSize = true };
            _txtClientEmail = new TextBox { Location = new Point(90, 42), Width = 278 };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 80), Width = 80 };
            // Remove closes with OK, like the OK button. Its Click handler sets RemoveData before
            // ShowDialog returns, and the text fields are left as they are.
            var btnRemove = new Button { Text = "Удалить", DialogResult = DialogResult.OK, Location = new Point(202, 80), Width = 80 };
            btnRemove.Click += (s, e) => RemoveData = true;
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(288, 80), Width = 80 };
            Controls.AddRange(new Control[] { lblId, _txtClientId, lblEmail, _txtClientEmail, btnOk, btnRemove, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Телефон покупателя (null — не задан).</summary>
        public string ClientID
        {
            // Whitespace-only input counts as not given, so "  " reads as null and " 123 " as
            // "123".
            get { return string.IsNullOrWhiteSpace(_txtClientId.Text) ? null : _txtClientId.Text.Trim(); }
            set { _txtClientId.Text = value; }
        }

        /// <summary>E-mail покупателя (null — не задан).</summary>
        public string ClientEmail
        {
            get { return string.IsNullOrWhiteSpace(_txtClientEmail.Text) ? null : _txtClientEmail.Text.Trim(); }
            set { _txtClientEmail.Text = value; }
        }

        /// <summary>Кассир удалил данные электронного чека.</summary>
        public bool RemoveData { get; private set; }
    }
}
