/*
 * Runs one exchange with a replication server. It checks a code read from the database and the
 * license, builds a remote service proxy, runs an export and then an import, and finally collapses
 * goods in the local database. Each replication phase runs asynchronously, and Execute blocks on a
 * ManualResetEvent until that phase's completion handler sets it. The handlers store any error in
 * a shared field that Execute rethrows on its own thread. Progress messages from both phases and
 * from the collapse steps reach the Progress event.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using ralraRex.UpdateServer.Common;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.EsReplication;
using WrClientLib;





namespace ralraRex.UpdateServer.Tasks.EsExchangeTask
{
    class Task : ITask, IDisposable
    {
        private readonly IJobContext _context;
        private readonly TaskSettings _taskSettings;
        /// <summary>
        /// Signalled by OnExportCompleted and OnImportCompleted on success or failure, which
        /// releases the matching WaitOne in Execute.
        /// </summary>
        private readonly ManualResetEvent _exportCompletedEvent;
        private readonly ManualResetEvent _importCompletedEvent;
        /// <summary>
        /// Written on the handler's thread before the event is set and read by Execute after
        /// WaitOne returns. An export error therefore stops the run before the import starts.
        /// </summary>
        private Exception _exception;
        /// <summary>
        /// Lifetime sponsor that renews the proxy's remoting lease while it is registered, from
        /// just after proxy creation until the finally block in Execute.
        /// </summary>
        private ClientSponsor _sponsor;
        public event Action<TaskProgressEventArgs> Progress;

        public Task(IJobContext context, TaskSettings taskSettings)
        {
            _context = context;
            _taskSettings = taskSettings;
            _importCompletedEvent = new ManualResetEvent(false);
            _exportCompletedEvent = new ManualResetEvent(false);

            _sponsor = new ClientSponsor();
        }

        /// <summary>
        /// Disconnects only the sponsor object from remoting; the proxy itself is disposed at the
        /// end of Execute.
        /// </summary>
        public void Dispose()
        {
            RemotingServices.Disconnect(_sponsor);
        }

        /// <summary>
        /// Returns the database function's scalar result as text, or null when the scalar is null.
        /// Execute treats null or empty as a missing code and throws.
        /// </summary>
        private string GetGlobalCode()
        {
            object oCode = CustomDataService.ExecText("SELECT [DBO].FN_ES_CONTRACTOR_SELF()").AsScalar();
            if (oCode != null)
                return oCode.ToString();
            return null;
        }

        /// <summary>
        /// The order is validation, then export, then import, then collapse. Each phase waits for
        /// its completion event, and its stored error is rethrown here, so collapse runs only after
        /// both phases succeed.
        /// </summary>
        public void Execute()
        {
            String globalCode = GetGlobalCode();
            if (String.IsNullOrEmpty(globalCode))
                throw new AbandonedMutexException("Не задан код аптеки для обмена");

            if (!LicenseChecker.IsEnabledExchangeES())
                throw new Exception("Обмен с ЕС не поддерживается лицензией");

            string url = _taskSettings.Url;
            string userName = _taskSettings.UserName;
            string password = _taskSettings.Password;
            string connectionString = _context.Environment.UpdateServerConfig.ConnectionString;
            string clientVersionString = EsReplicationConfiguration.ClientVersion;

            DownloadManagerUpdateHostClientWrapper2 mDownloadManager = _context.ClientCollection.DownloadManager;
            if (mDownloadManager == null)
                throw new Exception("Не найден менеждер загрузок");


            var repService = mDownloadManager.CreateRepService(url, userName, password); //Создание прокси для работы с репликационным сервером
            // The cast through object compiles whatever the proxy's static type is. At run time
            // the proxy must be a MarshalByRefObject or the cast throws before the try block.
            _sponsor.Register((MarshalByRefObject)(object)repService);
            try
            {
                //Обмен исходящими данными
                var helperExport = new ReplicationHelper(globalCode, repService, connectionString, "EF2", clientVersionString);
                helperExport.ReplicationCompleted += OnExportCompleted;
                helperExport.ReplicationHelperEvent += OnExportProgress;
                helperExport.StartReplicationExport();
                // Blocks until OnExportCompleted sets the event, whether the export succeeded or
                // failed.
                _exportCompletedEvent.WaitOne();
                if (_exception != null)
                    throw _exception;

                //Обмен входящими данными
                var helperImport = new ReplicationHelper(globalCode, repService, connectionString, "EF2", clientVersionString);
                helperImport.ReplicationCompleted += OnImportCompleted;
                helperImport.ReplicationHelperEvent += OnImportProgress;
                helperImport.StartReplicationImport();
                _importCompletedEvent.WaitOne();
                if (_exception != null)
                    throw _exception;

                //Обработка полученного ответа (товары, льготы, финансирования)
                CollapseGoods(connectionString);
            }
            finally
            {
                // The proxy is disposed only when it implements IDisposable. Unregistering
                // afterwards stops the sponsor from renewing its lease.
                if (repService is IDisposable)
                    (repService as IDisposable).Dispose();
                _sponsor.Unregister((MarshalByRefObject)(object)repService);
            }
        }

        /// <summary>
        /// Runs the preparation, automatic collapse and goods-creation steps in that order and
        /// reports a message before each. Trace output written during these steps is forwarded to
        /// Progress by the listener.
        /// </summary>
        private void CollapseGoods(string connectionString)
        {
            // The listener is added for the duration of this call and removed when it ends.
            var traceListener = new EsExecTraceListener(ref Progress);
            // Trace.Listeners is process-wide, so any trace output during this call, including
            // output from other threads, is forwarded as progress.
            Trace.Listeners.Add(traceListener);
            try
            {
            var collapseBusinessLogic = new COLLAPSE_BL(connectionString);

            //Подготовка к свертке
            OnProgress(new TaskProgressEventArgs("Подготовка к свертке..."));
            collapseBusinessLogic.CollapseGoodsPrepare();

            //Свертка
            OnProgress(new TaskProgressEventArgs("Свёртка товаров..."));
            collapseBusinessLogic.CollapseGoodsAuto();

            //Создание товаров по льготам
            OnProgress(new TaskProgressEventArgs("Создание товаров..."));
            collapseBusinessLogic.AutoCreateGoodsFromEsLgota();

            //Завершен
            OnProgress(new TaskProgressEventArgs(String.Format("Свертка товаров завершена")));
            }
            finally
            {
                Trace.Listeners.Remove(traceListener);
            }
        }

        private void OnImportProgress(object sender, ReplicationHelper.ReplicationHelperEventArgs e)
        {
            LoadProgress(e.Description, e.Rows);
        }

        /// <summary>
        /// A null description produces no event.
        /// </summary>
        private void LoadProgress(string description, int rows)
        {
            if (description != null)
                OnProgress(new TaskProgressEventArgs(description));
        }

        /// <summary>
        /// The error is stored before Set, so Execute sees it once WaitOne returns. On error, no
        /// success message is sent.
        /// </summary>
        private void OnImportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _exception = e.Error;
                _importCompletedEvent.Set();
                return;
            }
            OnProgress(new TaskProgressEventArgs("Импорт завершен успешно"));
            _importCompletedEvent.Set();
        }

        private void OnExportProgress(object sender, ReplicationHelper.ReplicationHelperEventArgs e)
        {
            LoadProgress(e.Description, e.Rows);
        }

        private void OnExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _exception = e.Error;
                _exportCompletedEvent.Set();
                return;
            }
            OnProgress(new TaskProgressEventArgs("Экспорт завершен успешно"));
            _exportCompletedEvent.Set();
        }

        /// <summary>
        /// The event is copied to a local, so an unsubscribe between the null check and the call
        /// cannot make the call fail.
        /// </summary>
        private void OnProgress(TaskProgressEventArgs e)
        {
            Action<TaskProgressEventArgs> handler = Progress;
            if (handler != null)
                handler(e);
        }
    }
}
