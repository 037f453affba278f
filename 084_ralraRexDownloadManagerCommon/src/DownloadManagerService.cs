/*
 * Runs a download-manager process that connects to an update host and is reached by other local
 * programs over .NET Remoting on a TCP channel. The constructor builds the settings, downloader,
 * remoting channel and two exchangers; Start must then be called to register the channel, publish
 * this object and start connecting. Remote callers use it to list, download, send, delete and
 * create remote files, to read and edit the connection settings, and to get two marshalled helper
 * objects: one reaches a replication web service and one reaches recipe exchange. Stop, also run
 * on disposal, undoes Start in reverse order.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Serialization;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Communication;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using WrClientLib;
using Process = System.Diagnostics.Process;

namespace ralraRex.DownloadManager.Common
{
    public class DownloadManagerService : UpdateHostClient2, IDownloadManagerUpdateHostClient2, IDownloadManagerService, IDownloadManagerCachedSettings, IDownloadManagerServiceHost
    {
        /// <summary>
        /// Wraps a web-service proxy so that a remote caller gets it by reference and every call
        /// runs inside this process, using the proxy and credentials chosen here.
        /// </summary>
        internal class LocalRepService : MarshalByRefObject, IRepService
        {
            private readonly WrClientLib.localhost.RepService _repService;

            public LocalRepService(ProxyConfig proxyConfig, string url, string user, string password)
            {
                // The timeout is in milliseconds, so 180000 allows each web call three minutes; a
                // fresh cookie container keeps session cookies for this wrapper only.
                _repService = new WrClientLib.localhost.RepService
                                  {
                                      Url = url,
                                      Credentials = new NetworkCredential(user, password),
                                      Proxy = proxyConfig.GetWebProxy(),
                                      CookieContainer = new CookieContainer(),
                                      Timeout = 180000,
                                      EnableDecompression = true
                                  };
            }

            void IRepService.LogError(string globalCode, byte[] packedData)
            { _repService.LogError(globalCode, packedData); }

            byte[] IRepService.CreateSession(WrClientLib.localhost.UserInfo user)
            { return _repService.CreateSession(user); }

            void IRepService.WriteLog(Guid sessionId, Guid tableId, string message)
            { _repService.WriteLog(sessionId, tableId, message); }

            void IRepService.DropTempTables(Guid sessionId)
            { _repService.DropTempTables(sessionId); }

            WrClientLib.localhost.DataInfo IRepService.ExportData(Guid sessionId, Guid tableId, long lastRv)
            { return _repService.ExportData(sessionId, tableId, lastRv); }

            void IRepService.SaveLastRv(Guid sessionId, Guid tableId, long lastRv)
            { _repService.SaveLastRv(sessionId, tableId, lastRv); }

            void IRepService.ImportData(Guid sessionId, Guid tableId, byte[] bytes)
            { _repService.ImportData(sessionId, tableId, bytes); }

            #region props

            /// <summary>
            /// Url, Credentials and Proxy are fixed when the object is built; their setters throw
            /// NotSupportedException, so callers can only read them.
            /// </summary>
            string IRepService.Url
            {
                get { return _repService.Url; }
                set { throw new NotSupportedException(); }
            }

            ICredentials IRepService.Credentials
            {
                get { return _repService.Credentials; }
                set { throw new NotSupportedException(); }
            }

            IWebProxy IRepService.Proxy
            {
                get { return _repService.Proxy; }
                set { throw new NotSupportedException(); }
            }

            #endregion
        }

        /// <summary>
        /// One instance is made per service and handed to every remote caller; each method reads
        /// RecipeExchange again on every call rather than caching it.
        /// </summary>
        private class LgotaRecipeServiceConnector : MarshalByRefObject, ILgotaRecipeServiceConnector
        {
            private readonly LgotaExchange _lgotaExchange;

            /// <summary>
            /// Returning null gives the object an unlimited remoting lease, so the shared connector
            /// is not disconnected however long it sits idle.
            /// </summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }

            public LgotaRecipeServiceConnector(LgotaExchange lgotaExchange)
            {
                _lgotaExchange = lgotaExchange;
            }

            /// <summary>
            /// Unlike the methods that throw, this one reports a missing exchange or one that
            /// cannot exchange as a status with the NullReference code and a message, so callers
            /// only need to check the status.
            /// </summary>
            public LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.NullReference, "Сервис недоступен");

                if (!exchange.CanExchange)
                    return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.NullReference, "Обмен рецептами не настроен");

                return exchange.QueryRecipe(seriaNumber, saleDate);
            }

            public LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    throw new Exception("Сервис недоступен");

                if (!exchange.CanExchange)
                    throw new Exception("Обмен рецептами не настроен");

                // Only ExtId, Snils, Credential and ShowExpired are sent to the exchange; the
                // patient fields in each result are filled back from this request, not from the
                // returned recipe.
                var recipes = exchange.RecipePatientRequest(new RecipeRequest2
                                                               {
                                                                   ExtId = patientParam.ExtId, 
                                                                   Snils = patientParam.Snils, 
                                                                   Credential = patientParam.Credential, 
                                                                   ShowExpired = patientParam.ShowExpired
                                                               });

                // The result has the same length and order as the returned array; for example,
                // three recipes give three LgotaRecipe objects, each with the full source recipe
                // also stored as XML in RecipeXml.
                var result = new LgotaRecipe[recipes.Length];

                for (var i = 0; i < recipes.Length; i++)
                {
                    var r = recipes[i];

                    result[i] = new LgotaRecipe
                                {
                                    Seria = r.Seria,
                                    Number = r.Number, 
                                    Fio = r.Fio,
                                    PatientExtId = patientParam.ExtId, 
                                    Snils = patientParam.Snils,
                                    Credential = patientParam.Credential,
                                    UnifyId = r.UnifyId, 
                                    UnifyName = r.UnifyName,
                                    UnifyCode = r.UnifyCode, 
                                    TradeName = r.TradeName,
                                    NonproprietaryName = r.NonproprietaryName, 
                                    Dosage = r.Dosage, 
                                    CureForm= r.CureForm,
                                    CureFormId = r.CureFormId, 
                                    Quantity = r.Quantity, 
                                    QuantityElements = r.QuantityElements,
                                    PackageSize = r.PackageSize, 
                                    Denominator = r.Denominator, 
                                    Credit = r.Credit, 
                                    IdLotGlobal = r.IdLotGlobal,

                                    IssueDate = r.IssueDate, 
                                    ExpirationDate = r.ExpirationDate, 
                                    AllowRecipeReserveMultiSupplier = r.AllowRecipeReserveMultiSupplier,
                                    AllowRecipeReserveMultiGoscontract = r.AllowRecipeReserveMultiGoscontract, 
                                    Invalid = r.Invalid, 
                                    Id = r.Id, 
                                    RecipeXml = RecipeXmlSerialize(r),
                                    Status = r.Status, 
                                    IncomeDate = r.IncomeDate,
                                    IncomeDateSpecified = r.IncomeDateSpecified, 
                                    BirthDate = r.BirthDate,
                                    IsVk = r.IsVk, 
                                    UrgencyMark = r.UrgencyMark
                                };
                }

                return result;
            }

            /// <summary>
            /// Same guards and status handling as QueryRecipe; the last argument to the exchange is
            /// passed as null.
            /// </summary>
            public LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.NullReference, "Сервис недоступен");

                if (!exchange.CanExchange)
                    return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.NullReference, "Обмен рецептами не настроен");

                return exchange.ImportWithGetRecipeStatus(seriaNumber, saleDate, null);
            }

            /// <summary>
            /// A new XmlSerializer is made on each call with a fixed default namespace, and the
            /// recipe is written to a string so it can travel inside LgotaRecipe.
            /// </summary>
            private string RecipeXmlSerialize(Recipe recipe)
            {
                using (var sw = new StringWriter())
                {
                    var serializer = new XmlSerializer(typeof(Recipe), "http://tempuri.org/");
                    serializer.Serialize(sw, recipe);
                    return sw.ToString();
                }
            } 

            /// <summary>
            /// Only a null exchange is checked here; CanExchange is not tested before the recipe is
            /// passed on.
            /// </summary>
            public void CreateRecipe(BarcodeRecipe recipe)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    throw new Exception("Сервис недоступен");

                exchange.CreateRecipe(recipe);
            }

            /// <summary>
            /// RecipeCheck, DelayRecipe and CanModifyRecipe throw an exception carrying the same
            /// messages when the exchange is missing or cannot exchange.
            /// </summary>
            public string RecipeCheck(string seriaNumber, DateTime saleDate)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    throw new Exception("Сервис недоступен");

                if (!exchange.CanExchange)
                    throw new Exception("Обмен рецептами не настроен");

                return exchange.RecipeCheck(seriaNumber, saleDate);
            }

            public void DelayRecipe(string seriaNumber, DateTime date)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    throw new Exception("Сервис недоступен");

                if (!exchange.CanExchange)
                    throw new Exception("Обмен рецептами не настроен");

                exchange.DelayRecipe(seriaNumber, date);
            }

            public bool CanModifyRecipe(string seriaNumber)
            {
                var exchange = _lgotaExchange.RecipeExchange;

                if (exchange == null)
                    throw new Exception("Сервис недоступен");

                if (!exchange.CanExchange)
                    throw new Exception("Обмен рецептами не настроен");
                
                return exchange.CanModifyRecipe(seriaNumber);
            }
        }

        private readonly ClientType2 _clientType;
        private readonly SimpleDownloader _downloader;
        private readonly LgotaRecipeServiceConnector _lgotaRecipeServiceConnector;
        /// <summary>
        /// _runningSettings reads the configuration directly and supplies the update host, port and
        /// proxy for connections, while _settings goes through _settingsCache and is what the
        /// settings properties below read and edit.
        /// </summary>
        private readonly DownloadManagerSettings _runningSettings;
        private readonly DownloadManagerSettings _settings;
        private readonly CachedAppSettings _settingsCache;
        private readonly TcpServerChannel _serviceChannel;
        private readonly LgotaExchange _lgotaExchange;
        private readonly TaltaliaStoreExchange _taltaliaStoreExchange;

        /// <summary>
        /// Joins the channel URI with the channel name, for example a channel on port 671 gives a
        /// URI ending in ":671/DownloadManagerService", which matches the name Start publishes this
        /// object under.
        /// </summary>
        public Uri ServiceUri { get { return new Uri(_serviceChannel.GetChannelUri() + "/" + _serviceChannel.ChannelName); } }

        /// <summary>
        /// The base class gets its own channel name; the server channel and the exchangers are
        /// created here but nothing is registered or started until Start.
        /// </summary>
        public DownloadManagerService(ClientType2 clientType)
            : base("DownloadManagerServiceChannel")
        {
            _clientType = clientType;

            var configAppSettings = new ConfigurationAppSettings();
            _runningSettings = new DownloadManagerSettings(configAppSettings);
            _settingsCache = new CachedAppSettings(configAppSettings);
            _settings = new DownloadManagerSettings(_settingsCache);
            _downloader = new SimpleDownloader();
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
            ConnectedChanged += OnConnectedChanged;

            // When the configured ServicePort yields 0, the remoting channel listens on 671.
            int port = Utils.GetInt(configAppSettings.GetValue("ServicePort"));
            if (port == 0) port = 671;

            var binaryProvider = new BinaryServerFormatterSinkProvider();
            // Программа настройки передаёт службе только строки, числа и перечисления, без ссылок и делегатов.
            binaryProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            // Custom errors are switched off, so remote callers receive full exception details.
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
            RemotingConfiguration.CustomErrorsEnabled(false);
            _serviceChannel = new TcpServerChannel("DownloadManagerService", port, binaryProvider);

            // Both exchangers receive this service as their host, and the recipe connector shares
            // the same LgotaExchange instance.
            _lgotaExchange = new LgotaExchange(this);
            _lgotaRecipeServiceConnector = new LgotaRecipeServiceConnector(_lgotaExchange);
            _taltaliaStoreExchange = new TaltaliaStoreExchange(this);

            // Disposing the service runs Stop, so the channel is unregistered and the connection
            // dropped.
            Disposing += OnDisposing;
        }

        private void OnDisposing(EventArgs e)
        {
            Stop();
        }

        #region sevice shedule

        private bool _stopping;

        public bool Stopping { get { return _stopping; } }

        /// <summary>
        /// The channel must be registered before Marshal publishes this object on it; auto-connect
        /// begins before the exchangers start.
        /// </summary>
        public void Start()
        {
            ChannelServices.RegisterChannel(_serviceChannel, false);
            RemotingServices.Marshal(this, "DownloadManagerService");
            BeginAutoConnect();
            _stopping = false;

            // Создадим и запустим обменники

            var deleg = new RemotingOperationDelegate(_lgotaExchange.Start);
            // Each exchanger's Start runs asynchronously through BeginInvoke, so this method
            // returns without waiting for them; OnFinishService completes each call.
            deleg.BeginInvoke(OnFinishService, null);

            var deleg2 = new RemotingOperationDelegate(_taltaliaStoreExchange.Start);
            deleg2.BeginInvoke(OnFinishService, null);
        }

        /// <summary>
        /// EndInvoke finishes the asynchronous Start and rethrows anything it threw; those
        /// exceptions are caught and discarded here.
        /// </summary>
        private void OnFinishService(IAsyncResult ar)
        {
            var deleg = (RemotingOperationDelegate) (((System.Runtime.Remoting.Messaging.AsyncResult) ar).AsyncDelegate);

            try
            {
                deleg.EndInvoke(ar);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the stopping flag first, then drops the update-host connection, withdraws the
        /// published object and unregisters the channel, in the reverse of Start's order.
        /// </summary>
        public void Stop()
        {
            _stopping = true;
            Disconnect();
            RemotingServices.Disconnect(this);
            ChannelServices.UnregisterChannel(_serviceChannel);
        }
        #endregion

        #region perform

        /// <summary>
        /// Maps the base connection flag onto ConnectionState, which raises ConnectionStateChanged
        /// only when the value really changes.
        /// </summary>
        private void OnConnectedChanged(EventArgs obj)
        { ConnectionState = Connected ? DownloadManagerConnectionState.ConnectedToService : DownloadManagerConnectionState.Disconnected; }

        /// <summary>
        /// Accepts a server certificate only when validation reported no SSL policy errors; it is
        /// attached to ServicePointManager for the whole process.
        /// </summary>
        private bool ServerCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslpolicyerrors)
        {
            return sslpolicyerrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// The update-host address is built from the running settings, not from the editable cached
        /// copy.
        /// </summary>
        protected override string ConnectUri
        {
            get { return GetUpdateHostUri(_runningSettings.UpdateHost, _runningSettings.UpdatePort); }
        }

        public event Action<EventArgs> OldVersionError;

        private void OnOldVersionError(EventArgs e)
        {
            var handle = OldVersionError;

            if (handle != null)
                handle(e);
        }

        /// <summary>
        /// The base connect is called with a timeout of 0 regardless of aSecondTimeout; after it
        /// succeeds, the running proxy settings become the default proxy for all web requests in
        /// the process.
        /// </summary>
        protected override void Connect(CancelEventArgs e, int aSecondTimeout)
        {
            try
            {
                base.Connect(e, 0);
                WebRequest.DefaultWebProxy = _runningSettings.ProxyConfig.GetWebProxy();
            }
            catch (OldVersionException)
            {
                // An outdated version raises OldVersionError and cancels the connect; every other
                // exception is ignored and leaves e.Cancel unchanged.
                OnOldVersionError(EventArgs.Empty);
                e.Cancel = true;
            }
            catch (UpdateInProgressException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each client type maps to its own updater program, and any other type throws.
        /// </summary>
        protected override string UpdaterExecutable
        {
            get
            {
                if (ClientType == ClientType2.DownloadService)
                    return "ralraRex.Updater.exe";
                if (ClientType == ClientType2.DownloadService2)
                    return "ralraRex.UpdateService.exe";
                throw new Exception("Неверный тип клиента");
            }
        }

        /// <summary>
        /// Finds this process's Windows service name by querying WMI for the service whose
        /// ProcessId equals the current process id and returning the first match; it throws when
        /// running interactively or when no service matches.
        /// </summary>
        private string GetServiceName()
        {
            if (!Environment.UserInteractive)
            {
                int processId = Process.GetCurrentProcess().Id;
                var searcher = new ManagementObjectSearcher(string.Format("SELECT * FROM Win32_Service where ProcessId = {0}", processId));
                foreach (var queryObj in searcher.Get())
                    return queryObj["Name"].ToString();
            }
            throw new Exception("Cant find Service Name");
        }

        /// <summary>
        /// For DownloadService2 running as a service, the updater is itself a Windows service named
        /// after the executable without its extension, here ralraRex.UpdateService.
        /// </summary>
        public override void StartUpdater()
        {
            if (ClientType == ClientType2.DownloadService2 && !Environment.UserInteractive)
            {
                using (var serviceController = new ServiceController(Path.GetFileNameWithoutExtension(UpdaterExecutable)))
                {
                    // Waits until the updater service is stopped, then tries to start it; an
                    // InvalidOperationException from Start sends the loop back to wait and try
                    // again, with no limit on attempts.
                    while (true)
                    {
                        if (serviceController.Status != ServiceControllerStatus.Stopped)
                            serviceController.WaitForStatus(ServiceControllerStatus.Stopped);

                        try
                        {
                            // The updater is told this process id, this service's name and the
                            // folder of this executable.
                            serviceController.Start(new[]
                                                        {
                                                            string.Format("/processId:{0}", Process.GetCurrentProcess().Id),
                                                            string.Format("/run:\"{0}\"", GetServiceName()),
                                                            string.Format("/localDir:\"{0}\"", Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName))
                                                        });
                            break;
                        }
                        catch (InvalidOperationException)
                        { }
                    }
                }
                return;
            }

            // The base updater is used for DownloadService or any interactive run; a
            // non-interactive run of any other client type starts nothing.
            if (ClientType == ClientType2.DownloadService || Environment.UserInteractive)
                base.StartUpdater();
        }

        public override ClientType2 ClientType { get { return _clientType; } }

        public string[] ListContents(string url, string mask)
        { return _downloader.ListFolderContents(url, mask); }

        /// <summary>
        /// The name must be a bare file name: "a.txt" passes, but "..\\a.txt" gives GetFileName
        /// "a.txt", which differs from the input, so it throws before anything is written.
        /// </summary>
        public Stream Download(string remoteUrl, string fileName)
        {
            if (Path.GetFileName(fileName) != fileName)
                throw new ArgumentException("Неверное имя файла", "fileName");
            var localDir = DirUtils.GetLocalDir("Downloads");
            _downloader.Download(remoteUrl, fileName, localDir);
            // The local copy is opened exclusively with DeleteOnClose, so closing the returned
            // stream removes the file from the Downloads folder.
            return new FileStream(Path.Combine(localDir, fileName), FileMode.Open, FileAccess.Read, FileShare.None, 8192, FileOptions.DeleteOnClose);
        }

        /// <summary>
        /// Writes the outgoing data into a file in the Downloads folder named by the FileName
        /// header, then sends that file and returns the downloader's result.
        /// </summary>
        private long SendBase(SendProtoBase sendProto, SendData data)
        {
            var localDir = DirUtils.GetLocalDir("Downloads");
            var fileName = data.GetHeaderValue("FileName");
            if (Path.GetFileName(fileName) != fileName)
                throw new ArgumentException("Неверное имя файла", "FileName");
            var tempFile = Path.Combine(localDir, fileName);

            const int size = 4096;
            using (var writer = new BinaryWriter(new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None, size)))
            {
                byte[] bytes;
                // Reads in 4096-byte chunks until Read returns an empty array, which marks the end
                // of the data.
                while ((bytes = data.Read(size)).Length > 0)
                {
                    writer.Write(bytes, 0, bytes.Length);
                }
            }

            // The temporary file is deleted in finally, so it is removed whether the send succeeds
            // or throws.
            try
            {
                return _downloader.Send(sendProto.RemoteUrl, tempFile);
            }
            finally
            {
                File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Builds a mail access point from the proxy's SMTP settings, taking the subject from the
        /// Subj header and the whole data as the body, which is sent as the file.
        /// </summary>
        private long SendMail(SendProtoMail mail, SendData data)
        {
            var acesp = new ACCESS_POINT();
            acesp.ActiveProtocolEnum = AccessPointProtocol.Mail;
            acesp.MAIL_FILE_AS_BODY = true;
            acesp.MAIL_SMTP_SERVER = mail.Server;
            acesp.MAIL_SMTP_SERVER_PORT = mail.Port;
            acesp.MAIL_SMTP_USER = mail.User;
            acesp.MAIL_SMTP_PASSWORD = mail.Pass;
            acesp.MAIL_TO = mail.To;
            acesp.MAIL_FROM = mail.From;
            acesp.MAIL_SUBJECT = data.GetHeaderValue("Subj");
            acesp.MAIL_BODY = data.ReadToEnd();
            
            // The value returned is the length of the body read, captured before sending.
            long result = acesp.MAIL_BODY.Length;
            var manager = new AccessPointManagerMail(acesp);
            manager.Send(string.Empty, string.Empty, false);
            return result;
        }

        /// <summary>
        /// Mail is tested first; a protocol that is neither SendProtoMail nor SendProtoBase sends
        /// nothing and returns -1.
        /// </summary>
        public long Send(ISendProto sendProto, SendData data)
        {
            if (sendProto is SendProtoMail)
                return SendMail((SendProtoMail)sendProto, data);

            if (sendProto is SendProtoBase)
                return SendBase((SendProtoBase)sendProto, data);

            return -1;
        }

        public void DeleteRemoteFile(string url, string fileName)
        { _downloader.DeleteRemoteFile(url, fileName); }

        public void CreateRemoteFolder(string url, string folderName)
        { _downloader.CreateRemoteFolder(url, folderName); }

        /// <summary>
        /// Each call builds a new wrapper that uses the proxy from the running settings, not the
        /// cached copy.
        /// </summary>
        public IRepService CreateRepService(string url, string user, string password)
        {
            return new LocalRepService(_runningSettings.ProxyConfig, url, user, password);
        }

        /// <summary>
        /// Every caller gets the same connector instance made in the constructor.
        /// </summary>
        public ILgotaRecipeServiceConnector GetLgotaRecipeServiceConnector()
        {
            return _lgotaRecipeServiceConnector;
        }

        #endregion

        #region DownloadManagerCachedSettings Members

        public event Action<EventArgs> ConnectionStateChanged;

        private void OnConnectedStateChanged(EventArgs e)
        {
            var handle = ConnectionStateChanged;

            if (handle != null)
                handle(e);
        }

        /// <summary>
        /// Starts as ConnectedToService, before any connection attempt has been made.
        /// </summary>
        private DownloadManagerConnectionState _connectionState = DownloadManagerConnectionState.ConnectedToService;

        public DownloadManagerConnectionState ConnectionState
        {
            get { return _connectionState; }
            // Assigning the current value again is ignored, so the event fires only on a real
            // change.
            set
            {
                if (_connectionState == value)
                    return;

                _connectionState = value;
                OnConnectedStateChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// These properties read and write the cached settings; changes are kept in the cache until
        /// SaveSettings stores them.
        /// </summary>
        public string UpdateHost
        {
            get { return _settings.UpdateHost; }
            set { _settings.UpdateHost = value; }
        }

        public int UpdatePort
        {
            get { return _settings.UpdatePort; }
            set { _settings.UpdatePort = value; }
        }

        public EProxyType ProxyType
        {
            get { return _settings.ProxyType; }
            set { _settings.ProxyType = value; }
        }

        public string ProxyHost
        {
            get { return _settings.ProxyHost; }
            set { _settings.ProxyHost = value; }
        }

        public int ProxyPort
        {
            get { return _settings.ProxyPort; }
            set { _settings.ProxyPort = value; }
        }

        public string ProxyUser
        {
            get { return _settings.ProxyUser; }
            set { _settings.ProxyUser = value; }
        }

        public string ProxyPass
        {
            get { return _settings.ProxyPass; }
            set { _settings.ProxyPass = value; }
        }

        public string ExcludeForUrls
        {
            get { return _settings.ExcludeForUrls; }
            set { _settings.ExcludeForUrls = value; }
        }

        public Uri FindProxy()
        {
            return _settings.FindProxy();
        }

        /// <summary>
        /// After storing the cached settings, the current connection is dropped so that it does not
        /// continue with the values in effect before the save.
        /// </summary>
        public void SaveSettings()
        {
            _settingsCache.SaveSettings();
            Disconnect();
        }

        /// <summary>
        /// Only the cache is reset; the running settings and any current connection are left as
        /// they are.
        /// </summary>
        public void ResetSettings()
        {
            _settingsCache.ResetSettings();
        }

        #endregion

        #region IDownloadManagerServiceHost Members

        /// <summary>
        /// These explicit members expose the base class's wait and connection state through the
        /// host interface.
        /// </summary>
        bool IDownloadManagerServiceHost.WaitConnect(int timeout)
        {
            return base.WaitConnect(timeout);
        }

        bool IDownloadManagerServiceHost.WaitDisconnect(int timeout)
        {
            return base.WaitDisconnect(timeout);
        }

        bool IDownloadManagerServiceHost.Connected
        {
            get { return base.Connected; }
        }

        #endregion
    }
}
