/*
 * Runs a background job behind a small waiting dialog and closes the dialog when the job ends.
 * Callers attach handlers to DoWork and then show the form. OnShown starts the worker, and the
 * handlers may update the label through SetText from the worker thread. OnCompleted stores Error,
 * reports either the failure or CompleteText, sets DialogResult and closes the form. The form owns
 * the worker and disposes it with itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Окно ожидания: работа DoWork выполняется в фоне, окно закрывается по её окончании (с
    /// сообщением CompleteText, если NotifyComplete).
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly BackgroundWorker worker = new BackgroundWorker();

        public ProgressForm()
        {
            Text = "Выполнение";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Hides the title-bar close button, so the dialog is not dismissed while the job is
            // still running; OnCompleted is what closes it.
            ControlBox = false;
            ClientSize = new Size(360, 70);
            Controls.Add(label);
            WaitingText = "Подождите...";
            CompleteText = "Готово.";
            NotifyComplete = true;
            // BackgroundWorker raises RunWorkerCompleted on the thread that called RunWorkerAsync,
            // which is the UI thread in OnShown, so OnCompleted can touch controls directly.
            worker.RunWorkerCompleted += OnCompleted;
        }

        public string WaitingText { get; set; }

        public string CompleteText { get; set; }

        /// <summary>Показать CompleteText по окончании.</summary>
        public bool NotifyComplete { get; set; }

        /// <summary>Ошибка работы (после закрытия окна); null - без ошибок.</summary>
        public Exception Error { get; private set; }

        /// <summary>Работа, которая выполняется в фоне.</summary>
        public event DoWorkEventHandler DoWork
        {
            add { worker.DoWork += value; }
            remove { worker.DoWork -= value; }
        }

        /// <summary>Текст окна во время работы.</summary>
        public void SetText(string text)
        {
            // DoWork handlers run on a worker thread; BeginInvoke posts the label update to the UI
            // thread without blocking the worker.
            if (InvokeRequired)
                BeginInvoke(new Action<string>(SetText), text);
            else
                label.Text = text;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            label.Text = WaitingText;
            // The worker starts after the form is shown rather than in the constructor, so the
            // window handle already exists when SetText calls from DoWork need BeginInvoke.
            worker.RunWorkerAsync();
        }

        private void OnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is kept on the form, so the caller can still read it after ShowDialog returns
            // and the window is gone.
            Error = e.Error;
            if (e.Error != null)
                Logger.ShowError(e.Error);
            else if (NotifyComplete)
                MessageBox.Show(this, CompleteText, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // OK means success and Abort means failure; on a modal form, setting DialogResult also
            // ends ShowDialog.
            DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                worker.Dispose();
            base.Dispose(disposing);
        }
    }
}
