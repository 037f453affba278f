/*
 * Asks how to resend the marking codes of a preferential cheque and reports the choice through
 * IRecipeKizResendingView. The caller first passes the disposal registrator state, which may
 * disable that option, then calls Show. Show returns true only when the user confirms with the
 * send button, and IsApi then tells which of the two radio buttons was chosen.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Cheque.Client
{
    /// <summary>
    /// Выбор способа повторной отправки кодов маркировки льготного чека: заявкой в очередь обмена
    /// или сразу через регистратор выбытия (если он доступен).
    /// </summary>
    public class FrmRecipeKizResending : Form, IRecipeKizResendingView
    {
        private readonly RadioButton rbApi = new RadioButton();
        private readonly RadioButton rbRegistrator = new RadioButton();
        private readonly Label lblRegistratorState = new Label();

        public FrmRecipeKizResending()
        {
            Text = "Повторная отправка кодов маркировки";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 130);

            rbApi.Text = "Заявкой в очередь обмена";
            rbApi.SetBounds(12, 12, 376, 20);
            // The queue option starts checked, so IsApi is true unless the user switches.
            rbApi.Checked = true;
            rbRegistrator.Text = "Через регистратор выбытия";
            rbRegistrator.SetBounds(12, 36, 376, 20);
            lblRegistratorState.ForeColor = Color.Red;
            lblRegistratorState.SetBounds(30, 58, 358, 30);
            var btnOk = new Button { Text = "Отправить", DialogResult = DialogResult.OK };
            btnOk.SetBounds(232, 96, 75, 23);
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(313, 96, 75, 23);
            Controls.AddRange(new Control[] { rbApi, rbRegistrator, lblRegistratorState, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>null - регистратор доступен; иначе почему нельзя отправить через него.</summary>
        public void SetDisposalRegistratorState(string description)
        {
            // Any non-null description disables the registrator option and shows the reason; null
            // enables it again and clears the message.
            lblRegistratorState.Text = description ?? string.Empty;
            rbRegistrator.Enabled = description == null;
            // A disabled radio button could still be the checked one, so the choice is forced back
            // to the queue option and IsApi stays true.
            if (!rbRegistrator.Enabled)
                rbApi.Checked = true;
        }

        public bool IsApi
        {
            get { return rbApi.Checked; }
        }

        bool IRecipeKizResendingView.Show()
        {
            // Cancel or closing the window yields false.
            return ShowDialog() == DialogResult.OK;
        }
    }
}
