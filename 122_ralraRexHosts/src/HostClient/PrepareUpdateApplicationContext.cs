using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Hosts.HostClient
{
	/// <summary>
	/// Runs the program as the updater of an out-of-date version: the update files are fetched
	/// from the update server and prepared in the local folder (progress shown in a window), then
	/// the updater is started and the program ends. A failure is reported and ends the program.
	/// </summary>
	public class PrepareUpdateApplicationContext : ApplicationContext
	{
		private readonly UserInteractiveUpdateHostClient _client;
		private readonly Form _form = new Form();
		private readonly Label _lblProgress = new Label();
		private readonly BackgroundWorker _worker = new BackgroundWorker();

		public PrepareUpdateApplicationContext(UserInteractiveUpdateHostClient client)
		{
			if (client == null) throw new ArgumentNullException("client");
			_client = client;

			_form.Text = "Обновление программы";
			_form.FormBorderStyle = FormBorderStyle.FixedDialog;
			_form.StartPosition = FormStartPosition.CenterScreen;
			_form.ControlBox = false;
			_form.ClientSize = new Size(400, 60);
			_lblProgress.SetBounds(10, 20, 380, 20);
			_lblProgress.Text = "Версия программы устарела. Подготовка обновления...";
			_form.Controls.Add(_lblProgress);
			MainForm = _form;

			_worker.WorkerReportsProgress = true;
			_worker.DoWork += (sender, e) =>
			{
				ClientUpdater2 updater = _client.GetClientUpdater();
				updater.Progress += message => _worker.ReportProgress(0, message);
				updater.Prepare();
			};
			_worker.ProgressChanged += (sender, e) => _lblProgress.Text = (string)e.UserState;
			_worker.RunWorkerCompleted += OnPrepared;
			_form.Shown += (sender, e) => _worker.RunWorkerAsync();
		}

		private void OnPrepared(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(_form, string.Format("Не удалось подготовить обновление:\r\n{0}", e.Error.Message),
					_form.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				_client.StartUpdater();
			}
			_form.Close();
			ExitThread();
		}
	}
}
