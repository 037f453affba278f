/*
 * Modal dialog that asks how many units to add to an order for a scanned barcode, and refuses zero
 * or an amount above what is available. Before showing it, the caller sets QuantityMax,
 * EnabledOverQuantMaximum, QuantityNeedElse and Quantity. OnLoad builds the info text from them
 * once, and every change of the number reruns IsQuantityAllowed to switch OK and the error text.
 * After OK the caller reads Quantity.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Количество, добавляемое в заказ по отсканированному штрихкоду: не больше доступного по
    /// партии (QuantityMax), если превышение не разрешено (EnabledOverQuantMaximum - товар или
    /// услуга без остатка). QuantityNeedElse - сколько ещё нужно по строке заказа без партии.
    /// </summary>
    public class FrmInternetOrderAddQuantity : Form
    {
        private readonly NumericUpDown numQuantity;
        private readonly Label lbInfo;
        private readonly Label lbError;
        private readonly Button btnOk;

        public FrmInternetOrderAddQuantity()
        {
            Text = "Количество";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 130);

            lbInfo = new Label { Left = 10, Top = 10, Width = 300, Height = 32 };
            numQuantity = new NumericUpDown { Left = 10, Top = 46, Width = 120, DecimalPlaces = 0, Minimum = 0, Maximum = 1000000 };
            lbError = new Label { Left = 140, Top = 48, Width = 170, ForeColor = System.Drawing.Color.Red };
            btnOk = new Button { Text = "OK", Left = 150, Top = 92, Width = 75 };
            Button btnCancel = new Button { Text = "Отмена", Left = 235, Top = 92, Width = 75, DialogResult = DialogResult.Cancel };
            // Checked here as well as in ShowState, so OK closes the dialog only with an allowed
            // quantity.
            btnOk.Click += (s, e) =>
            {
                if (IsQuantityAllowed(numQuantity.Value))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            numQuantity.ValueChanged += (s, e) => ShowState();
            Controls.AddRange(new Control[] { lbInfo, numQuantity, lbError, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public decimal Quantity
        {
            get { return numQuantity.Value; }
            // Clamped to the control's range of 0 to 1000000, because NumericUpDown throws on a
            // value outside it. For example, 1500000 becomes 1000000 and -3 becomes 0.
            set { numQuantity.Value = Math.Max(numQuantity.Minimum, Math.Min(numQuantity.Maximum, value)); }
        }

        public decimal QuantityMax { get; set; }

        public bool EnabledOverQuantMaximum { get; set; }

        public decimal QuantityNeedElse { get; set; }

        /// <summary>Допустимо ли количество: больше нуля и не больше доступного (если превышение запрещено).</summary>
        public bool IsQuantityAllowed(decimal quantity)
        {
            // Example with QuantityMax 5: 5 passes, 6 fails unless EnabledOverQuantMaximum is
            // true, and 0 always fails.
            return quantity > 0 && (EnabledOverQuantMaximum || quantity <= QuantityMax);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With QuantityMax 3 and QuantityNeedElse 2, this shows two lines, available 3 and
            // needed 2. The first line is left out when exceeding is allowed, and the second when
            // nothing more is needed. It is built once, so property changes after Load do not
            // update it.
            lbInfo.Text = (EnabledOverQuantMaximum ? string.Empty : string.Format("Доступно: {0:0.###}", QuantityMax))
                + (QuantityNeedElse > 0 ? string.Format("{0}Требуется по заказу: {1:0.###}", Environment.NewLine, QuantityNeedElse) : string.Empty);
            ShowState();
            // Selects the whole number so that typing replaces it.
            numQuantity.Select(0, numQuantity.Text.Length);
        }

        private void ShowState()
        {
            bool allowed = IsQuantityAllowed(numQuantity.Value);
            btnOk.Enabled = allowed;
            lbError.Text = allowed ? string.Empty : (numQuantity.Value <= 0 ? "Количество должно быть больше 0" : "Больше доступного");
        }
    }
}
