/*
 * Polls a local database server until it answers, showing progress to the cashier. The timer
 * starts only once the form is shown. Each tick stops it, calls ConnectionTest.TestLocalDb with
 * the stored connection string, and then either ends the dialog or restarts the timer for the next
 * try. The outcome is reported through DialogResult: Yes on success, Retry after the last failed
 * try, Cancel from the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Опрос локального сервера БД: раз в несколько секунд пробует подключиться; при удаче
    /// закрывается с DialogResult.Yes, после всех попыток — с DialogResult.Retry, по кнопке
    /// "Отмена" — с DialogResult.Cancel.
    /// </summary>
    public class FrmCheckLocalDB : Form
    {
        /// <summary>
        /// With 20 attempts 3000 ms apart, the waiting between tries adds up to about a minute,
        /// plus the time each test takes.
        /// </summary>
        private const int Attempts = 20;
        private const int IntervalMs = 3000;

        private readonly string _connectionString;
        private readonly Timer _timer;
        private readonly Label _label;
        private readonly ProgressBar _progress;
        private int _attempt;

        public FrmCheckLocalDB(string connectionString)
        {
            _connectionString = connectionString;
            Text = "Опрос локального сервера БД";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 110);

            _label = new Label { Location = new Point(12, 12), Size = new Size(376, 36), Text = "Подключение к локальному серверу БД..." };
            _progress = new ProgressBar { Location = new Point(12, 50), Size = new Size(376, 16), Maximum = Attempts };
            Button cancel = new Button { Text = "Отмена", Location = new Point(302, 74), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _label, _progress, cancel });
            CancelButton = cancel;

            _timer = new Timer { Interval = IntervalMs };
            _timer.Tick += TimerTick;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _timer.Start();
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // The timer is stopped while the test runs on the UI thread, so no tick can start a
            // second test before this one finishes; the interval therefore counts from the end of
            // each test.
            _timer.Stop();
            _attempt++;
            // Min keeps the value within the bar's Maximum, which equals Attempts.
            _progress.Value = Math.Min(_attempt, Attempts);
            string error;
            if (ConnectionTest.TestLocalDb(_connectionString, out error))
            {
                DialogResult = DialogResult.Yes;
                return;
            }
            // The label shows the error text of the latest failed try, for example as attempt 3 of
            // 20.
            _label.Text = string.Format("Попытка {0} из {1}: {2}", _attempt, Attempts, error);
            if (_attempt >= Attempts)
            {
                DialogResult = DialogResult.Retry;
                return;
            }
            _timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the timer is released here; the child controls are handled by the base Dispose.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
