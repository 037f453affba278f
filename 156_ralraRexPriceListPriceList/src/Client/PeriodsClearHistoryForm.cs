/*
 * Modal dialog asking for an age in days. After the user presses OK, the caller reads QtyDays.
 */
using System.Windows.Forms;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Запрос срока, старше которого история цен позиций прайс-листов удаляется: OK отдаёт число
    /// дней в QtyDays.
    /// </summary>
    public class PeriodsClearHistoryForm : Form
    {
        private readonly NumericUpDown nbQtyDays;

        public PeriodsClearHistoryForm()
        {
            Text = "Очистка истории цен";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 90);

            var lbQtyDays = new Label { Text = "Удалить цены старше (дней):", Left = 10, Top = 14, Width = 180 };
            // The range is 1 to 36500 days and the default is 30.
            nbQtyDays = new NumericUpDown { Left = 195, Top = 12, Width = 90, Minimum = 1, Maximum = 36500, Value = 30 };
            // Both buttons close the modal dialog through their DialogResult, and Enter and Esc
            // map to them.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 120, Top = 52, Width = 80 };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 205, Top = 52, Width = 80 };
            Controls.AddRange(new Control[] { lbQtyDays, nbQtyDays, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public int QtyDays
        {
            // The decimal value always fits into an int, since the maximum is 36500.
            get { return (int)nbQtyDays.Value; }
            // A value outside 1 to 36500 makes NumericUpDown throw ArgumentOutOfRangeException.
            set { nbQtyDays.Value = value; }
        }
    }
}
