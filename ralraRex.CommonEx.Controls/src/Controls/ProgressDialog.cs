/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker while a fixed-size dialog shows a
 * message and a progress bar, then closes itself with OK or Cancel. The work starts when the form
 * is shown, with Parameters as its argument, so Init should be called before showing to set the
 * text, bar style, cancel button and argument. Progress comes either as percentages from
 * ReportProgress or through Current, and both go through ShowPercent, which moves the update onto
 * the UI thread. On completion the outcome is stored in Error, Cancelled and Result, and an error
 * is handed to Logger.ShowError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Окно длительной операции: работа DoWork идёт в фоне (BackgroundWorker, аргумент - Parameters),
    /// окно показывает текст и ход (проценты ReportProgress или Current между Minimum и Maximum) и
    /// закрывается, когда работа кончилась. Ошибка работы показывается пользователю и остаётся в
    /// Error; при разрешённой отмене кнопка "Отмена" просит работу остановиться
    /// (CancellationPending).
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly Label label;
        private readonly ProgressBar progressBar;
        private readonly Button buttonCancel;
        private readonly BackgroundWorker worker;
        private int current;

        public ProgressDialog()
        {
            Text = "Подождите";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 95);

            label = new Label { Location = new Point(12, 10), Size = new Size(376, 30) };
            // The bar stays Marquee until Init chooses Continuous, so reported percentages are
            // ignored unless showProgress was true.
            progressBar = new ProgressBar { Location = new Point(12, 45), Size = new Size(376, 18), Style = ProgressBarStyle.Marquee };
            buttonCancel = new Button { Text = "Отмена", Location = new Point(313, 68), Visible = false };
            Controls.AddRange(new Control[] { label, progressBar, buttonCancel });

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                // This runs on the worker thread; copying the event to a local first means the
                // null check and the call see the same handler list.
                DoWorkEventHandler handler = DoWork;
                if (handler != null)
                    handler(sender, e);
            };
            worker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e) { ShowPercent(e.ProgressPercentage); };
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                Error = e.Error;
                Cancelled = e.Cancelled;
                if (e.Error == null && !e.Cancelled)
                    Result = e.Result;
                // OK needs both no error and no cancellation; a handler that sets e.Cancel or
                // throws gives Cancel, and only the OK case fills Result.
                DialogResult = e.Error == null && !e.Cancelled ? DialogResult.OK : DialogResult.Cancel;
                Close();
                // The error is shown after Close has been called, so the message is not covered by
                // the dialog.
                if (e.Error != null)
                    Logger.ShowError(e.Error);
            };
            buttonCancel.Click += delegate
            {
                // CancelAsync only sets CancellationPending; the DoWork handler must check it and
                // set e.Cancel for Cancelled to become true, and disabling the button stops
                // repeated requests.
                buttonCancel.Enabled = false;
                worker.CancelAsync();
            };
            Minimum = 0;
            Maximum = 100;
            Step = 1;
        }

        /// <summary>Работа; выполняется в фоне, e.Argument - Parameters.</summary>
        public event DoWorkEventHandler DoWork;

        /// <summary>Аргумент работы; работа может класть в него результаты.</summary>
        public object Parameters { get; set; }

        /// <summary>Ошибка работы; null - работа закончилась без ошибки.</summary>
        public Exception Error { get; private set; }

        public bool Cancelled { get; private set; }

        /// <summary>Результат работы (e.Result).</summary>
        public object Result { get; private set; }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int Step { get; set; }

        /// <summary>Сколько сделано из Minimum..Maximum; можно задавать из работы.</summary>
        public int Current
        {
            get { return current; }
            set
            {
                current = value;
                // The value is turned into a percent of the range, e.g. Minimum 10, Maximum 60,
                // Current 35 gives GetPercent(25, 50) = 50.
                ShowPercent(GetPercent(value - Minimum, Maximum - Minimum));
            }
        }

        public void Init(string text, bool showProgress)
        {
            Init(text, showProgress, false, null);
        }

        public void Init(string text, bool showProgress, object parameters)
        {
            Init(text, showProgress, false, parameters);
        }

        public void Init(string text, bool showProgress, bool allowCancel)
        {
            Init(text, showProgress, allowCancel, null);
        }

        /// <summary>
        /// Текст окна, показывать ли ход в процентах (иначе бегущая полоса), можно ли отменить и
        /// аргумент работы.
        /// </summary>
        public void Init(string text, bool showProgress, bool allowCancel, object parameters)
        {
            label.Text = text;
            progressBar.Style = showProgress ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
            // The bar is kept at 0..100 whatever Minimum and Maximum are, because every value
            // reaches it as a percent.
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            buttonCancel.Visible = allowCancel;
            Parameters = parameters;
        }

        /// <summary>Доля i из count в процентах (0..100).</summary>
        public static int GetPercent(long i, long count)
        {
            // An empty or reversed range gives 0 instead of dividing by zero.
            if (count <= 0)
                return 0;
            // The product is computed in long and clamped, so i = 150, count = 100 gives 150 and
            // then 100.
            return (int)Math.Max(0, Math.Min(100, i * 100 / count));
        }

        private void ShowPercent(int percent)
        {
            // Updates before the handle exists or after disposal are dropped, since BeginInvoke
            // needs a live handle.
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(ShowPercent), percent);
                return;
            }
            if (progressBar.Style != ProgressBarStyle.Marquee)
                progressBar.Value = Math.Max(0, Math.Min(100, percent));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Error = null;
            Result = null;
            worker.RunWorkerAsync(Parameters);
        }

        protected override void Dispose(bool disposing)
        {
            // The worker belongs to this dialog and is disposed with it.
            if (disposing)
                worker.Dispose();
            base.Dispose(disposing);
        }
    }
}
