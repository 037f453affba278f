/*
 * Lets the user pick a replication snapshot file, finds the contractor whose code is in the file
 * name, and imports the file on a BackgroundWorker while showing progress and a log. Choosing a
 * file through the "..." button stores the contractor Guid and path. The import button disables
 * the buttons, creates or reuses the worker under mLock and starts it. worker_DoWork feeds
 * SnapshotManager progress through InfoMessageParser into InfoMessageEventHandlerFunc, which moves
 * every UI update onto the UI thread. On completion the Close button comes back, mWork is cleared
 * and the outcome is reported; FormClosing refuses to close while the worker is busy.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using ralraRex.MetaData.Client;
using ralraRex.Replication;

namespace ReplicationLib.Snapshot
{
    public partial class SnapshotImportProgressForm : Form
    {
        #region vars

        /// <summary>
        /// Created on the first import click and set back to null in worker_RunWorkerCompleted.
        /// FormClosing reads it to decide whether the form may close.
        /// </summary>
        private BackgroundWorker mWork;
        /// <summary>
        /// Held by the import click and the closing handler while they read or create mWork.
        /// </summary>
        private readonly object mLock = new object();

        /// <summary>
        /// Splits raw SnapshotManager messages into named parts and calls
        /// InfoMessageEventHandlerFunc for each part.
        /// </summary>
        private readonly InfoMessageParser mInfoMessageParser = new InfoMessageParser();

        #endregion

        #region props
        /// <summary>
        /// Taken from the contractor row matched to the chosen file name; it stays Guid.Empty until
        /// a file is accepted.
        /// </summary>
        private Guid snapshotContractorGuid { get; set; }
        /// <summary>
        /// Kept in the read-only text box rather than a field, so the path on screen is the path
        /// that gets imported.
        /// </summary>
        private string snapshotFileNameFull
        {
            get { return textBoxSnapshotFileName.Text; }
            set { textBoxSnapshotFileName.Text = value; }
        }

        #endregion

        #region ctor

        public SnapshotImportProgressForm()
        {
            InitializeComponent();

            ControllImportInit();
        }
        #endregion

        #region Controls

        /// <summary>
        /// Resets the bar to zero and enables all three buttons.
        /// </summary>
        public void ControllImportInit()
        {
           progressBarItem.Value = 0;
            butOpenFile.Enabled = true;
            butExecImportSnapshotSession.Enabled = true;
            butFormClose.Enabled = true;
        }

        /// <summary>
        /// Called once a valid file has been chosen; it leaves the progress bar as it is.
        /// </summary>
        public void ControllOnSnapshorImportReady()
        {
            butOpenFile.Enabled = true;
            butExecImportSnapshotSession.Enabled = true;
            butFormClose.Enabled = true;
        }

        /// <summary>
        /// Turns off every button during the run, so no second import, file change or button close
        /// can start. A title-bar close is handled by FormClosing.
        /// </summary>
        public void ControllOnSnapshorImportExecuted()
        {
            butOpenFile.Enabled = false;
            butExecImportSnapshotSession.Enabled = false;
            butFormClose.Enabled = false;
        }

        /// <summary>
        /// Fills the bar and leaves only Close enabled, so a finished form cannot import again.
        /// </summary>
        public void ControllOnSnapshorImportFinish()
        {
            progressBarItem.Value = progressBarItem.Maximum;
            butOpenFile.Enabled = false;
            butExecImportSnapshotSession.Enabled = false;
            butFormClose.Enabled = true;
        }
        #endregion

        #region progress/worker/log

        private void WriteLog(string format, params object[] args)
        {
            WriteLog(string.Format(format, args));
        }

        /// <summary>
        /// Routes plain text through the same handler as parsed messages; any exception is
        /// swallowed so logging never breaks the caller.
        /// </summary>
        private void WriteLog(string aText)
        {
            try
            {
                InfoMessageEventHandlerFunc(this, new InfoMessageParserEventArgs(aText));
            }
            catch { }
        }

        /// <summary>
        /// Has the progress-event shape that SnapshotManager.BeginUpdate takes, and runs on the
        /// worker thread.
        /// </summary>
        private void WriteLog(object sender, SnapshotExportProgressEventArgs e)
        {
            try
            {
                // Разбор эвента на составляющие...
                mInfoMessageParser.Parse(e.Message, InfoMessageEventHandlerFunc);
            }
            catch { }
        }

        private void InfoMessageEventHandlerFunc(object sender, InfoMessageParserEventArgs e)
        {
            try
            {
                switch (e.Name)
                {
                    case "@Init":
                    case "@Title":
                    case "@Finaly":
                        // Builds the timestamp, a dash, the value and a newline; for example,
                        // value "Start" gives "<dd.MM.yyyy HH:mm:ss>-Start" plus a line break.
                        string locInfo = string.Format("{0}-{1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.Value, Environment.NewLine);
                        ActionInvokeExecute(() =>
                                            {
                                                progressLabelItem.Text = e.Value;
                                                richTextLog.AppendText(locInfo);
                                                ReplLog.Error(locInfo);
                                            }
                            );
                        break;
                    case "@ProgressMax":
                        ActionInvokeExecute(() =>
                                            {
                                                // Starts the new range from zero before setting its
                                                // maximum.
                                                progressBarItem.Value = 0;
                                                progressBarItem.Maximum = int.Parse(e.Value);
                                            }
                            );
                        break;
                    case "@Progress":
                        ActionInvokeExecute(() =>
                                            {
                                                // Clamped because a Value above Maximum throws
                                                // ArgumentOutOfRangeException; with Maximum 100,
                                                // "@Progress" 120 shows 100.
                                                progressBarItem.Value = Math.Min(int.Parse(e.Value), progressBarItem.Maximum);
                                            }
                            );
                        break;
                    default:
                        // Parts with no message text add nothing to the log.
                        if (string.IsNullOrEmpty(e.InfoMessage))
                            return;

                        string locInfoMessage = string.Format("{0}-{1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.InfoMessage, Environment.NewLine);
                        ActionInvokeExecute(() =>
                                            {
                                                richTextLog.AppendText(locInfoMessage);
                                                ReplLog.Error(locInfoMessage);
                                            }
                            );
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs the action on the UI thread. From the worker thread, Invoke blocks until the action
        /// finishes and rethrows its exceptions to the caller; on the UI thread the action runs
        /// directly.
        /// </summary>
        private void ActionInvokeExecute(Action aAction)
        {
            if (InvokeRequired)
            {
                Invoke(aAction);
                return;
            }

            aAction();
        }

        #endregion

        #region Button Click
        /// <summary>
        /// A lookup or name-format error is shown in a message box, and the previous file and
        /// contractor stay unchanged.
        /// </summary>
        private void butOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                GetSnapshotFileNameByDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region worker*

        /// <summary>
        /// The filter limits the dialog to repl_*.rar files. The name must split on '_' into
        /// exactly four parts, and the third part is the contractor code. For example,
        /// "repl_A_B_7.rar" splits into "repl", "A", "B", "7.rar", so the code is "B". Cancelling
        /// the dialog changes nothing.
        /// </summary>
        private void GetSnapshotFileNameByDialog()
        {
            var aOpenDialog = new OpenFileDialog()
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = "rar",
                Filter = "Файлы репликации (repl_*.rar)|repl_*.rar",
            };

            if (aOpenDialog.ShowDialog() == DialogResult.OK)
            {
                string file = aOpenDialog.FileName;
                string[] fileParsed = Path.GetFileName(file).Split('_');
                if(fileParsed.Length == 4)
                {
                    REPLICATION_CONFIG_BL replConfig = new REPLICATION_CONFIG_BL();
                    string contractorCode = fileParsed[2];
                    DataRowItem contractorRow = replConfig.LoadContractor(contractorCode);
                    if(contractorRow == null)
                    {
                        throw new Exception(string.Format("Не найден контрагент по коду из имени файла: {0}, файл {1}", contractorCode, file));
                    }
                    // Both values are set only after the contractor is found, so a rejected file
                    // never replaces an accepted one.
                    snapshotContractorGuid = contractorRow.Guid;
                    snapshotFileNameFull = file;
                    ControllOnSnapshorImportReady();
                }
                else
                {
                    throw new Exception(string.Format("Неверный формат файла: {0}, ожидается repl_fr_to_num.rar", file));
                }
            }
        }
        
        /// <summary>
        /// Cancels any close while the worker is busy; this is the only guard on title-bar closing
        /// during an import. When mWork is null or idle, the close goes ahead.
        /// </summary>
        private void SnapshotImportProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(mLock, ref lockTaken);
                if (mWork != null)
                {
                    if (mWork.IsBusy)
                    {
                        // Worker еще работает.
                        // Запрещаем закрытие формы...
                        MessageBox.Show(this,
                                        "Импорт еще выполняется.\n\n" +
                                        "Закрыть форму нельзя!",
                                        "Информация",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(mLock);
            }
        }
        #endregion

        #region worker

        private void butExecImportSnapshotSession_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabling first keeps a second click from calling RunWorkerAsync on a busy
                // worker, which throws InvalidOperationException.
                ControllOnSnapshorImportExecuted();

                bool lockTaken = false;
                try
                {
                    Monitor.Enter(mLock, ref lockTaken);
                    // Handlers are attached only when the worker is created, so reusing an
                    // existing worker does not attach them twice.
                    if (mWork == null)
                    {
                        mWork = new BackgroundWorker
                                    {
                                        WorkerSupportsCancellation = true
                                    };
                        mWork.DoWork += worker_DoWork;
                        mWork.RunWorkerCompleted += worker_RunWorkerCompleted;
                    }

                    mWork.RunWorkerAsync();
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(mLock);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. BeginUpdate routes progress to WriteLog, and the finally
        /// calls EndUpdate even if the import throws.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SnapshotManager snapshotManager = null;
                try
                {
                    snapshotManager = new SnapshotManager();
                    snapshotManager.BeginUpdate(WriteLog);
                    
                    snapshotManager.SnapshotImport(snapshotContractorGuid, snapshotFileNameFull);
                }
                finally
                {
                    if (snapshotManager != null)
                        snapshotManager.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                // on error LOG and THROW as is
                WriteLog(ex.ToString());
                // Rethrowing hands the exception to BackgroundWorker, which passes it to
                // worker_RunWorkerCompleted as e.Error.
                throw;
            }
        }

        /// <summary>
        /// Sets the finished state first, so Close is enabled whatever the outcome. Clearing mWork
        /// makes the next import create a new worker. Then a cancel, an error or success is
        /// reported, in that order of checks.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ControllOnSnapshorImportFinish();

            mWork = null;

            if (e.Cancelled)
            {
                MessageBox.Show(this,
                                "Выполнение импорта было прервано.",
                                "Начальная выгрузка",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }

            if (e.Error != null)
            {
                string info;

                info = string.Format("Во время выполнения импорта произошел сбой:\n\n{0}",
                                     e.Error.Message);

                MessageBox.Show(this,
                                info,
                                "Начальная выгрузка",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show(this,
                            "Импорт завершен.",
                            "Начальная выгрузка",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }
        #endregion
    }
}
