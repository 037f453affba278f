/*
 * Asks the cashier for the value of a special discount parameter and writes it back into the given
 * SpecialDiscountParam. The kind of number is fixed in the constructor from the type of the
 * parameter's current Value. A SpecialDiscountParamDecimal gets two decimal places; anything else,
 * including null, is treated as a whole number. Only the OK button writes; Cancel or Esc leave the
 * parameter as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Запрос у кассира особого параметра скидки по карте (NAME — что запрашивается): OK
    /// записывает введённое значение в параметр — денежное, если параметр денежный, иначе целое.
    /// </summary>
    public class FrmDiscountParamQuery : Form
    {
        private readonly SpecialDiscountParam _param;
        private readonly NumericUpDown _value;
        /// <summary>
        /// True when the current Value is a SpecialDiscountParamDecimal. It decides both the
        /// displayed precision and the type that Accept writes.
        /// </summary>
        private readonly bool _isMoney;

        public FrmDiscountParamQuery(SpecialDiscountParam param)
        {
            if (param == null)
                throw new ArgumentNullException("param");
            _param = param;
            _isMoney = param.Value is SpecialDiscountParamDecimal;

            Text = "Параметр скидки";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 110);

            var caption = new Label { Text = string.IsNullOrEmpty(param.NAME) ? "Значение" : param.NAME, Location = new Point(12, 12), Size = new Size(316, 20) };
            // Minimum stays 0 and Maximum is one billion. NumericUpDown rejects values outside
            // that range, so the starting DecimalValue must lie within it; null starts at 0.
            _value = new NumericUpDown
            {
                Location = new Point(12, 38),
                Width = 316,
                Maximum = 1000000000,
                DecimalPlaces = _isMoney ? 2 : 0,
                Value = param.DecimalValue ?? 0m,
                Font = new Font("Arial", 12f)
            };
            // OK has no DialogResult of its own. Accept sets it after writing the value, so the
            // value is written only when the dialog closes with OK.
            var ok = new Button { Text = "OK", Location = new Point(172, 76), Width = 75 };
            ok.Click += (s, e) => Accept();
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(253, 76), Width = 75 };
            Controls.AddRange(new Control[] { caption, _value, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Введённое значение записывается в параметр скидки.</summary>
        private void Accept()
        {
            if (_isMoney)
                _param.Value = new SpecialDiscountParamDecimal { Value = _value.Value };
            else
                _param.Value = new SpecialDiscountParamInt { Value = (int)_value.Value };
            DialogResult = DialogResult.OK;
        }
    }
}
