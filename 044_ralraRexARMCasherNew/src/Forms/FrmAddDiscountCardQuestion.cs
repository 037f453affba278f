/*
 * Modal question whose three answers map onto dialog results: Add gives Yes, Replace gives No and
 * Cancel gives Cancel, and the caller acts on that result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// В чеке уже есть дисконтная карта: Yes — добавить новую к ней, No — заменить (карты и
    /// программы лояльности чека снимаются), Cancel — не добавлять.
    /// </summary>
    public class FrmAddDiscountCardQuestion : Form
    {
        public FrmAddDiscountCardQuestion()
        {
            Text = "Дисконтная карта";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 110);

            var question = new Label
            {
                Text = "В чеке уже есть дисконтная карта. Добавить новую карту к ней или заменить?",
                Location = new Point(12, 12),
                Size = new Size(396, 44),
                Font = new Font("Arial", 10f)
            };
            // Each button closes the dialog through its DialogResult alone, with no click handler.
            var add = new Button { Text = "Добавить", DialogResult = DialogResult.Yes, Location = new Point(102, 70), Width = 96 };
            var replace = new Button { Text = "Заменить", DialogResult = DialogResult.No, Location = new Point(204, 70), Width = 96 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(306, 70), Width = 96 };
            Controls.AddRange(new Control[] { question, add, replace, cancel });
            // Enter picks Add and Esc picks Cancel; closing the window with its close box also
            // returns Cancel.
            AcceptButton = add;
            CancelButton = cancel;
        }
    }
}
