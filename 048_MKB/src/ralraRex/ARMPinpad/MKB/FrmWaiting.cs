/*
 * Shows a wait window for terminal work. OnShown starts BkWorker, and completion closes the form.
 * The caller attaches DoWork before showing it. There is no control box, so the user cannot close
 * the window while the terminal is busy. Disposing the form disposes the worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMPinpad.MKB
{
    /// <summary>
    /// Окно ожидания ответа терминала: при показе запускает BkWorker и закрывается, когда его
    /// работа завершена.
    /// </summary>
    public class FrmWaiting : Form
    {
        private readonly Label lblMessage;

        public BackgroundWorker BkWorker { get; private set; }

        public FrmWaiting()
        {
            BkWorker = new BackgroundWorker();
            // RunWorkerAsync is called from OnShown on the UI thread, so this Close also runs on
            // that thread.
            BkWorker.RunWorkerCompleted += (sender, e) => Close();

            lblMessage = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Подключение к терминалу. Следуйте указаниям на экране терминала..."
            };
            Controls.Add(lblMessage);

            Text = "Оплата картой";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 90);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The work starts only once the window is visible, so the message is on screen while
            // the terminal works.
            BkWorker.RunWorkerAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BkWorker.Dispose();
            base.Dispose(disposing);
        }
    }
}
