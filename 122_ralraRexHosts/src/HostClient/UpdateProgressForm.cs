/*
 * A dialog that polls the given client for update progress. It fetches once when it is shown, then
 * again every PollInterval milliseconds (three seconds) on a UI timer, each time replacing the
 * list with the latest lines. The timer is stopped on close and disposed with the form, so no poll
 * runs after the form is gone. The two buttons only set the dialog result for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Hosts.HostClient
{
	/// <summary>
	/// Shown while the update server is updating: its progress messages are polled every few
	/// seconds. OK starts the program's updater, Cancel leaves the program closed.
	/// </summary>
	public class UpdateProgressForm : Form
	{
		private const int PollInterval = 3000;

		private readonly UpdateHostClient2 _client;
		private readonly ListBox _lbProgress = new ListBox();
		private readonly Button _btnOk = new Button();
		private readonly Button _btnCancel = new Button();
		private readonly Timer _timer = new Timer();

		public UpdateProgressForm(UpdateHostClient2 client)
		{
			// The client is required because every poll calls it.
			if (client == null) throw new ArgumentNullException("client");
			_client = client;

			Text = "Идёт обновление";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(460, 260);

			var label = new Label
			{
				Text = "На сервере идёт обновление. Обновить программу и перезапустить её?",
				Location = new Point(10, 10),
				Size = new Size(440, 18)
			};
			_lbProgress.SetBounds(10, 32, 440, 186);
			_lbProgress.Name = "_lbProgress";
			_btnOk.Text = "Обновить";
			_btnOk.SetBounds(294, 227, 75, 23);
			_btnOk.DialogResult = DialogResult.OK;
			_btnCancel.Text = "Отмена";
			_btnCancel.SetBounds(375, 227, 75, 23);
			_btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label, _lbProgress, _btnOk, _btnCancel });
			AcceptButton = _btnOk;
			CancelButton = _btnCancel;

			_timer.Interval = PollInterval;
			_timer.Tick += (sender, e) => RefreshProgress();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			RefreshProgress();
			_timer.Start();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_timer.Stop();
			base.OnFormClosed(e);
		}

		private void RefreshProgress()
		{
			string[] progress;
			// A failed call does not stop polling. Its message is shown as the only line until a
			// later poll succeeds.
			try
			{
				progress = _client.GetUpdateProgress();
			}
			catch (Exception ex)
			{
				progress = new[] { ex.Message };
			}
			// The whole list is rebuilt on every poll instead of appended to. BeginUpdate avoids a
			// redraw per item, and scrolling to the last item keeps the newest message in view.
			_lbProgress.BeginUpdate();
			_lbProgress.Items.Clear();
			if (progress != null)
				_lbProgress.Items.AddRange(progress);
			_lbProgress.EndUpdate();
			if (_lbProgress.Items.Count > 0)
				_lbProgress.TopIndex = _lbProgress.Items.Count - 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
