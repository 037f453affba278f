/*
 * Modal three-way choice: each button sets its own result, and the caller reads the answer from
 * the value ShowDialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.StockRobot.Client.Form
{
    /// <summary>
    /// Выбор после неполной выгрузки из робота: OK - повторить выгрузку, Retry - скорректировать
    /// документ по выгруженному, Cancel - отказаться.
    /// </summary>
    public class FrmRobotCorrectOrUnload : System.Windows.Forms.Form
    {
        /// <param name="allowCorrect">показывать ли кнопку корректировки документа</param>
        public FrmRobotCorrectOrUnload(bool allowCorrect)
        {
            Text = "Робот";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // The buttons sit at 12, 160 and 308, each 140 wide, so the last ends at 448 and
            // leaves a 12-pixel margin in the 460 width.
            ClientSize = new Size(460, 110);

            var label = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(436, 40),
                Text = "Робот выгрузил не все позиции документа."
            };
            var btnUnload = new Button { Text = "Повторить выгрузку", DialogResult = DialogResult.OK, Location = new Point(12, 70), Size = new Size(140, 28) };
            // When allowCorrect is false, this button is hidden, a gap is left between the other
            // two, and no button returns Retry.
            var btnCorrect = new Button { Text = "Скорректировать", DialogResult = DialogResult.Retry, Location = new Point(160, 70), Size = new Size(140, 28), Visible = allowCorrect };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(308, 70), Size = new Size(140, 28) };
            Controls.AddRange(new Control[] { label, btnUnload, btnCorrect, btnCancel });
            // Enter repeats the unload and Esc cancels; closing the window in any other way also
            // yields Cancel.
            AcceptButton = btnUnload;
            CancelButton = btnCancel;
        }
    }
}
