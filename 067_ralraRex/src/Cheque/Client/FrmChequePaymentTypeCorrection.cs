/*
 * Lets the user pick a new payment type for a saved cheque and writes it straight to that cheque's
 * CHEQUE_PAYMENT rows. The combo holds one TYPE_PAYMENT_DESCRIPTION per TYPE_PAYMENT value and is
 * preselected from payType. OK runs the update and closes with DialogResult.OK; a database error
 * is shown and the dialog stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Client
{
    /// <summary>
    /// Исправление вида оплаты сохранённого чека (наличные, безналичные, смешанная): вид оплаты
    /// меняется у оплаты чека; закрывается с OK, если вид сменился.
    /// </summary>
    public class FrmChequePaymentTypeCorrection : Form
    {
        private readonly Guid idChequeGlobal;
        private readonly ComboBox cbPayType = new ComboBox();

        public FrmChequePaymentTypeCorrection(Guid idChequeGlobal, long idCheque, string payType)
        {
            this.idChequeGlobal = idChequeGlobal;
            Text = "Исправление вида оплаты чека";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 80);

            var label = new Label { Text = "Вид оплаты:", Location = new Point(10, 14), AutoSize = true };
            cbPayType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPayType.SetBounds(110, 10, 180, 21);
            // Enum.GetValues returns the values in ascending order of their numeric value, so the
            // list follows the enum.
            foreach (TYPE_PAYMENT type in Enum.GetValues(typeof(TYPE_PAYMENT)))
                cbPayType.Items.Add(new TYPE_PAYMENT_DESCRIPTION(type));
            // A null or empty payType falls back to TYPE_PAYMENT.TYPE1; otherwise GetTypePayment
            // maps the stored text. The new description object is found among Items by equality,
            // not by reference.
            cbPayType.SelectedItem = new TYPE_PAYMENT_DESCRIPTION(string.IsNullOrEmpty(payType) ? TYPE_PAYMENT.TYPE1 : TYPE_PAYMENT_DESCRIPTION.GetTypePayment(payType));
            var btnOk = new Button { Text = "OK" };
            btnOk.SetBounds(134, 46, 75, 23);
            btnOk.Click += btnOk_Click;
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(215, 46, 75, 23);
            Controls.AddRange(new Control[] { label, cbPayType, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var selected = (TYPE_PAYMENT_DESCRIPTION)cbPayType.SelectedItem;
            try
            {
                // The enum member name from ToString is written into both TYPE_PAYMENT and
                // SEPARATE_TYPE. This applies to every payment row of the cheque, so a cheque with
                // several payment rows gets the same type on each.
                CustomDataService.ExecText(
                    "UPDATE CHEQUE_PAYMENT SET TYPE_PAYMENT = @TYPE_PAYMENT, SEPARATE_TYPE = @TYPE_PAYMENT WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                    CustomDataService.CreateSqlParameter("@TYPE_PAYMENT", SqlDbType.VarChar, selected.TypePayment.ToString()),
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsNonQuery();
            }
            catch (Exception ex)
            {
                // DialogResult is left unset, so the dialog stays open and the user can retry or
                // cancel.
                Logger.ShowError(ex);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
