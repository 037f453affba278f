/*
 * Runs a database collapse on a background thread from a form. InitForm stores the collapse id and
 * loads its COLLAPSE_DB record. The execute button copies the checkbox choices into
 * CollapseDbDoWorkArgs and starts a BackgroundWorker, and worker_DoWork then calls the
 * CollapseDb_BL steps in a fixed order between BeginUpdate and EndUpdate. SQL info messages from
 * those steps reach OnInfoMessage, go through InfoMessageParser, and are marshalled to the UI
 * thread to update the log, the label and the progress bar. m_Lock guards m_Work, which the UI
 * thread, the worker and the cancel helper all touch.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.CollapseDb.BusinessObjects;
using ralraRex.CollapseDb.Server;
using WfaRunCancebleSQL;
using System.ComponentModel;

namespace ralraRex.CollapseDb.Client
{
    /// <summary>
    /// Класс. форма запуска свертки
    /// </summary>
    public partial class CollapseDbProcForm : Form
    {
        /// <summary>
        /// One business-layer instance serves both InitForm on the UI thread (Load) and
        /// worker_DoWork on the background thread (every collapse step).
        /// </summary>
        private readonly CollapseDb_BL m_CollapseDbBl = new CollapseDb_BL();
        /// <summary>
        /// Serializes access to m_Work between the UI thread, the collapse worker and the
        /// short-lived cancel worker.
        /// </summary>
        private readonly object m_Lock = new object();
        /// <summary>
        /// Null while idle. It is created on the first run and set back to null in
        /// worker_RunWorkerCompleted, so the next run builds a fresh worker.
        /// </summary>
        private BackgroundWorker m_Work;
        /// <summary>
        /// Loaded in InitForm and passed unchanged to DB_CollapseReplication by the worker.
        /// </summary>
        private COLLAPSE_DB m_COLLAPSE_DB;
        private Guid m_ID_COLLAPSE_DB_GLOBAL;

        public CollapseDbProcForm()
        {
            InitializeComponent();


            m_Work = null;
        }


        /// <summary>
        /// ID_COLLAPSE_DB_GLOBAL
        /// </summary>
        public Guid ID_COLLAPSE_DB_GLOBAL
        {
            get { return m_ID_COLLAPSE_DB_GLOBAL; }
        }



        /// <param name="aID_COLLAPSE_DB_GLOBAL"></param>
        public void InitForm(Guid aID_COLLAPSE_DB_GLOBAL)
        {
            // The worker reads both values set here. Without InitForm it would run with Guid.Empty
            // and a null m_COLLAPSE_DB.
            m_ID_COLLAPSE_DB_GLOBAL = aID_COLLAPSE_DB_GLOBAL;
            m_COLLAPSE_DB = m_CollapseDbBl.Load(ID_COLLAPSE_DB_GLOBAL);
            m_Work = null;
            Object2Control();
            ControllInit();
        }

        /// <summary>
        /// Empty body, yet InitForm still calls it.
        /// </summary>
        public void Object2Control()
        {
        }

        /// <summary>
        /// Инициалиция контролов. Настройка кнопок
        /// </summary>
        public void ControllInit()
        {
            // Idle state: every option is editable, execution and Close are allowed, and cancel is
            // disabled.
            cbBackUpDb.Enabled = true;
            label1.Enabled = true;
            tbBackupPath.Enabled = true;
            butGetPath.Enabled = true;
            cbCollapseReplication.Enabled = true;
            cbRebuildIndex.Enabled = true;
            cbShrinkDb.Enabled = true;
            progressBarItem.Value = 0;


            butExecCollapseDb.Enabled = true;
            butCancelCollapseDb.Enabled = false;
            butFormClose.Enabled = true;
        }


        /// <summary>
        /// Контролы после запуска свертки
        /// </summary>
        public void ControllOnCollapseExecuted()
        {
            // Running state: everything is disabled, including Close. Closing the window is
            // refused separately by CollapseDbProcForm_FormClosing while the worker is busy.
            cbBackUpDb.Enabled = false;
            label1.Enabled = false;
            tbBackupPath.Enabled = false;
            butGetPath.Enabled = false;
            cbCollapseReplication.Enabled = false;
            cbRebuildIndex.Enabled = false;
            cbShrinkDb.Enabled = false;
            progressBarItem.Value = 0;


            butExecCollapseDb.Enabled = false;
            butCancelCollapseDb.Enabled = false;
            butFormClose.Enabled = false;
        }


        /// <summary>
        /// Контролы после окончания свертки
        /// </summary>
        public void ControllOnCollapseFinish()
        {
            // Finished state: only Close stays enabled. Calling InitForm again runs ControllInit,
            // which re-enables the options.
            cbBackUpDb.Enabled = false;
            label1.Enabled = false;
            tbBackupPath.Enabled = false;
            butGetPath.Enabled = false;
            cbCollapseReplication.Enabled = false;
            cbRebuildIndex.Enabled = false;
            cbShrinkDb.Enabled = false;
            progressBarItem.Value = 0;


            butExecCollapseDb.Enabled = false;
            butCancelCollapseDb.Enabled = false;
            butFormClose.Enabled = true;
        }


        private void butExecCollapseDb_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox and path values are copied into lWorkArgs here on the UI thread, so
                // worker_DoWork never has to read the controls.
                ControllOnCollapseExecuted();

                var lWorkArgs = new CollapseDbDoWorkArgs();
                lWorkArgs.IsBackUpDb = cbBackUpDb.Checked;
                lWorkArgs.BackupPath = tbBackupPath.Text;
                lWorkArgs.IsCollapseReplication = cbCollapseReplication.Checked;
                lWorkArgs.IsRebuildIndex = cbRebuildIndex.Checked;
                lWorkArgs.IsShrinkDb = cbShrinkDb.Checked;


                // Creating and starting the worker under m_Lock keeps FormClosing and the cancel
                // path from seeing a half-built worker.
                lock (m_Lock)
                {
                    if (m_Work == null)
                    {
                        // Handlers are attached only when the worker is created, so reusing an
                        // existing instance never subscribes them twice.
                        m_Work = new BackgroundWorker();
                        m_Work.WorkerSupportsCancellation = true;
                        m_Work.DoWork += worker_DoWork;
                        m_Work.RunWorkerCompleted += worker_RunWorkerCompleted;
                    }

                    m_Work.RunWorkerAsync(lWorkArgs);
                }
            }
            catch (Exception lEx)
            {
                // This only reports exceptions raised while starting the run. Failures inside
                // worker_DoWork arrive in worker_RunWorkerCompleted as e.Error.
                MessageBox.Show(lEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The same 14-digit yyyyMMddHHmmss stamp goes into both snapshot names, giving
                // "_TableInfo_<stamp>_Before" and "_TableInfo_<stamp>_After" as a matched pair.
                string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                var lWorkArgs = (CollapseDbDoWorkArgs)e.Argument;

                // Registers OnInfoMessage for the SQL messages. The finally block calls EndUpdate
                // even when a step throws, and the exception then reaches RunWorkerCompleted as
                // e.Error.
                m_CollapseDbBl.BeginUpdate(OnInfoMessage);


                m_CollapseDbBl.SaveTableInfo(string.Format("_TableInfo_{0}_Before", strDateTime));

                if (lWorkArgs.IsBackUpDb)
                    m_CollapseDbBl.DB_Backup(lWorkArgs.BackupPath);



                // Proc always runs. A backup, when chosen, comes before it, and replication
                // collapse, reindex and shrink follow in that order.
                m_CollapseDbBl.Proc(ID_COLLAPSE_DB_GLOBAL);

                if (lWorkArgs.IsCollapseReplication)
                    m_CollapseDbBl.DB_CollapseReplication(m_COLLAPSE_DB);

                if (lWorkArgs.IsRebuildIndex)
                    m_CollapseDbBl.DB_Reindex();

                if (lWorkArgs.IsShrinkDb)
                    m_CollapseDbBl.DB_Shrink();


                m_CollapseDbBl.SaveTableInfo(string.Format("_TableInfo_{0}_After", strDateTime));
            }
            finally
            {
                m_CollapseDbBl.EndUpdate();
            }
        }


        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Sets m_Work to null, which lets FormClosing allow the form to close again.
            ControllOnCollapseFinish();
            m_Work = null;

            // Cancellation is checked before Error, so a cancelled run shows only the warning.
            if (e.Cancelled)
            {
                MessageBox.Show("Выполнение свертки было прервано.", "Свертка БД", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }


            if (e.Error != null)
            {
                string lErrMsg = string.Format("Во время выполнения свертки произошел сбой:\n\n{0}", e.Error.Message);
                MessageBox.Show(lErrMsg, "Свертка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            MessageBox.Show("Свертка БД завершена.", "Свертка БД", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }


        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // Every SqlError in the batch goes to WriteLog, whatever its Class.
            foreach (SqlError info in e.Errors)
            {
                if (info.Class == 0) WriteLog(info.Message);
                else WriteLog(info.Message);
            }
        }

        private void WriteLog(string aLogStr)
        {
            // Hands the raw message text to InfoMessageParser, with InfoMessageEventHandlerFunc as
            // its callback.
            var lParser = new InfoMessageParser(aLogStr, InfoMessageEventHandlerFunc);
            lParser.Parse();
        }


        /// <summary>
        /// Drops UI updates once cancellation has been requested. Otherwise it runs the action on
        /// the UI thread, and from the worker the synchronous Invoke makes the worker wait until
        /// the update is done.
        /// </summary>
        private void ActionInvokeExecute(Action aAction)
        {
            bool lPending;
            lock (m_Lock)
            {
                lPending = m_Work != null && m_Work.CancellationPending;
            }


            if (lPending)
                return;

            if (InvokeRequired)
                Invoke(aAction);
            else
                aAction();
        }


        private void InfoMessageEventHandlerFunc(object sender, InfoMessageEventArgs e)
        {
            // e.Name selects the update: "@Init", "@Title" and "@Finaly" set the label and append
            // a line, "@ProgressMax" resets the bar and sets its maximum, "@Progress" moves the
            // bar, and anything else logs e.InfoMessage.
            switch (e.Name)
            {
                case "@Init":
                case "@Title":
                case "@Finaly":
                    // The timestamped line is built on the calling thread before the UI invoke, in
                    // the form "dd.MM.yyyy HH:mm:ss-<value>".
                    string _strInfo = (DateTime.Now).ToString("dd.MM.yyyy HH:mm:ss") + "-" + e.Value + Environment.NewLine;
                    ActionInvokeExecute(() =>
                        {
                            progressLabelItem.Text = e.Value;
                            richTextLog.AppendText(_strInfo);
                        });

                    break;
                case "@ProgressMax":
                    ActionInvokeExecute(() =>
                        {
                            // Resetting Value to 0 starts each new phase with an empty bar before
                            // the new maximum is applied.
                            progressBarItem.Value = 0;
                            progressBarItem.Maximum = Int32.Parse(e.Value);
                        });

                    break;
                case "@Progress":
                    ActionInvokeExecute(() =>
                        {
                            // The parsed value must lie between 0 and the maximum set by the last
                            // "@ProgressMax"; otherwise ProgressBar throws
                            // ArgumentOutOfRangeException.
                            progressBarItem.Value = Int32.Parse(e.Value);
                        });
                    break;
                default:
                    string _strInfoMessage = (DateTime.Now).ToString("dd.MM.yyyy HH:mm:ss") + "-" + e.InfoMessage + Environment.NewLine;
                    ActionInvokeExecute(() =>
                        {
                            richTextLog.AppendText(_strInfoMessage);
                        });
                    break;
            }
        }

        /// <summary>
        /// Updates the UI at once, then calls CancelAsync under m_Lock from a separate
        /// BackgroundWorker. CancelAsync only sets CancellationPending, which ActionInvokeExecute
        /// checks to stop forwarding messages.
        /// </summary>
        private void CancelBaseBackgroundWorker()
        {
            butCancelCollapseDb.Enabled = false;
            progressBarItem.Value = 0;
            progressLabelItem.Text = "Остановка задачи...";

            var lWorker = new BackgroundWorker();
            lWorker.DoWork +=
                (param0, param1) =>
                    {
                        lock (m_Lock)
                        {
                            if (m_Work != null && m_Work.IsBusy)
                                m_Work.CancelAsync();
                        }
                    };
            lWorker.RunWorkerAsync();
        }


       
        private void CollapseDbProcForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (m_Lock)
            {
                // While a run is busy, closing is cancelled and a warning is shown.
                if (m_Work != null && m_Work.IsBusy)
                {
                    MessageBox.Show("Свертка БД еще выполняется.\n\nЗакрыть форму нельзя!",
                                    "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butCancelCollapseDb_Click(object sender, EventArgs e)
        {
            CancelBaseBackgroundWorker();
        }

        private void butGetPath_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = folderBrowserDialog1.ShowDialog();
                // Any result other than OK keeps the current path text.
                if (result == DialogResult.OK)
                {
                    tbBackupPath.Text = folderBrowserDialog1.SelectedPath;
                    
                }
            }
            catch (Exception lEx)
            {
                MessageBox.Show(lEx.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
