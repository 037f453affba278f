/*
 * Modal prompt for the prescription number and date of one cheque item. The private constructor
 * builds it prefilled from the item, and OK refuses to close while the number is blank. The static
 * Show writes the entered values back into the item only after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Ввод номера и даты рецепта для рецептурного препарата, добавляемого в чек.
    /// </summary>
    public class FrmAddReceptInfo : Form
    {
        private readonly TextBox _number;
        private readonly DateTimePicker _date;

        /// <summary>
        /// Private, so the dialog is reachable only through Show, which copies the values back.
        /// </summary>
        private FrmAddReceptInfo(CHEQUE_ITEM item)
        {
            Text = "Рецепт";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            Label goods = new Label { Location = new Point(12, 10), Size = new Size(356, 32), Text = item.GOODS_NAME };
            Label numberLabel = new Label { Location = new Point(12, 50), Size = new Size(120, 20), Text = "Номер рецепта:" };
            _number = new TextBox { Location = new Point(140, 48), Size = new Size(228, 22), Text = item.RECEPT_NO };
            Label dateLabel = new Label { Location = new Point(12, 80), Size = new Size(120, 20), Text = "Дата рецепта:" };
            // MaxDate is today, so no future prescription date can be picked.
            _date = new DateTimePicker { Location = new Point(140, 78), Size = new Size(228, 22), Format = DateTimePickerFormat.Short, MaxDate = DateTime.Today };
            // An unset date (DateTime.MinValue) or one later than today falls back to today,
            // because DateTimePicker rejects a value outside MaxDate with an exception.
            _date.Value = item.RECEPT_DATE != DateTime.MinValue && item.RECEPT_DATE <= DateTime.Today ? item.RECEPT_DATE : DateTime.Today;
            Button ok = new Button { Text = "ОК", Location = new Point(190, 114), Size = new Size(86, 26) };
            Button cancel = new Button { Text = "Отмена", Location = new Point(282, 114), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            ok.Click += (sender, e) =>
            {
                // A blank or whitespace-only number keeps the dialog open with a warning.
                if (string.IsNullOrWhiteSpace(_number.Text))
                {
                    MessageBox.Show(this, "Введите номер рецепта", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { goods, numberLabel, _number, dateLabel, _date, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Запрашивает рецепт позиции item; при вводе заполняет RECEPT_NO и RECEPT_DATE и даёт true,
        /// при отказе — false.
        /// </summary>
        public static bool Show(CHEQUE_ITEM item, IWin32Window owner)
        {
            using (FrmAddReceptInfo form = new FrmAddReceptInfo(item))
            {
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return false;
                // Values are read before the using block disposes the form; the number is trimmed,
                // and the date keeps no time of day.
                item.RECEPT_NO = form._number.Text.Trim();
                item.RECEPT_DATE = form._date.Value.Date;
                return true;
            }
        }
    }
}
