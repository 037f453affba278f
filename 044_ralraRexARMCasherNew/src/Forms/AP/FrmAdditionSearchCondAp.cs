/*
 * Small modal dialog that asks whether the search text should match the active substance or the
 * trade name. The caller sets and reads SearchCondition. The Search and Cancel buttons close the
 * dialog with OK or Cancel, and Enter and Esc trigger them too.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    /// <summary>
    /// Расширенный поиск в окне подбора: по чему искать строку — по действующему веществу (МНН)
    /// или по торговому наименованию. Enter — выбрать, Esc — отмена поиска.
    /// </summary>
    public class FrmAdditionSearchCondAp : Form
    {
        private readonly RadioButton _mnn;
        private readonly RadioButton _tradeName;

        public FrmAdditionSearchCondAp()
        {
            Text = "Расширенный поиск";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 110);
            Font = new Font("Arial", 10f);

            // MNN is checked by default, so a new dialog reports SearchCondition.MNN until the
            // choice is changed.
            _mnn = new RadioButton { Text = "По действующему веществу (МНН)", Location = new Point(12, 12), Width = 296, Checked = true };
            _tradeName = new RadioButton { Text = "По торговому наименованию", Location = new Point(12, 40), Width = 296 };
            var ok = new Button { Text = "Искать", DialogResult = DialogResult.OK, Location = new Point(152, 74), Width = 75 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(233, 74), Width = 75 };

            Controls.Add(_mnn);
            Controls.Add(_tradeName);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Выбранное условие поиска.</summary>
        public SearchCondition SearchCondition
        {
            // Checks MNN first; None comes back only when neither button is checked, for example
            // after SearchCondition was set to None.
            get { return _mnn.Checked ? SearchCondition.MNN : _tradeName.Checked ? SearchCondition.TradeName : SearchCondition.None; }
            set
            {
                _mnn.Checked = value == SearchCondition.MNN;
                // Setting both buttons explicitly lets None clear both of them, and a button
                // checked in code unchecks its sibling in the same container.
                _tradeName.Checked = value == SearchCondition.TradeName;
            }
        }
    }
}
