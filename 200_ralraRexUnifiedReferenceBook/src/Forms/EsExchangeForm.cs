/*
 * Runs one exchange session with the ЕС replication service from a dialog. The start button
 * launches a BackgroundWorker whose thread calls Export and then Import; each starts its own
 * ReplicationHelper and blocks on a ManualResetEvent until that helper's completion handler sets
 * it. Helper progress events keep per-item row counts in two dictionaries and send tagged text
 * through WriteLog, which updates the progress label, the log box and Logger on the UI thread.
 * Completion handlers record a DialogResult for each direction and log the session through ES_BL.
 * Those results decide whether later phases run, and the worker's outcome sets the form's result
 * and whether it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.EsReplication;
using System.Threading;
using WrClientLib;
using ralraRex.UnifiedReferenceBook.BusinessLogics;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    public partial class EsExchangeForm : Form
    {
        #region ' requisites '
        /// <summary>
        /// Only the worker setup in butExecExchangeSession_Click takes this lock.
        /// </summary>
        private readonly object m_Lock = new object();

        /// <summary>
        /// Total exported rows across all items, summed from m_ExportedItemList and passed to
        /// LogSessionExport.
        /// </summary>
        private int m_ExportedItemCount
        {
            get
            {
                return m_ExportedItemList.Select(x => x.Value).Sum();
            }
        }
        /// <summary>
        /// Total imported rows across all items, summed from m_ImportedItemList and passed to
        /// LogSessionImport.
        /// </summary>
        private int m_ImportedItemCount
        {
            get
            {
                return m_ImportedItemList.Select(x => x.Value).Sum();
            }
        }

        /// <summary>
        /// IsBusy on this worker is what FormClosing and CancelWork test to know whether a session
        /// is running.
        /// </summary>
        private readonly BackgroundWorker m_Work = new BackgroundWorker();

        /// <summary>
        /// Set by the completion handlers and waited on by Export and Import. Nothing resets them,
        /// so each releases a wait once per form instance.
        /// </summary>
        private readonly ManualResetEvent m_ExportCompletedEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent m_ImportCompletedEvent = new ManualResetEvent(false);


        /// <summary>
        /// Keyed by the helper's Description for each item, holding that item's latest row count.
        /// </summary>
        private readonly Dictionary<string, int> m_ExportedItemList = new Dictionary<string, int>();
        private readonly Dictionary<string, int> m_ImportedItemList = new Dictionary<string, int>();

        private ReplicationHelper m_ExportHelper;
        private ReplicationHelper m_ImportHelper;

        /// <summary>
        /// Filled from e.Error in the completion handler before the event is set, then rethrown on
        /// the worker thread so it reaches worker_RunWorkerCompleted as e.Error.
        /// </summary>
        private Exception m_ExportHelperException;
        private Exception m_ImportHelperException;

        /// <summary>
        /// Rows counted so far for the item currently being transferred; reset to 0 whenever a new
        /// item starts.
        /// </summary>
        private int m_ExportedRecItem = 0;
        private int m_ImportedRecItem = 0;

        private string m_ExportingItemName = String.Empty;
        private string m_ImportingItemName = String.Empty;
        /// <summary>
        /// Stays None until a phase finishes or CancelWork runs. Any value other than None or OK
        /// makes both Export and Import skip their phase.
        /// </summary>
        private DialogResult m_Export_Result = DialogResult.None;
        private DialogResult m_Import_Result = DialogResult.None;
        /// <summary>
        /// Copied into DialogResult in EsExchangeForm_FormClosed, but only if it was set.
        /// </summary>
        private DialogResult m_Form_Result = DialogResult.None;


        #endregion

        #region ' settings '
        private string m_GlobalCode
        {
            get { return EsReplicationConfiguration.ClientCode; }
        }
        private string m_ConnectionString
        {
            get { return EsReplicationConfiguration.ConnectionString; }
        }
        private string m_ReplicationService
        {
            // Trims trailing slashes before appending, so "host/es/" and "host/es" both become
            // "host/es/RepService.asmx".
            get { return string.Format("{0}/RepService.asmx", EsReplicationConfiguration.ServiceHostEs.TrimEnd('/')); }
        }
        private string m_RepCode
        {
            get { return "EF2"; }
        }

        private string m_ClientVersion
        {
            get { return EsReplicationConfiguration.ClientVersion; }
        }

        /// <summary>
        /// Maps the two checkboxes to flags: both checked gives Export | Import, neither gives
        /// None.
        /// </summary>
        public ExchangeMode ExchangeMode
        {
            get
            {
                var res = ExchangeMode.None;

                if (checkBox_Export.Checked)
                    res |= ExchangeMode.Export;
                if (checkBox_Import.Checked)
                    res |= ExchangeMode.Import;

                return res;
            }
            set
            {
                // The setter works even though ControllOnFormStarted disables the boxes, so
                // directions can only be chosen from code.
                checkBox_Export.Checked = value.HasFlag(ExchangeMode.Export);
                checkBox_Import.Checked = value.HasFlag(ExchangeMode.Import);
            }
        }

        /// <summary>
        /// When true, a successful session sets DialogResult instead of showing a message; on a
        /// form shown with ShowDialog that closes it.
        /// </summary>
        public bool CloseAfterExchange { get; set; }


        #endregion

        public EsExchangeForm()
        {
            // The controls must exist before ControllOnFormStarted sets their state.
            InitializeComponent();
            InitializeEsExchangerHelpers();

            ControllOnFormStarted();
        }
        private void InitializeEsExchangerHelpers()
        {
            // Export and import use separate helpers with identical settings. Each has its own
            // handlers, so counters and results for the two directions never mix. Each helper's
            // Service is also passed to ConfigureWebService.
            m_ExportHelper = new WrClientLib.ReplicationHelper(m_GlobalCode, m_ReplicationService, m_ConnectionString, m_RepCode, m_ClientVersion);
            m_ExportHelper.ReplicationHelperEvent += this.ExportHelper_ReplicationHelperEvent;
            m_ExportHelper.ReplicationCompleted += this.ExportHelper_ReplicationCompleted;
            EsReplicationConfiguration.ConfigureWebService(m_ExportHelper.Service);

            m_ImportHelper = new WrClientLib.ReplicationHelper(m_GlobalCode, m_ReplicationService, m_ConnectionString, m_RepCode, m_ClientVersion);
            m_ImportHelper.ReplicationHelperEvent += this.ImportHelper_ReplicationHelperEvent;
            m_ImportHelper.ReplicationCompleted += this.ImportHelper_ReplicationCompleted;
            EsReplicationConfiguration.ConfigureWebService(m_ImportHelper.Service);
        }

        #region ' controll '
        private void ControllOnFormStarted()
        {
            // Both directions are on by default. The boxes are disabled right after, so users
            // cannot untick them.
            this.ExchangeMode = ExchangeMode.Import | ExchangeMode.Export;

            checkBox_Export.Enabled = false;
            checkBox_Import.Enabled = false;

            butExecExchangeSession.Enabled = true;
            butStopExchangeSession.Enabled = false;
            butStopExchangeSession.Visible = false;

            butFormClose.Enabled = true;
        }
        /// <summary>
        /// Running state: the start and close buttons are off and the stop button is shown.
        /// </summary>
        private void ControllOnExchangeExecuted()
        {
            checkBox_Export.Enabled = false;
            checkBox_Import.Enabled = false;

            butExecExchangeSession.Enabled = false;
            butStopExchangeSession.Enabled = true;
            butStopExchangeSession.Visible = true;

            butFormClose.Enabled = false;
        }
        /// <summary>
        /// The start button is not enabled again here, so one form runs at most one session.
        /// </summary>
        private void ControllOnExchangeFinish()
        {
            checkBox_Export.Enabled = false;
            checkBox_Import.Enabled = false;

            butExecExchangeSession.Enabled = false;
            butStopExchangeSession.Enabled = false;
            butStopExchangeSession.Visible = false;

            butFormClose.Enabled = true;
        }
        #endregion

        #region ' logging '

        private void WriteLog(string format, params object[] args)
        {
            WriteLog(string.Format(format, args));
        }
        /// <summary>
        /// The handler runs synchronously here, so the caller waits for any UI update.
        /// </summary>
        private void WriteLog(string aText)
        {
            // Exceptions from the handler, including those from Invoke, are swallowed so that
            // logging never stops the exchange.
            try
            {
                this.InfoMessageEventHandlerFunc(this, new InfoMessageFromEsExchangeEventArgs(aText));

            }
            catch
            { }
        }

        #endregion

        #region ' action invoker ' 
        /// <summary>
        /// Invoke is synchronous, so a worker-thread caller waits until the UI thread has run the
        /// action.
        /// </summary>
        private void ActionInvokeExecute(Action aAction)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(aAction);
                return;
            }

            aAction();
        }
        #endregion

        #region ' event handler ' 
        private void InfoMessageEventHandlerFunc(object sender, InfoMessageFromEsExchangeEventArgs e)
        {
            // Title-type names update the label and append to the log box. A progress name only
            // updates the label. Any other name falls through to InfoMessage.
            switch (e.Name)
            {
                case "@Init":
                case "@Title":
                case "@Finaly":
                    {
                        // A blank value writes just a line break; otherwise the line reads
                        // "dd.MM.yyyy HH:mm:ss - value" followed by a line break.
                        var locInfo = (!string.IsNullOrEmpty(e.Value.Trim()))
                            ? string.Format("{0} - {1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.Value, Environment.NewLine)
                            : Environment.NewLine;
                        ActionInvokeExecute(() =>
                            {
                                this.progressLabelItem.Text = e.Value;
                                this.richTextLog.AppendText(locInfo);
                                Logger.Info(locInfo);
                            }
                        );
                        return;
                    }
                // Progress updates go only to the label and Logger, so per-batch counts do not
                // fill the log box.
                case "@ProgressLabel":
                    {
                        var locInfo = string.Format("{0}", e.Value);
                        ActionInvokeExecute(() =>
                            {
                                this.progressLabelItem.Text = e.Value;
                                Logger.Info(locInfo);
                            }
                        );
                        return;
                    }
                default:
                    break;
            }

            // For untagged messages, a non-empty InfoMessage is appended with a timestamp.
            if (!string.IsNullOrEmpty(e.InfoMessage))
            {
                var locInfo = string.Format("{0} - {1}{2}", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), e.InfoMessage, Environment.NewLine);
                ActionInvokeExecute(() =>
                    {
                        this.richTextLog.AppendText(locInfo);
                        Logger.Info(locInfo);
                    }
                );
            }
        }
        #endregion

        #region ' control action ' 
        /// <summary>
        /// Marking all three results as Cancel makes Export and Import skip any phase that has not
        /// started yet, even if the worker is idle.
        /// </summary>
        private void CancelWork()
        {
            WriteLog("@Title:Отмена задачи обмена...");
            m_Export_Result = DialogResult.Cancel;
            m_Import_Result = DialogResult.Cancel;
            m_Form_Result = DialogResult.Cancel;
            // Cancels both helpers, since only one of them is running at any moment. The worker's
            // flag then lets worker_DoWork report the session as cancelled.
            if (m_Work.IsBusy)
            {
                m_ExportHelper.Cancel();
                m_ImportHelper.Cancel();
                m_Work.CancelAsync();
            }
        }
        #endregion

        #region ' control events ' 
        private void butExecExchangeSession_Click(object sender, EventArgs e)
        {
            // If the license check fails, a warning is shown and nothing starts.
            if (!LicenseChecker.IsEnabledExchangeES(null))
            {
                MessageBox.Show(this, "Обмен с ЕС не поддерживается лицензией", "Лицензионная поддержка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                ControllOnExchangeExecuted();

                lock (m_Lock)
                {
                    m_Work.WorkerSupportsCancellation = true;
                    // Handlers are attached on every click, but the start button stays disabled
                    // afterwards, so this block runs once per form.
                    m_Work.DoWork += new DoWorkEventHandler(worker_DoWork);
                    m_Work.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    m_Work.WorkerSupportsCancellation = true;
                    m_Work.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void butStopExchangeSession_Click(object sender, EventArgs e)
        {
            CancelWork();
        }
        private void EsExchangeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a session runs the close is always refused. Answering Yes only requests
            // cancellation, and the user must close again after the worker finishes.
            if (m_Work.IsBusy)
            {
                var locRes = MessageBox.Show("Выполняется обмен с ЕС.\nОтменить выполнение?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (locRes == DialogResult.Yes)
                    CancelWork();
                e.Cancel = true;
            }
        }

        private void butFormClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void EsExchangeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Keeps DialogResult as set by the closing path unless a session or cancel recorded a
            // result.
            if (m_Form_Result != DialogResult.None)
                this.DialogResult = m_Form_Result;
        }
        #endregion

        #region ' backworker handler ' 
        /// <summary>
        /// The phases run one after the other on the worker thread. A helper error rethrown by
        /// Export or Import ends DoWork and shows up as e.Error.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Export();
            Import();

            // Sets e.Cancel only when the stop button or close dialog called CancelAsync; the
            // worker then reports Cancelled instead of success.
            if (m_Work.CancellationPending)
                e.Cancel = true;
        }
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, because RunWorkerAsync was called from the UI thread.
            this.ControllOnExchangeFinish();
            // Outcome order: a cancellation wins over an error, and only the remaining case counts
            // as success.
            if (e.Cancelled)
            {
                m_Form_Result = DialogResult.Cancel;
                MessageBox.Show(this, "Обмен был прерван.", "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e.Error != null)
            {
                m_Form_Result = DialogResult.Abort;
                var locMsg = string.Format("Во время обмена произошел сбой:\n\n{0}", e.Error.Message);
                MessageBox.Show(this, locMsg, "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                m_Form_Result = DialogResult.OK;
                if (this.CloseAfterExchange)
                {
                    this.DialogResult = m_Form_Result;
                }
                else
                {
                    MessageBox.Show(this, "Импорт завершен.", "Начальная выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region ' export ' 
        /// <summary>
        /// Inserts or overwrites the count for a key, ignoring null or empty keys. It serves both
        /// the export and the import dictionaries.
        /// </summary>
        private void UpdateValueOfImportedItemList(Dictionary<string, int> dic, string key, int value)
        {
            if (string.IsNullOrEmpty(key) == true)
                return;
            if (dic.ContainsKey(key) == true)
                dic[key] = value;
            else
                dic.Add(key, value);
        }
        private void Export()
        {
            if (checkBox_Export.Checked == false)
                return;

            // An earlier cancel or failure in either direction skips the export.
            if (m_Export_Result != DialogResult.None && m_Export_Result != DialogResult.OK)
                return;

            if (m_Import_Result != DialogResult.None && m_Import_Result != DialogResult.OK)
                return;

            WriteLog(new string('-', 100));
            WriteLog("Обмен данными: " + m_ReplicationService);
            WriteLog(new string('-', 100));

            // Starts the helper, then blocks the worker thread with no timeout until
            // ExportHelper_ReplicationCompleted sets the event.
            m_ExportHelper.StartReplicationExport();
            m_ExportCompletedEvent.WaitOne();

            if (m_ExportHelperException != null)
                throw m_ExportHelperException;

        }

        /// <summary>
        /// A non-null Description starts a new item, and the previous item's final count is logged
        /// first. Otherwise Rows is added to the current item. Example: events "A", then 10 rows,
        /// then 5 rows give A=15; a following "B" logs "Выгружено - 15" and adds B=0.
        /// </summary>
        private void ExportHelper_ReplicationHelperEvent(object sender, ReplicationHelper.ReplicationHelperEventArgs args)
        {
            if (args.Description != null)
            {
                if (!string.IsNullOrEmpty(m_ExportingItemName))
                {
                    WriteLog("@Title:Выгружено - {0}", m_ExportedRecItem);
                    UpdateValueOfImportedItemList(m_ExportedItemList, m_ExportingItemName, m_ExportedRecItem);
                }

                m_ExportedRecItem = 0;
                m_ExportingItemName = args.Description;
                WriteLog("@Title:{0}", args.Description);
                UpdateValueOfImportedItemList(m_ExportedItemList, m_ExportingItemName, m_ExportedRecItem);
            }
            else
            {
                m_ExportedRecItem += args.Rows;
                WriteLog("@ProgressLabel:{0} - {1}", m_ExportingItemName, m_ExportedRecItem);
                UpdateValueOfImportedItemList(m_ExportedItemList, m_ExportingItemName, m_ExportedRecItem);
            }
        }

        /// <summary>
        /// Flushes the last item's count before logging the outcome, so the totals passed to ES_BL
        /// include it.
        /// </summary>
        private void ExportHelper_ReplicationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(m_ExportingItemName))
            {
                WriteLog("@Title:Выгружено - {0}", m_ExportedRecItem);
                UpdateValueOfImportedItemList(this.m_ExportedItemList, m_ExportingItemName, m_ExportedRecItem);

                m_ExportedRecItem = 0;
                m_ExportingItemName = String.Empty;
            }

            if (e.Cancelled)
            {
                m_Export_Result = DialogResult.Cancel;
                WriteLog("@Title:Обмен данными остановлен...");
                // The last argument is 1 only in the error branch and 0 in the others.
                ES_BL.Instance.LogSessionExport("CANCELED", this.m_ExportedItemCount, 0);
            }
            else if (e.Error != null)
            {
                // Stored before the event is set, so Export sees it as soon as WaitOne returns.
                m_ExportHelperException = e.Error;
                m_Export_Result = DialogResult.Abort;
                WriteLog("@Title:Во время обмена данными возникла ошибка: {0}", e.Error.Message);
                ES_BL.Instance.LogSessionExport("SEND_ERR", this.m_ExportedItemCount, 1);
            }
            else
            {
                m_Export_Result = DialogResult.OK;
                WriteLog("@Title:Экспорт данных завершен успешно");
                ES_BL.Instance.LogSessionExport("SEND_OK", this.m_ExportedItemCount, 0);
            }

            // Must stay last: it releases the waiting worker thread, which then reads the fields
            // set above.
            m_ExportCompletedEvent.Set();
        }

        #endregion

        #region ' import ' 

        /// <summary>
        /// Mirrors Export. A cancelled export leaves m_Export_Result as Cancel, so the import is
        /// skipped, while a failed export has already thrown before this runs.
        /// </summary>
        private void Import()
        {
            if (checkBox_Import.Checked == false)
                return;

            if (m_Import_Result != DialogResult.None && m_Import_Result != DialogResult.OK)
                return;

            if (m_Export_Result != DialogResult.None && m_Export_Result != DialogResult.OK)
                return;
            WriteLog(new string('-', 100));
            WriteLog("Обмен данными: " + m_ReplicationService);
            WriteLog(new string('-', 100));

            // Blocks the worker thread with no timeout until ImportHelper_ReplicationCompleted
            // sets the event.
            m_ImportHelper.StartReplicationImport();
            m_ImportCompletedEvent.WaitOne();

            if (m_ImportHelperException != null)
                throw m_ImportHelperException;
        }

        /// <summary>
        /// Same item and row counting as ExportHelper_ReplicationHelperEvent, applied to the import
        /// counters and dictionary.
        /// </summary>
        private void ImportHelper_ReplicationHelperEvent(object sender, ReplicationHelper.ReplicationHelperEventArgs args)
        {
            if (args.Description != null)
            {
                if (!string.IsNullOrEmpty(m_ImportingItemName))
                {
                    WriteLog("@Title:Загружено - {0}", m_ImportedRecItem);
                    UpdateValueOfImportedItemList(m_ImportedItemList, m_ImportingItemName, m_ImportedRecItem);
                }
                m_ImportedRecItem = 0;
                m_ImportingItemName = args.Description;
                WriteLog("@Title:{0}", args.Description);
                UpdateValueOfImportedItemList(m_ImportedItemList, m_ImportingItemName, m_ImportedRecItem);
            }
            else
            {
                m_ImportedRecItem += args.Rows;
                WriteLog("@ProgressLabel:{0} - {1}", m_ImportingItemName, m_ImportedRecItem);
                UpdateValueOfImportedItemList(m_ImportedItemList, m_ImportingItemName, m_ImportedRecItem);
            }
        }

        /// <summary>
        /// Mirrors the export completion: flush the last item, record the result and log the
        /// session. Only then is the event set to release Import.
        /// </summary>
        private void ImportHelper_ReplicationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(m_ImportingItemName))
            {
                WriteLog("@Title:Загружено - {0}", m_ImportedRecItem);
                UpdateValueOfImportedItemList(m_ImportedItemList, m_ImportingItemName, m_ImportedRecItem);

                m_ImportedRecItem = 0;
                m_ImportingItemName = String.Empty;
            }

            if (e.Cancelled)
            {
                m_Import_Result = DialogResult.Cancel;
                WriteLog("@Title:Обмен данными остановлен...");
                ES_BL.Instance.LogSessionImport("CANCELED", this.m_ImportedItemCount, 0);
            }
            else if (e.Error != null)
            {
                m_ImportHelperException = e.Error;
                m_Import_Result = DialogResult.Abort;
                WriteLog("@Title:Во время обмена данными возникла ошибка: {0}", e.Error.Message);
                ES_BL.Instance.LogSessionImport("IMP_ERR", this.m_ImportedItemCount, 1);
            }
            else
            {
                m_Import_Result = DialogResult.OK;
                WriteLog("@Title:Импорт данных завершен успешно");
                ES_BL.Instance.LogSessionImport("IMP_OK", this.m_ImportedItemCount, 0);
            }

            m_ImportCompletedEvent.Set();
        }
        #endregion
    }
}
