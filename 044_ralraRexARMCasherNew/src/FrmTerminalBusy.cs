using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasher.BusinessLogic.Events;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Окно ожидания операции платёжного терминала: операция выполняется в Worker (задаёт
    /// вызывающий), окно показывает сообщения терминала (IBusyMessage) — постоянную подсказку, ход
    /// операции и QR-код оплаты — и закрывается, когда Worker завершил работу; закрыть его раньше
    /// нельзя.
    /// </summary>
    public class FrmTerminalBusy : Form
    {
        private readonly IBusyMessage _busyMessage;
        private readonly Label _staticMessage;
        private readonly Label _processMessage;
        private readonly BarCodeControl _qrCode;

        public BackgroundWorker Worker { get; private set; }

        public FrmTerminalBusy(IBusyMessage busyMessage)
        {
            if (busyMessage == null)
                throw new ArgumentNullException("busyMessage");
            _busyMessage = busyMessage;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(420, 320);
            _staticMessage = new Label { Location = new Point(12, 12), Size = new Size(396, 40) };
            _processMessage = new Label { Location = new Point(12, 56), Size = new Size(396, 40) };
            _qrCode = new BarCodeControl { Location = new Point(110, 100), Size = new Size(200, 200), Visible = false };
            Controls.AddRange(new Control[] { _staticMessage, _processMessage, _qrCode });

            Worker = new BackgroundWorker();
            Worker.RunWorkerCompleted += (sender, e) =>
            {
                DialogResult = DialogResult.OK;
                Close();
            };
            _busyMessage.ProcessStaticMessage += OnProcessStaticMessage;
            _busyMessage.ProcessMessage += OnProcessMessage;
            _busyMessage.GetQRMessage += OnGetQRMessage;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Worker.RunWorkerAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Пока терминал работает, окно не закрывается.
            if (Worker.IsBusy)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void OnProcessStaticMessage(object sender, MessageEventArgs e)
        {
            UpdateView(() => _staticMessage.Text = e.Message);
        }

        private void OnProcessMessage(object sender, MessageEventArgs e)
        {
            UpdateView(() => _processMessage.Text = e.Message);
        }

        private void OnGetQRMessage(object sender, MessageEventArgs e)
        {
            UpdateView(() =>
            {
                _qrCode.Text = e.Message;
                _qrCode.Visible = !string.IsNullOrEmpty(e.Message);
            });
        }

        /// <summary>Сообщения приходят из потока Worker: окно меняется в своём потоке.</summary>
        private void UpdateView(Action action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _busyMessage.ProcessStaticMessage -= OnProcessStaticMessage;
                _busyMessage.ProcessMessage -= OnProcessMessage;
                _busyMessage.GetQRMessage -= OnGetQRMessage;
                Worker.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
