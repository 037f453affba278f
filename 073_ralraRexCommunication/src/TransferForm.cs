using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Communication
{
	/// <summary>
	/// Dialog of one FTP transfer: it runs the download or upload of the manager in the background,
	/// shows the progress that the FTP client reports (OnDataLoad_Event, bytes per chunk) and lets
	/// the user stop it. DownloadCompleted tells whether the transfer went to the end.
	/// </summary>
	public class TransferForm : Form
	{
		private Label _lblMessage;
		private ProgressBar _progressBar;
		private Button _btnCancel;
		private BackgroundWorker _worker;

		private FtpManager _manager;
		private FtpFileInfo _fileInfo;
		private ELoadDirection _direction;
		private long _transferred;
		private bool _cancelAsync;
		private bool _downloadCompleted;

		public TransferForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The transfer starts when the dialog is shown.
		/// </summary>
		public void Initialize(FtpManager manager, FtpFileInfo fileInfo, ELoadDirection direction)
		{
			_manager = manager;
			_fileInfo = fileInfo;
			_direction = direction;
			// A download resumes after the part already in the temp file.
			_transferred = direction == ELoadDirection.Download ? fileInfo.TempFileSize : 0;
			int total = direction == ELoadDirection.Download ? fileInfo.RemoteFileSize : fileInfo.LocalFileSize;
			_progressBar.Maximum = Math.Max(total, 1);
			_progressBar.Value = (int)Math.Min(_transferred, _progressBar.Maximum);
		}

		public string Message
		{
			get { return _lblMessage.Text; }
			set { _lblMessage.Text = value; }
		}

		public bool DownloadCompleted
		{
			get { return _downloadCompleted; }
		}

		/// <summary>
		/// Called by the FTP client on its thread with the size of each chunk.
		/// </summary>
		public void OnDataLoad_Event(int size)
		{
			_transferred += size;
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(ShowProgress));
		}

		private void ShowProgress()
		{
			_progressBar.Value = (int)Math.Min(_transferred, _progressBar.Maximum);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			_worker.RunWorkerAsync();
		}

		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (_direction == ELoadDirection.Download)
				_manager.DownloadFileInternal(_fileInfo, ref _cancelAsync);
			else
				_manager.SendFileInternal(_fileInfo.LocalFileName, _fileInfo.RemoteFileName, ref _cancelAsync);
		}

		/// <summary>
		/// A failed or stopped transfer closes the dialog as not completed.
		/// </summary>
		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_downloadCompleted = e.Error == null && !_cancelAsync;
			DialogResult = _downloadCompleted ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			_cancelAsync = true;
			_btnCancel.Enabled = false;
		}

		/// <summary>
		/// The dialog stays open while the transfer runs; closing it asks the transfer to stop.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (_worker.IsBusy)
			{
				_cancelAsync = true;
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		private void InitializeComponent()
		{
			this._lblMessage = new Label();
			this._progressBar = new ProgressBar();
			this._btnCancel = new Button();
			this._worker = new BackgroundWorker();
			this.SuspendLayout();

			this._lblMessage.Location = new Point(12, 12);
			this._lblMessage.Size = new Size(376, 32);
			this._lblMessage.Name = "_lblMessage";

			this._progressBar.Location = new Point(12, 50);
			this._progressBar.Size = new Size(376, 20);
			this._progressBar.Name = "_progressBar";

			this._btnCancel.Location = new Point(313, 80);
			this._btnCancel.Size = new Size(75, 23);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Text = "Отмена";
			this._btnCancel.Click += new EventHandler(this.BtnCancel_Click);

			this._worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
			this._worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);

			this.ClientSize = new Size(400, 114);
			this.Controls.Add(this._lblMessage);
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ControlBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "TransferForm";
			this.Text = "Передача файла";
			this.ResumeLayout(false);
		}
	}
}
