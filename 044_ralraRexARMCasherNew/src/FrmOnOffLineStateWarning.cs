using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Окно о смене связи с сервером: при потере связи сообщает об автономной работе; при
    /// восстановлении предлагает вернуться к работе с сервером (Да — ActionOnLineYes, Нет —
    /// ActionOnLineNo) и скрывается.
    /// </summary>
    public class FrmOnOffLineStateWarning : Form
    {
        private readonly Label _label;
        private readonly Button _buttonYes;
        private readonly Button _buttonNo;
        private readonly Button _buttonOk;
        private EFormShowState _state;

        public FrmOnOffLineStateWarning()
        {
            Text = "Связь с сервером";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            ClientSize = new Size(420, 130);

            _label = new Label { Location = new Point(12, 12), Size = new Size(396, 70), Font = new Font("Arial", 10f, FontStyle.Bold) };
            _buttonYes = new Button { Text = "Да", Location = new Point(228, 92), Size = new Size(86, 28) };
            _buttonNo = new Button { Text = "Нет", Location = new Point(322, 92), Size = new Size(86, 28) };
            _buttonOk = new Button { Text = "ОК", Location = new Point(322, 92), Size = new Size(86, 28) };
            _buttonYes.Click += (sender, e) => Answer(ActionOnLineYes);
            _buttonNo.Click += (sender, e) => Answer(ActionOnLineNo);
            _buttonOk.Click += (sender, e) => Visible = false;
            Controls.AddRange(new Control[] { _label, _buttonYes, _buttonNo, _buttonOk });
            State = EFormShowState.OffLine;
        }

        /// <summary>Действие при согласии вернуться к работе с сервером.</summary>
        public Action ActionOnLineYes { get; set; }

        /// <summary>Действие при отказе вернуться к работе с сервером.</summary>
        public Action ActionOnLineNo { get; set; }

        /// <summary>О чём сообщает окно.</summary>
        public EFormShowState State
        {
            get { return _state; }
            set
            {
                _state = value;
                bool online = value == EFormShowState.OnLine;
                _label.Text = online
                    ? "Связь с сервером восстановлена. Перейти к работе с сервером?"
                    : "Нет связи с сервером. Касса работает в автономном режиме.";
                _label.ForeColor = online ? Color.DarkGreen : Color.DarkRed;
                _buttonYes.Visible = online;
                _buttonNo.Visible = online;
                _buttonOk.Visible = !online;
                if (value == EFormShowState.Hide)
                    Visible = false;
            }
        }

        private void Answer(Action action)
        {
            Visible = false;
            if (action != null)
                action();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Окно одно на программу: закрытие пользователем только скрывает его.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Visible = false;
            }
            base.OnFormClosing(e);
        }
    }
}
