/*
 * Runs a snapshot export on a BackgroundWorker and shows its progress in a dialog. The start
 * button disables both buttons and launches worker_DoWork, which calls
 * SnapshotManager.SnapshotExport with the config id and snapshot config given to the constructor.
 * The manager reports text through WriteLog, and InfoMessageParser turns that text into named
 * records for InfoMessageEventHandlerFunc. That handler moves label, log and progress-bar updates
 * onto the UI thread. When the worker completes, the buttons are reset and a message box reports
 * the outcome, and closing the form is refused while the worker is busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ReplicationLib.Snapshot
{
	/// <summary>
	/// Событие от провайдера экспорта
	/// </summary>
	public class SnapshotExportProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Сообщение
		/// </summary>
		public string Message { get; set; }
		/// <summary>
		/// Конструктор
		/// </summary>
		public SnapshotExportProgressEventArgs(string aMessage)
		{
			this.Message = aMessage;
		}
	}


	/// <summary>
    /// Форма показа прогрессии создания файла начальной выгрузки
    /// </summary>
	public class SnapshotExportProgressForm : Form
	{
		#region Self-Fields
		/// <summary>
		/// Guards creation and inspection of mWork in the start click and FormClosing handlers.
		/// </summary>
		private readonly object mLock = new object();
		private readonly InfoMessageParser mInfoMessageParser = new InfoMessageParser();

		private Guid mIdReplicationConfig;
		/// <summary>
		/// Null until an export starts and reset to null on completion; FormClosing reads it to
		/// decide whether closing is allowed.
		/// </summary>
		private BackgroundWorker mWork = null;	//созданный несколько раз обрачатывать не стоит

		private REPLICATION_SNAPSHOT_CONFIG mReplicationSnapshotConfig;
		#endregion
		#region Designer Fields
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBarItem;
		private System.Windows.Forms.RichTextBox richTextLog;
		private System.Windows.Forms.Button butFormClose;
		private System.Windows.Forms.Button butExecSnapshotSession;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label progressLabelItem;
		#endregion
		#region Constructor & Dispose

		/// <summary>
        /// Конструктор
        /// </summary>
        public SnapshotExportProgressForm(Guid aIdReplicationConfig, REPLICATION_SNAPSHOT_CONFIG aReplicationSnapshotConfig)
        {
            // Must follow InitializeComponent, because ControllExportInit touches controls created
            // there.
            InitializeComponent();
            ControllExportInit();
            mIdReplicationConfig = aIdReplicationConfig;
            mReplicationSnapshotConfig = aReplicationSnapshotConfig;
        }

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Controller
		//инициализация контроллера
		public void ControllExportInit()
		{
			progressBarItem.Value = 0;
			butExecSnapshotSession.Enabled = true;			
			butFormClose.Enabled = true;
		}

		//контроллер при старте выгрузки
		public void ControllOnSnapshorExportExecuted()
		{
			butExecSnapshotSession.Enabled = false;
			butFormClose.Enabled = false;
		}

		//навыверте конроллер по зарершении выгрузки
		public void ControllOnSnapshorExportFinish()
		{
			// Fills the bar on finish whatever the last reported value was; start stays disabled,
			// so a new export needs a new form.
			progressBarItem.Value = progressBarItem.Maximum;
			butExecSnapshotSession.Enabled = false;
			butFormClose.Enabled = true;
		}
		#endregion
		#region InfoMessageParserEvents
		//некоторый вариант лога.

		private void WriteLog(string format, params object[] args)
		{
			WriteLog(string.Format(format, args));
		}

		private void WriteLog(string aText)
		{
			try
			{
				// Hands plain text straight to the handler without the parser; the empty catch
				// keeps logging failures from escaping to callers such as the DoWork catch block.
				InfoMessageEventHandlerFunc(this, new InfoMessageParserEventArgs(aText));
			}
			catch
			{
			}
		}


		/// <summary>
		/// Событие записи в лог
		/// </summary>
		private void WriteLog(object sender, SnapshotExportProgressEventArgs e)
		{
			try
			{
				// Runs on the worker thread as the sink passed to BeginUpdate; the parser calls
				// the handler for each record it extracts.
				mInfoMessageParser.Parse(e.Message, InfoMessageEventHandlerFunc);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Обработчик информационных сообщений
		/// </summary>
		private void InfoMessageEventHandlerFunc(object sender, InfoMessageParserEventArgs e)
		{
			// Names starting with "@" are control records and return early; any other record falls
			// through to the InfoMessage branch.
			switch (e.Name)
			{
				// информационные сообщения
				case "@Init":
				case "@Title":
				case "@Finaly":
					{
						// The timestamp is taken before marshalling, so it records when the worker
						// produced the message.
						var locInfo = string.Format("{0}-{1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.Value, Environment.NewLine);
						ActionInvokeExecute(() =>
						{
							this.progressLabelItem.Text = e.Value;
							this.richTextLog.AppendText(locInfo);
							ReplLog.Error(locInfo);
						});
					}
					return;

				case "@ProgressMax":
					ActionInvokeExecute(() =>
					{
						// Starts a new stage from zero before the new Maximum applies; a
						// non-numeric value makes Int32.Parse throw, and Invoke carries that
						// exception back to the worker, where WriteLog's catch absorbs it.
						this.progressBarItem.Value = 0;
						this.progressBarItem.Maximum = Int32.Parse(e.Value);
					});
					return;

				case "@Progress":
					ActionInvokeExecute(() =>
					{
						// Clamps to the bar's range: with Maximum 100, a value of "150" shows 100
						// instead of throwing.
						this.progressBarItem.Value = Math.Min(Int32.Parse(e.Value), this.progressBarItem.Maximum);
					});
					return;
			}

			if (!string.IsNullOrEmpty(e.InfoMessage))
			{
				var locInfo = string.Format("{0}-{1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.InfoMessage, Environment.NewLine);
				ActionInvokeExecute(() =>
				{
					this.richTextLog.AppendText(locInfo);
					ReplLog.Error(locInfo);
				});
			}
		}

		//обработка Invoke
		private void ActionInvokeExecute(Action aAction)
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous, so the worker waits until the UI has applied each update.
				this.Invoke(aAction);
			}
			else
			{
				aAction();
			}
		}

		//обработка отмены
		private void CancelBaseBackgroundWorker()
		{
		}
		#endregion
		#region Event Forms
		private void SnapshotExportProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			lock (mLock)
			{
				if (mWork != null && mWork.IsBusy)
				{
					MessageBox.Show(this, "Экспорт еще выполняется.\n\nЗакрыть форму нельзя!", "Информация",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);

					// Keeps the form open; the close button is also disabled while an export runs.
					e.Cancel = true;
				}
			}
		}
		#endregion
		#region Event Buttons
		private void butExecSnapshotSession_Click(object sender, EventArgs e)
		{
			try
			{
				//отключим кнопки
				ControllOnSnapshorExportExecuted();

				lock (mLock)
				{
					if (mWork == null)
					{
						// Created lazily, so the handlers are attached once per worker instance.
						mWork = new BackgroundWorker();
						mWork.WorkerSupportsCancellation = true;
						mWork.DoWork += new DoWorkEventHandler(worker_DoWork);
						mWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
					}

					// Throws if the worker is already busy; the catch below shows the message.
					mWork.RunWorkerAsync();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			SnapshotManager locManager = null;
			try
			{
				locManager = new SnapshotManager();
				// BeginUpdate must precede the export so messages reach WriteLog; EndUpdate in
				// finally pairs with it even on failure.
				locManager.BeginUpdate(WriteLog);
				locManager.SnapshotExport(mIdReplicationConfig, mReplicationSnapshotConfig);
			}
			catch (Exception ex)
			{
				WriteLog(ex.ToString());
				// Rethrowing lets BackgroundWorker report the exception as e.Error in the
				// completion handler.
				throw;
			}
			finally
			{
				if (locManager != null)
				{
					locManager.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Raised on the thread that started the worker, so controls and message boxes are used
		/// directly.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			ControllOnSnapshorExportFinish();
			// Clearing the field lets FormClosing allow closing again.
			mWork = null;
			if (e.Cancelled)
			{
				MessageBox.Show(this, "Выполнение экспорта было прервано.", "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			if (e.Error != null)
			{
				var locInfo = string.Format("Во время выполнения экспорта произошел сбой:\n\n{0}", e.Error.Message);
				MessageBox.Show(this, locInfo, "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(this, "Экспорт завершен.", "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// butFormClose has DialogResult.Cancel, so in a modal dialog it closes the form, subject
		/// to the FormClosing check.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotExportProgressForm));
			this.progressBarItem = new System.Windows.Forms.ProgressBar();
			this.richTextLog = new System.Windows.Forms.RichTextBox();
			this.butFormClose = new System.Windows.Forms.Button();
			this.butExecSnapshotSession = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressLabelItem = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// progressBarItem
			// 
			this.progressBarItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarItem.Location = new System.Drawing.Point(6, 261);
			this.progressBarItem.Name = "progressBarItem";
			this.progressBarItem.Size = new System.Drawing.Size(771, 13);
			this.progressBarItem.TabIndex = 19;
			// 
			// richTextLog
			// 
			this.richTextLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextLog.BackColor = System.Drawing.Color.White;
			this.richTextLog.Location = new System.Drawing.Point(226, 12);
			this.richTextLog.Name = "richTextLog";
			this.richTextLog.Size = new System.Drawing.Size(552, 217);
			this.richTextLog.TabIndex = 18;
			this.richTextLog.Text = "";
			// 
			// butFormClose
			// 
			this.butFormClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butFormClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butFormClose.Location = new System.Drawing.Point(677, 280);
			this.butFormClose.Name = "butFormClose";
			this.butFormClose.Size = new System.Drawing.Size(101, 35);
			this.butFormClose.TabIndex = 17;
			this.butFormClose.Text = "Закрыть";
			this.butFormClose.UseVisualStyleBackColor = true;
			// 
			// butExecSnapshotSession
			// 
			this.butExecSnapshotSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butExecSnapshotSession.Location = new System.Drawing.Point(6, 280);
			this.butExecSnapshotSession.Name = "butExecSnapshotSession";
			this.butExecSnapshotSession.Size = new System.Drawing.Size(214, 35);
			this.butExecSnapshotSession.TabIndex = 16;
			this.butExecSnapshotSession.Text = "Создать файл начальной выгрузки";
			this.butExecSnapshotSession.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.butExecSnapshotSession.UseVisualStyleBackColor = true;
			this.butExecSnapshotSession.Click += new System.EventHandler(this.butExecSnapshotSession_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::ReplicationLib.Properties.Resources._7e0c8e9e7a5f4ca0abb0e8c6c2f0ae10;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(6, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(214, 215);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 20;
			this.pictureBox1.TabStop = false;
			// 
			// progressLabelItem
			// 
			this.progressLabelItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.progressLabelItem.Location = new System.Drawing.Point(8, 243);
			this.progressLabelItem.Name = "progressLabelItem";
			this.progressLabelItem.Size = new System.Drawing.Size(766, 15);
			this.progressLabelItem.TabIndex = 21;
			// 
			// SnapshotExportProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 321);
			this.Controls.Add(this.progressLabelItem);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.progressBarItem);
			this.Controls.Add(this.richTextLog);
			this.Controls.Add(this.butFormClose);
			this.Controls.Add(this.butExecSnapshotSession);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 360);
			this.Name = "SnapshotExportProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Создание файла начальной выгрузки...";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SnapshotExportProgressForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
