using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    /// <summary>
    /// Выбор действия после обмена с ЕС: без свертки, автоматическая свертка или форма ручной
    /// свертки (ActionAfterExchangeMode).
    /// </summary>
    public class ActionAfterExchange : Form
    {
        private readonly RadioButton _none;
        private readonly RadioButton _auto;
        private readonly RadioButton _manual;

        public ActionAfterExchange()
        {
            Text = "Действие после обмена";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 130);

            _none = new RadioButton { Text = "Не выполнять свертку", Location = new Point(12, 12), AutoSize = true, Checked = true };
            _auto = new RadioButton { Text = "Автоматическая свертка после обмена", Location = new Point(12, 36), AutoSize = true };
            _manual = new RadioButton { Text = "Форма свертки с применением фильтров", Location = new Point(12, 60), AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 95) };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(253, 95) };
            Controls.AddRange(new Control[] { _none, _auto, _manual, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ActionAfterExchangeMode ActionAfterExchangeMode
        {
            get
            {
                if (_auto.Checked)
                    return ActionAfterExchangeMode.AutoCollapse;
                if (_manual.Checked)
                    return ActionAfterExchangeMode.ManualCollapse;
                return ActionAfterExchangeMode.None;
            }
            set
            {
                _none.Checked = value == ActionAfterExchangeMode.None;
                _auto.Checked = value == ActionAfterExchangeMode.AutoCollapse;
                _manual.Checked = value == ActionAfterExchangeMode.ManualCollapse;
            }
        }
    }
}
