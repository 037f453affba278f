using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// «Подождите…» на время поиска: при показе запускает BackgroundWorker и закрывается, когда
    /// работа кончилась; ошибка работы пишется в журнал (результат работы тогда не задан).
    /// </summary>
    public class FrmWaitProgress : Form
    {
        private readonly Label _message;

        /// <summary>Работа, которую ждёт окно.</summary>
        public BackgroundWorker BackgroundWorker { get; private set; }

        /// <summary>Текст окна.</summary>
        public string MessageText
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public FrmWaitProgress()
        {
            Text = "Подождите";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
            _message = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 12f),
                Text = "Поиск..."
            };
            Controls.Add(_message);

            BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                    ARMLogger.Error(e.Error.ToString());
                Close();
            };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            BackgroundWorker.RunWorkerAsync();
        }
    }
}
