/*
 * Edits the stored discount total of one cheque. Init records the cheque key and shows the current
 * discount, and OK writes the new value to CHEQUE.SUM_DISCOUNT by ID_CHEQUE. A database error is
 * shown and keeps the dialog open, while success closes it with OK. Init has to run before OK is
 * pressed, since the update uses the key it stored.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Client
{
    /// <summary>
    /// Исправление суммы скидки сохранённого чека; закрывается с OK после сохранения.
    /// </summary>
    public class FrmDiscountCorrection : Form
    {
        private readonly NumericUpDown numDiscount = new NumericUpDown();
        private long idCheque;

        public FrmDiscountCorrection()
        {
            Text = "Исправление скидки чека";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 80);

            var label = new Label { Text = "Сумма скидки:", Location = new Point(10, 14), AutoSize = true };
            numDiscount.DecimalPlaces = 2;
            // Minimum is left at the NumericUpDown default of zero, so no discount below 0 can be
            // entered.
            numDiscount.Maximum = 1000000000m;
            numDiscount.SetBounds(110, 10, 180, 20);
            var btnOk = new Button { Text = "OK" };
            btnOk.SetBounds(134, 46, 75, 23);
            btnOk.Click += btnOk_Click;
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(215, 46, 75, 23);
            Controls.AddRange(new Control[] { label, numDiscount, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Чек idCheque со скидкой discount из списка gridController.</summary>
        public void Init(long idCheque, decimal discount, IGridController gridController)
        {
            this.idCheque = idCheque;
            // The value is clamped into 0..1,000,000,000 to avoid the out-of-range exception; a
            // stored discount of -3 shows as 0, and saving then writes 0.
            numDiscount.Value = Math.Max(numDiscount.Minimum, Math.Min(numDiscount.Maximum, discount));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Only SUM_DISCOUNT changes; the cheque's other sums are left as they are.
                CustomDataService.ExecText(
                    "UPDATE CHEQUE SET SUM_DISCOUNT = @SUM_DISCOUNT WHERE ID_CHEQUE = @ID_CHEQUE",
                    CustomDataService.CreateSqlParameter("@SUM_DISCOUNT", SqlDbType.Money, numDiscount.Value),
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE", SqlDbType.BigInt, idCheque)).AsNonQuery();
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
