// Written for the build: the first commit holds only the derived dialogs of this form (in
// FrmAscReasonOfSetDocState.cs). The form asks for the reason (comment) of an order's change of
// state; the derived dialogs set its caption, label, the date field's visibility and whether the
// comment is required; the state actions read ReasonText (and DateTo) after OK.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Запрос причины смены состояния интернет-заказа
    /// </summary>
    public class FrmAscReasonOfSetDocState : Form
    {
        private readonly Label lbReason;
        private readonly TextBox txtReason;
        private readonly DateTimePicker dtpDateTo;
        private readonly Button btnOk;
        private readonly Button btnCancel;

        /// <summary>Комментарий обязателен.</summary>
        protected bool isCommentNeed;

        public FrmAscReasonOfSetDocState()
        {
            lbReason = new Label { Location = new Point(12, 9), AutoSize = true };
            txtReason = new TextBox { Location = new Point(12, 28), Size = new Size(400, 80), Multiline = true };
            dtpDateTo = new DateTimePicker { Location = new Point(12, 114), Visible = false };
            btnOk = new Button { Text = "OK", Location = new Point(256, 144), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Отмена", Location = new Point(337, 144), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lbReason, txtReason, dtpDateTo, btnOk, btnCancel });
            ClientSize = new Size(424, 176);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string CaptionText
        {
            get { return Text; }
            set { Text = value; }
        }

        public string LabelText
        {
            get { return lbReason.Text; }
            set { lbReason.Text = value; }
        }

        public bool DateToVisible
        {
            get { return dtpDateTo.Visible; }
            set { dtpDateTo.Visible = value; }
        }

        /// <summary>Дата, до которой заказ ожидает (поле видно только в окне ожидания).</summary>
        public DateTime DateTo
        {
            get { return dtpDateTo.Value.Date; }
        }

        /// <summary>Введённая причина (комментарий).</summary>
        public string ReasonText
        {
            get { return txtReason.Text.Trim(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (isCommentNeed && ReasonText.Length == 0)
            {
                MessageBox.Show(this, "Необходимо указать причину", CaptionText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtReason.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
