using System;
using System.Windows.Forms;

namespace ralraRex.Kiz.Presentations.WaitPresentation
{
    /// <summary>
    /// Окно ожидания обмена с ГИС "Маркировка": показывает строки сообщений, пока трассировщик
    /// ожидания (<see cref="GTINWaitTracer"/>) не закроет его.
    /// </summary>
    public class GTINWaitForm : Form
    {
        private readonly ListBox _lbMessages;

        public GTINWaitForm()
        {
            _lbMessages = new ListBox
            {
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                Name = "lbMessages"
            };
            Controls.Add(_lbMessages);
            ClientSize = new System.Drawing.Size(420, 140);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Обмен с ГИС \"Маркировка\". Подождите...";
            TopMost = true;
            Shown += (sender, e) => IsStarted = true;
        }

        /// <summary>Окно показано (модальный цикл окна запущен).</summary>
        public bool IsStarted { get; private set; }

        /// <summary>Добавить строку сообщения; последняя строка видна.</summary>
        public void WriteLine(string message)
        {
            if (string.IsNullOrEmpty(message)) return;
            _lbMessages.Items.Add(message);
            _lbMessages.TopIndex = _lbMessages.Items.Count - 1;
        }
    }
}
