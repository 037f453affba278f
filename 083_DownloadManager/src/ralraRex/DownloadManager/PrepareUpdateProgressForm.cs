using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Shows the updater's progress while the update is prepared; on a failure it shows the
    /// error and stays open until the user closes it.
    /// </summary>
    public class PrepareUpdateProgressForm : Form
    {
        private readonly Label _lblProgress = new Label { Bounds = new Rectangle(10, 15, 380, 40) };
        private readonly Button _btnClose = new Button { Text = "Закрыть", Bounds = new Rectangle(310, 60, 80, 27), Visible = false };

        public PrepareUpdateProgressForm()
        {
            Text = "Обновление менеджера загрузок";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(400, 95);
            _lblProgress.Text = "Версия программы устарела. Подготовка обновления...";
            _btnClose.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { _lblProgress, _btnClose });
        }

        /// <summary>
        /// The updater's progress message (ClientUpdater2.Progress).
        /// </summary>
        public void Progress(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(Progress), message);
                return;
            }
            _lblProgress.Text = message;
            Application.DoEvents();
        }

        public void Error(string message)
        {
            _lblProgress.ForeColor = Color.Red;
            _lblProgress.Text = string.Format("Не удалось подготовить обновление: {0}", message);
            _btnClose.Visible = true;
            ControlBox = true;
        }
    }
}
