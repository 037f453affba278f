/*
 * Shows a wait window while a BackgroundWorker runs. The window closes when the work completes, or
 * after WaitingTimeout seconds if that is positive. The caller must attach DoWork to BkWorker
 * before showing the form, because OnShown starts the timer and then the worker. Both
 * RunWorkerCompleted and the timer's Tick call Close. Closing stops the timer, and disposing the
 * form disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasher.Loyalty.Forms
{
    /// <summary>
    /// «Подождите…» на время обращения к внешнему сервису: при показе запускает BkWorker и
    /// закрывается, когда работа кончилась или прошло WaitingTimeout секунд (работа тогда
    /// продолжается без окна).
    /// </summary>
    public class FrmWaiting : Form
    {
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and can call Close
        /// directly. It only starts in OnShown, and only when WaitingTimeout is positive.
        /// </summary>
        private readonly Timer _timeout = new Timer();

        /// <summary>Текст окна.</summary>
        protected readonly Label Message;

        /// <summary>Работа, которую ждёт окно.</summary>
        public BackgroundWorker BkWorker { get; private set; }

        /// <summary>Сколько секунд ждать работу (0 — без ограничения).</summary>
        public int WaitingTimeout { get; set; }

        public FrmWaiting()
        {
            Text = "Подождите";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
            Message = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 12f),
                Text = "Выполняется операция, подождите…"
            };
            Controls.Add(Message);

            BkWorker = new BackgroundWorker();
            // RunWorkerAsync is called from OnShown on the UI thread, so this handler also runs
            // there.
            BkWorker.RunWorkerCompleted += (s, e) => Close();
            _timeout.Tick += (s, e) => Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (WaitingTimeout > 0)
            {
                // Interval is in milliseconds, so WaitingTimeout 30 gives 30000.
                _timeout.Interval = WaitingTimeout * 1000;
                _timeout.Start();
            }
            // The worker starts after the timer, so the timeout counts from the moment the window
            // appears.
            BkWorker.RunWorkerAsync();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping here keeps a pending Tick from calling Close again after the form is
            // closed.
            _timeout.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timeout.Dispose();
            base.Dispose(disposing);
        }
    }
}
