/*
 * Hosts the update server as a .NET Remoting object and ties its parts to one NotificationService,
 * whose Notify event fans every message out to log writers, remote-control clients, update clients
 * and a progress cache. Start clears a database-lock flag, registers the TCP channel, marshals
 * this object and the service objects under fixed URIs, may launch the SkladAPI process over an
 * IPC channel, then starts the job manager and an auto-update thread. BeginProcessUpdate sets
 * _updateStarted and runs ProcessUpdate asynchronously, and EndProcessUpdate handles its failures,
 * clearing the flag on that path. Stop disconnects clients, stops jobs and unmarshals everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ralraRex.Hosts;
using ralraRex.UpdateServer.Common;
using System.IO;
using ralraRex.UpdateServer.Common.Tasks;
using ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.StockRobot;
using System.Data.Common;
using ralraRex.UpdateServer.Common.Logging;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
#pragma warning disable 612

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Сервер обновлений.
    /// </summary>
    public sealed class UpdateServer: MarshalByRefObject, IUpdateHost, IRemoteControlHost
    {
        public const string UpdateSuccessMessage = "Обновление завершено";
        public const string UpdateErrorMessage = "Обновление не было применено";
        public const string UpdateStartMessage = "Начинается обновление";
        

        public override object InitializeLifetimeService() //бесконечное время жизни MarshalByRefObject в Remoting
        {
            // With a null lease the Remoting runtime never expires this marshalled object. Under
            // the default lease it would be released after an idle period, and clients still
            // holding a proxy would then get errors.
            return null;
        }

        /// <summary>
        /// Кэш сообщений о прогрессе обновления.
        /// </summary>
        private readonly List<string> _updateProgressCache = new List<string>();

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="inProc">Обновления выполняется локально (без создания процесса службы обновлений).</param>
        public UpdateServer(bool inProc)
        {
            // Read later in ProcessUpdate, where it chooses both the updater executable and the
            // set of server update directories.
            _inProc = inProc;
            // One notification service is created first because the environment, client service,
            // job manager and several services receive it and publish through it. Every message
            // therefore reaches the same chain of handlers wired below.
            _notificationService = new NotificationService();
            _updateServerEnvironment = new UpdateServerEnvironment( _notificationService );

            var provider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
            // The Full filter level lets remote callers pass their own MarshalByRefObject
            // instances as arguments, such as the client callback objects handed to Connect. The
            // Low level refuses these.
            provider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

            // With custom errors off, remote callers receive the real exception type and message.
            // Exceptions such as OldVersionException or ClientUnavailableException thrown here
            // therefore reach clients intact.
            System.Runtime.Remoting.RemotingConfiguration.CustomErrorsMode = System.Runtime.Remoting.CustomErrorsModes.Off;
            System.Runtime.Remoting.RemotingConfiguration.CustomErrorsEnabled( false );

            // The channel is named "UpdateHost" and uses ServerPort from the server configuration.
            // The Uri property depends on this name, and Start registers the channel with
            // ChannelServices.
            _serverChannel = new System.Runtime.Remoting.Channels.Tcp.TcpServerChannel( "UpdateHost",
                _updateServerEnvironment.UpdateServerConfig.ServerPort, provider );
            _clientService = new ClientService( _notificationService );
            // Every connecting client passes through ClientValidate first. Outdated clients are
            // refused with OldVersionException, and licensed clients may have their license
            // replaced.
            _clientService.BeforeConnect += ClientValidate;
            // Changes to the client list are pushed to remote-control clients so their view of
            // connected clients stays current.
            _clientService.CollectionChanged += RemoteControlClientNotifyClientsChanged;

            // Handlers on Notify run in the order they were added. Each one checks the EventArgs
            // type it understands and ignores the rest, so one published message can be logged,
            // relayed and cached at once.
            var serverLogWriter = new ServerLogWriter();
            _notificationService.Notify += serverLogWriter.Log;
            _notificationService.Notify += RemoteControlClientNotify;
            _notificationService.Notify += SendCommandMessageToClients;
                       
            var jobLogWriter = new JobLogWriter();
            _notificationService.Notify += jobLogWriter.Log;
            // Update-progress messages go to update clients here, and UpdateProgressCache below
            // stores the same messages for polling through UpdateProgress.
            _notificationService.Notify += UpdateClientNotify;

            UpdateProgressProcessor updateLogWriter = new UpdateProgressProcessor();
            _notificationService.Notify += updateLogWriter.Log;

            _taltaliaStoreService = new TaltaliaStoreServiceImpl(_notificationService);
            _lgotaExchangeService = new LgotaExchangeServiceImpl(_notificationService);
            // The recipe service shares the live client collection rather than a copy taken now.
            _lgotaRecipeService = new LgotaRecipeServiceImpl(_clientService.ClientCollection);
            _lgotaDrugstoreService = new LgotaDrugstoreServiceImpl();
            _lgotaContractService = new LgotaContractServiceImpl();
            // Job records are kept in a "Jobs" directory under the local application directory.
            _jobStore = new JobStore( DirUtils.GetLocalDir( "Jobs" ) );
            // The job manager gets the same notification service, environment and client
            // collection, so job messages follow the same handler chain.
            _jobManager = new JobManager( _jobStore, _notificationService, _updateServerEnvironment,
                                          _clientService.ClientCollection );
            // The path is job status change, then the busy handler, then BusyStatusChanged, then
            // OnBusyStatusChanged, which broadcasts the busy state to licensed clients.
            _jobManager.JobStatusChanged += OnJobStatusChanged;

            //Обработчик события останова аккумулятора прогресса обновления.
            _notificationService.Notify += OnNotify;

            //Обработчик события записи обновление прогресса обновления в кэш
            _notificationService.Notify += UpdateProgressCache;

            _busyHandler = new BusyStatusHandler();
            _busyHandler.BusyStatusChanged += OnBusyStatusChanged;

            var errorLogger = TaskErrorLogger.Instance;
            // The error logger is a shared singleton and is subscribed last, so it sees each
            // message after all the other handlers.
            _notificationService.Notify += errorLogger.Log;
        }

        /// <summary>
        /// Обновление кэша сообщений о прогрессе обновления.
        /// </summary>
        /// <param name="e">Аргументы события - сообщение о прогрессе обновления.</param>
        private void UpdateProgressCache(EventArgs e)
        {
            // Only update-client progress messages are cached, and other notification types return
            // at once.
            UpdateClientNotifyEventArgs message = e as UpdateClientNotifyEventArgs;

            if( message == null )
            {
                return;
            }

            // Each entry carries the date prefix from NotifyUtils. This class only appends to the
            // list, so UpdateProgress returns every progress message since construction.
            _updateProgressCache.Add( NotifyUtils.GetDatedMessage( message ) );
        }

        /// <summary>
        /// Запуск сервера.
        /// </summary>
        public void Start()
        {
            #region Проверка и снятие блокировки базы данных

            try
            {
                // A previous update run may have left the database-unavailable flag set. Clearing
                // it at startup lets clients connect to the database again.
                if (GlobalFlag_BL.Instatnce.CheckLocked(GlobalFlagType.DatabaseUnavailableFlag))
                {
                    GlobalFlag_BL.Instatnce.ResetFlag(GlobalFlagType.DatabaseUnavailableFlag);
                    
                    _notificationService.AsyncNotify(new ServerNotifyEventArgs("База данных разблокирована и доступна для подключения клиентов"));
                }
            }
            catch (DbException ex)
            {
                // A database failure here is only logged. The server still starts even when the
                // database cannot be reached.
                Logger.Error(string.Format("Не удалось подключиться к базе данных для проверки и снятия блокиировки: {0}", ex));
            }

	        #endregion

            _notificationService.AsyncNotify( new ServerNotifyEventArgs( "Сервер запускается" ) );

            // The channel must be registered before Marshal so that the objects published next can
            // be reached over TCP at the configured port.
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel( _serverChannel, false );
            // This object becomes reachable at the channel URI plus "/UpdateHost", which is the
            // same value the Uri property builds.
            System.Runtime.Remoting.RemotingServices.Marshal( this, "UpdateHost" );

            // The service objects share the same TCP channel and differ only by URI, and Stop
            // disconnects each of them again.
            System.Runtime.Remoting.RemotingServices.Marshal( _taltaliaStoreService, "TaltaliaStoreService" );
            System.Runtime.Remoting.RemotingServices.Marshal( _lgotaExchangeService, "LgotaExchangeService" );
            System.Runtime.Remoting.RemotingServices.Marshal( _lgotaRecipeService, "LgotaRecipeService" );
            System.Runtime.Remoting.RemotingServices.Marshal( _lgotaDrugstoreService, "LgotaDrugstoreService" );
            System.Runtime.Remoting.RemotingServices.Marshal( _lgotaContractService, "LgotaContractService" );

            // This does nothing unless the configuration enables SkladAPI.
            StartAPIServer();

            InitRobot();

            // The job manager starts only after all remote objects are published, so jobs that
            // notify clients find the channels in place.
            _jobManager.Start();

            // A background thread queues the periodic auto-update job from here on.
            AutoUpdateThreadStart();

            _notificationService.AsyncNotify( new ServerNotifyEventArgs( "Сервер запущен" ) );
        }

        private void InitRobot()
        {
            // The timer first fires 10 seconds after Start. System.Timers.Timer repeats by
            // default, so the handler stops it explicitly once the assignment succeeds.
            var initRobotTimer = new Timer(TimeSpan.FromSeconds(10).TotalMilliseconds);
            // сработает 1 раз
            initRobotTimer.Elapsed += (o, e) =>
                {
                    try
                    {
                        // If this assignment throws, Stop is never reached and the timer fires
                        // again every 10 seconds until it succeeds. The fixed number is used as it
                        // stands.
                        RobotManager.Instance.RequesterNumber = 999;
                        initRobotTimer.Stop();
                    }
                    catch (Exception)
                    { 
                       // преднамеренный пропуск
                    }
                };
            initRobotTimer.Start();
        }

        /// <summary>
        /// Остановка сервера.
        /// </summary>
        public void Stop()
        {
            // Clients are disconnected and jobs stopped while the remote objects are still
            // marshalled. The objects and then the channels are torn down after that.
            _notificationService.AsyncNotify( new ServerNotifyEventArgs( "Сервер остановливается" ) );

            _clientService.DisconnectClients();
            _jobManager.Stop();

            System.Runtime.Remoting.RemotingServices.Disconnect( this );
            System.Runtime.Remoting.RemotingServices.Disconnect( _taltaliaStoreService );
            System.Runtime.Remoting.RemotingServices.Disconnect( _lgotaContractService );
            System.Runtime.Remoting.RemotingServices.Disconnect( _lgotaDrugstoreService );
            System.Runtime.Remoting.RemotingServices.Disconnect( _lgotaRecipeService );
            System.Runtime.Remoting.RemotingServices.Disconnect( _lgotaExchangeService );
            // The SkladAPI service and its channel exist only when StartAPIServer got past its
            // configuration checks, which is why both are checked for null.
            if( _skladAPIService != null )
            {
                System.Runtime.Remoting.RemotingServices.Disconnect( _skladAPIService );
            }
            System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel( _serverChannel );
            if( _skladAPIServiceChannel != null )
            {
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel( _skladAPIServiceChannel );
            }

            _notificationService.AsyncNotify( new ServerNotifyEventArgs( "Сервер остановлен" ) );
        }

        /// <summary>
        /// Запуск API склада
        /// </summary>
        private void StartAPIServer()
        {
            // The API starts only when RunSkladAPI is true and NoSkladApi is false, and either
            // switch alone can disable it.
            if( !_updateServerEnvironment.UpdateServerConfig.RunSkladAPI )
            {
                return;
            }
            if( _updateServerEnvironment.UpdateServerConfig.NoSkladApi )
            {
                return;
            }

            _notificationService.AsyncNotify( new ServiceNotifyEventArgs( "SkladAPI", ServiceNotifyEvent.Starting ) );

            // The channel id is the current process id formatted with "#". For example, process
            // 4312 gives "4312" and the pipe name "SkladAPIServiceChannel4312", which is unique
            // per server process and is passed to the child so it can find the pipe.
            string channelId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString( "#" );
            // The IPC channel gets its own formatter provider with the Full filter level, matching
            // the TCP channel's settings.
            var provider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
            _skladAPIServiceChannel = new System.Runtime.Remoting.Channels.Ipc.IpcServerChannel(
                "SkladAPIServiceChannel" + channelId,
                "SkladAPIServiceChannel" + channelId, provider );
            // The service object keeps a reference to this server so it can read the connection
            // string and publish notifications.
            _skladAPIService = new SkladAPIServiceImpl( this );

            // The channel is registered and the service marshalled before the child process
            // starts, so the child can connect as soon as it runs.
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel( _skladAPIServiceChannel, false );
            System.Runtime.Remoting.RemotingServices.Marshal( _skladAPIService, "SkladAPIService" );

            try
            {
                // The arguments are the channel id and SkladApiPort separated by a space, for
                // example "4312 8080". UseShellExecute is false so the executable from the local
                // directory is started directly.
                System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo(
                                                      @Path.Combine( DirUtils.LocalDir, "ralraRex.SkladAPI.exe" ),
                                                      channelId + " " +
                                                      _updateServerEnvironment.UpdateServerConfig.SkladApiPort )
                                                      {UseShellExecute = false} );
            } catch( Exception e )
            {
                // A failed launch is only reported as a service notification. The channel and
                // service stay registered, and Stop removes them later.
                _notificationService.AsyncNotify( new ServiceNotifyEventArgs( "SkladAPI", ServiceNotifyEvent.Exception,
                                                                              "Сервис не запущен. {0}", e.Message ) );
            }
        }

        #region Обработка уведомлений клиентов

        /// <summary>
        /// Событие на уведомление от сервера.
        /// </summary>
        public event Action<EventArgs> Notify;

        /// <summary>
        /// Обработчик аккумулятора уведомления.
        /// </summary>
        /// <param name="e">Уведомление.</param>
        private void OnNotify(EventArgs e)
        {
            // OnNotify is subscribed to the notification service, so local subscribers of Notify
            // receive every server message, whatever its type.
            if (Notify != null)
            {
                Notify(e);
            }
        }

        #endregion

        /// <summary>
        /// Идентификатор сервера.
        /// </summary>
        public string Id
        {
            // The server is identified by the machine name alone, so two servers on one machine
            // would share an id.
            get { return System.Environment.MachineName; }
        }

        /// <summary>
        /// ссылка.
        /// </summary>
        public string Uri
        {
            get { return _serverChannel.GetChannelUri() + "/" + _serverChannel.ChannelName; }
        }

        /// <summary>
        /// Отключение клиента.
        /// </summary>
        /// <param name="client">Клиент.</param>
        public void Disconnect(IHostClient client)
        {
            // Handles disconnects requested through the client interface, while DisconnectClient
            // below handles the wrapper objects that remote-control clients work with.
            _clientService.Disconnect( client );
        }

        /// <summary>
        /// Обработчик завершения оповещения.
        /// </summary>
        /// <param name="ar">Мониторинг для ассинхронного использования.</param>
        private void EndNotify(IAsyncResult ar)
        {
            // This is the shared callback for every BeginInvoke in this class. AsyncDelegate
            // recovers the delegate so EndInvoke can be called, which releases the call and
            // rethrows any exception from the remote client.
            Action<EventArgs> func = (Action<EventArgs>)( (System.Runtime.Remoting.Messaging.AsyncResult)ar ).AsyncDelegate;

            try
            {
                func.EndInvoke( ar );
            }
            catch( Exception e )
            {
                // A failed client call, such as one to a client that went away, becomes a server
                // exception notification instead of being lost on the thread pool.
                _notificationService.AsyncNotify( new ServerNotifyEventArgs( ServerNotifyEvent.Exception, "{0}", e.Message ) );
            }
        }

        /// <summary>
        /// Отправка уведомлений клиентам.
        /// </summary>
        /// <param name="e">Уведомление.</param>
        public void SendCommandMessageToClients(EventArgs e)
        {
            // Only ServerCommandEventArgs are handled. Update-plan errors and administrator
            // notifications go to UpdateInformer, and everything else goes to licensed update
            // clients.
            var message = e as ServerCommandEventArgs;
            if (message == null)
                return;

            if (e is ServerCommandNotifyUpdatePlanError)
            {
                var errArgs = e as ServerCommandNotifyUpdatePlanError;
                UpdateInformer.Instance.Send(errArgs);
            }
            else if (e is ServerCommandNotifyAdministratorEventArgs)
            {
                var adminArgs = e as ServerCommandNotifyAdministratorEventArgs;
                UpdateInformer.Instance.Send(adminArgs);
            }
            else
            {
                // ToArray takes a snapshot, so clients connecting or leaving during the loop
                // cannot break the enumeration.
                foreach (HostClientWrapper client in _clientService.ClientCollection.ToArray())
                {
                    if (client is LicensedUpdateHostClientWrapper2)
                    {
                        var wrapper = client as LicensedUpdateHostClientWrapper2;

                        string objType = string.Empty;
                        string strDebug = string.Empty;
                        var dictionary = new Dictionary<string, int>();
                        // Each client is called synchronously, unlike the other broadcast methods,
                        // so a slow client delays the clients after it. A failure is logged and
                        // the loop moves on to the next client.
                        try
                        {
                            objType = wrapper.ClientType.ToString();
                            if (!dictionary.ContainsKey(objType))
                            {
                                dictionary.Add(objType, 1);
                            }
                            else
                            {
                                dictionary[objType] = dictionary[objType] + 1;
                            }

                            // strDebug labels the two log lines with the client type so a send can
                            // be matched with its result.
                            strDebug = string.Format("{0}{1}", objType, dictionary[objType]);
                            Logger.Info(string.Format("Отправка уведомления {0}", strDebug));
                            wrapper.ServerMessage(e);
                            Logger.Info(string.Format("Уведомление успешно отправлено {0}", strDebug));
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(string.Format("Не удалось отправить уведомление об отключении клиету {0}. Подробности: {1}", strDebug, ex));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Отправляет клиентам RemoteControl уведомляет о состоянии сервера.
        /// </summary>
        /// <param name="e">Уведомление.</param>
        public void RemoteControlClientNotify(EventArgs e)
        {
            // Four notification types reach remote-control clients: server, job, service and
            // update notifications. Any other message returns without touching the client list.
            var message = e as ServerNotifyEventArgs;
            var jobMessage = e as JobNotifyEventArgs;
            var serviceMessage = e as ServiceNotifyEventArgs;
            var updateMessage = e as UpdateNotifyEventArgs;

            if (message == null && jobMessage == null && serviceMessage == null && updateMessage == null)
            {
                return;
            }

            foreach (HostClientWrapper client in _clientService.ClientCollection.ToArray())
            {
                if (client is RemoteControlHostClientWrapper)
                {
                    var wrapper = (RemoteControlHostClientWrapper)client;
                    Action<EventArgs> notify = wrapper.RemoteControlClientNotify;
                    // BeginInvoke sends each message on a thread-pool thread, so the notifying
                    // thread is never blocked by a remote client, and EndNotify collects any
                    // errors.
                    notify.BeginInvoke( e, EndNotify, null );
                }
            }
        }

        /// <summary>
        /// Отправляет клиентам обновления уведомления о прогрессе обновления.
        /// </summary>
        /// <param name="e">Уведомление.</param>
        public void UpdateClientNotify(EventArgs e)
        {
            // Only UpdateClientNotifyEventArgs are relayed here. Any event type not listed in the
            // switch keeps the InProgress state.
            var message = e as UpdateClientNotifyEventArgs;
            if (message == null)
            {
                return;
            }

            UpdateProgressState state = UpdateProgressState.InProgress;
            switch (message.EventType)
            {
                case UpdateNotifyEvent.UpdateSuccessEnded:
                    state = UpdateProgressState.CompleteWithError;
                    break;
                case UpdateNotifyEvent.UpdateProblemOccured:
                    state = UpdateProgressState.CompleteWithError;
                    break;
                case UpdateNotifyEvent.UpdateErrorEnded:
                    state = UpdateProgressState.CompleteWithError;
                    break;
                case UpdateNotifyEvent.UpdateStatusNotify:
                    state = UpdateProgressState.InProgress;
                    break;
                case UpdateNotifyEvent.UpdateStarted:
                    state = UpdateProgressState.Complete;
                    break;
            }

            // The dated text and state are built once and shared by all old-style clients in the
            // loop.
            var progress = new UpdateProgressArgs(NotifyUtils.GetDatedMessage(message), state);
            foreach (HostClientWrapper client in _clientService.ClientCollection.ToArray())
            {
                var oldClient = client as UpdateClientWrapper;
                var newClient = client as UpdateHostClientWrapper2;
                // Old-style clients get the converted UpdateProgressArgs, while new-style clients
                // get the original message. Remote-control wrappers are skipped even if they
                // derive from one of these types.
                if (oldClient != null || newClient != null)
                {
                    if (!(client is RemoteControlHostClientWrapper))
                    {
                        // The checks are separate rather than else-if, so a wrapper of both types
                        // would receive both forms of the message.
                        if (oldClient != null)
                        {
                            Action<EventArgs> notify = oldClient.ServerMessage;
                            notify.BeginInvoke(progress, EndNotify, null);
                        }

                        if (newClient != null)
                        {
                            Action<EventArgs> notify = newClient.ServerMessage;
                            notify.BeginInvoke( message, EndNotify, null );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Отправляет клиентам RemoteControl об изменениях в списке клиентов.
        /// </summary>
        /// <param name="e">Уведомление.</param>
        public void RemoteControlClientNotifyClientsChanged(EventArgs e)
        {
            // The change event is forwarded unchanged to every remote-control client,
            // asynchronously, with EndNotify handling errors.
            foreach (HostClientWrapper client in _clientService.ClientCollection.ToArray())
            {
                if (client is RemoteControlHostClientWrapper)
                {
                    var wrapper = (RemoteControlHostClientWrapper)client;
                    Action<EventArgs> notify = wrapper.ClientsChanged;
                    notify.BeginInvoke(e, EndNotify, null);
                }
            }
        }

        #region Клиент-серверные функции

        /// <summary>
        /// Проверка связи.
        /// </summary>
        /// <returns>Ответ сервера: "PONG!!!".</returns>
        [Obsolete]
        public string Ping()
        {
            return "PONG!!!";
        }

        /// <summary>
        /// Проверка связи с клиентом.
        /// </summary>
        /// <param name="client">Клиент.</param>
        public void CheckConnection(IHostClient client)
        {
            // Callers learn that the server no longer holds their connection through the exception
            // rather than a return value.
            if (!_clientService.ClientCollection.Contains(client))
            {
                throw new ClientUnavailableException();
            }
        }

        /// <summary>
        /// Получение списка файлов обновления.
        /// </summary>
        /// <param name="clientVersion">Версия клиента.</param>
        /// <param name="clientType">Тип клиента.</param>
        /// <returns>Список файлов обновления.</returns>
        private string[] GetUpdateFiles(VersionFile clientVersion, ClientType2 clientType)
        {
            _notificationService.AsyncNotify( new ServerNotifyEventArgs("Начинается формирование списка обновлений для клиента") );

            // The diff compares the server's VersionFile with the client's. Archives are then
            // looked up under the prepared updates directory, in the update directories for that
            // client type.
            VersionFileDiff diff = VersionFileDiff.CreateFrom(_updateServerEnvironment.VersionFile, clientVersion);
            var source = new UpdateFilesSource(diff, Environment.UpdateServerConfig.PreparedUpdatesDir,
                                               ClientType2ToUpdateDir.GetUpdateDirs(clientType));
            string[] updateFiles = source.GetUpdateFiles();

            _notificationService.AsyncNotify( new ServerNotifyEventArgs("Список обновлений для клиента сформирован.") );
            return updateFiles;
        }

        /// <summary>
        /// Получение списка файлов обновления.
        /// </summary>
        /// <param name="client">Клиент.</param>
        /// <returns>Список файлов обновления.</returns>
        public string[] GetUpdateFiles(IUpdateHostClient client)
        {
            // The wrapper created for an IUpdateHostClient is cast to UpdateClientWrapper. If
            // Create returns another type, the InvalidCastException goes back to the remote
            // caller.
            var wrapper = (UpdateClientWrapper)HostClientWrapper.Create(client);
            // An old-style client reports only a version number, so its VersionFile is built from
            // that number's text with an empty patch list.
            var version = new VersionFile(new DatedVersionNumber2(new VersionNumber2(wrapper.GetVersion().ToString())),
                                          new DatedVersionNumber2[0]);
            var clientType = ClientTypeToClientType2.GetClientType( wrapper.GetClientType() );

            return GetUpdateFiles(version, clientType);
        }

        /// <summary>
        /// Получение списка файлов обновления.
        /// </summary>
        /// <param name="client">Клиент.</param>
        /// <returns>Список файлов обновления.</returns>
        public string[] GetUpdateFiles2(IUpdateHostClient2 client)
        {
            var wrapper = (UpdateHostClientWrapper2)HostClientWrapper.Create(client);
            // New-style clients supply a full VersionFile themselves, so no conversion is needed.
            return GetUpdateFiles(client.Version, wrapper.ClientType);
        }

        /// <summary>
        /// Получение прогресса обновления.
        /// </summary>
        /// <returns>Прогресс обновления.</returns>
        public string[] UpdateProgress()
        {
            // A copy is returned, so callers never see later appends made while they read it.
            return _updateProgressCache.ToArray();
        }

        /// <summary>
        /// Подключение клиента.
        /// </summary>
        /// <param name="client">Клиент.</param>
        public void Connect(IHostClient client)
        {
            // Validation is wired to BeforeConnect in the constructor and runs inside the client
            // service, so validation exceptions surface to this caller.
            _clientService.Connect(client);
        }

        /// <summary>
        /// Проверка клиента.
        /// </summary>
        /// <param name="client">Клиент.</param>
        private void UpdateHostClientWrapperValidate(HostClientWrapper client)
        {
            // Any client using the old wrapper type is refused, whatever version it reports.
            if (!(client is UpdateClientWrapper))
                return;

            throw new OldVersionException();
        }

        private void OnJobStatusChanged(object sender, JobStatusChangedEventArgs args)
        {
            // The busy handler turns job status changes into a busy state, which
            // OnBusyStatusChanged broadcasts.
            _busyHandler.ChangeJobStatus(args);
        }

        /// <summary>
        /// Проверка клиента.
        /// </summary>
        /// <param name="client">Клиент.</param>
        private void UpdateHostClientWrapper2Validate(HostClientWrapper client)
        {
            var wrapper = client as UpdateHostClientWrapper2;
            if ( wrapper != null )
            {
                // A new-style client is accepted only when the diff against the server's
                // VersionFile holds no Version and zero Patches. Otherwise it is refused with
                // OldVersionException.
                VersionFileDiff diff = VersionFileDiff.CreateFrom( _updateServerEnvironment.VersionFile,
                                                                           wrapper.Version );
                if( diff.Version != null || diff.Patches.Length > 0 )
                {
                    throw new OldVersionException();
                }
            }

            // This is checked separately from the version test, so a licensed client has already
            // passed that test before its license is compared.
            var licensedWrapper = client as LicensedUpdateHostClientWrapper2;
            if( licensedWrapper != null )
            {
                License serverLicense = LicenseChecker.License;
                // Only the file name part of the license path is sent, and an empty string is used
                // when no license file name is set.
                string licenseFile = Path.GetFileName(LicenseChecker.LicenseFileName ?? string.Empty);
                if( !LicenseChanged(serverLicense, licensedWrapper) )
                    return;

                // The server's license replaces the client's only when LicenseChanged reports a
                // difference.
                licensedWrapper.ReplaceLicense(licenseFile, serverLicense);
            }
        }

        /// <summary>
        /// Проверка клиента.
        /// </summary>
        /// <param name="client">Клиент.</param>
        private void ClientValidate(HostClientWrapper client)
        {
            // The old-wrapper check runs first, so an old client is refused before any version or
            // license work is done.
            UpdateHostClientWrapperValidate(client);
            UpdateHostClientWrapper2Validate(client);
        }

        /// <summary>
        /// Изменилась ли лицензия
        /// </summary>
        /// <param name="serverLicense">License от сервера</param>
        /// <param name="client">Клиент</param>
        private bool LicenseChanged( License serverLicense, LicensedUpdateHostClientWrapper2 client )
        {
            // Without a server license nothing is pushed, so clients keep whatever license they
            // hold.
            if( serverLicense == null )
            {
                return false;
            }

            License clientLicense = client.License;
            // A client with no license, or with a license number different from the server's,
            // counts as changed. For example, numbers 12 and 15 give true.
            return clientLicense == null || clientLicense.LicenseNumber != serverLicense.LicenseNumber;
        }

        #endregion

        private void OnBusyStatusChanged(object sender, BusyStatusEventArgs args)
        {
            // The busy state is passed straight to SendCommandMessageToClients rather than through
            // the notification service, so log writers do not see it.
            SendCommandMessageToClients( new ServerBusyStatusChangedEventArgs( args.BusyStatus ) );
        }

        /// <summary>
        /// Лицензия
        /// </summary>
        public License ServerLicense
        {
            // This reads the process-wide LicenseChecker value on each access instead of storing a
            // copy.
            get { return LicenseChecker.License; }
        }

        #region IRemoteControlHost

        /// <summary>
        /// Доступ к окружению сервера.
        /// </summary>
        public IUpdateServerEnvironment Environment
        {
            get { return _updateServerEnvironment; }
        }

        /// <summary>
        /// Признак обновления.
        /// </summary>
        public bool IsUpdating
        {
            // The flag is set in BeginProcessUpdate and cleared in EndProcessUpdate after a failed
            // update.
            get { return _updateStarted; }
        }

        /// <summary>
        /// Получение списка подключенных клиентов.
        /// </summary>
        public IHostClientCollection ClientCollection
        {
            // This exposes the live collection owned by the client service, not a snapshot.
            get { return _clientService.ClientCollection; }
        }

        /// <summary>
        /// Отключение клиента.
        /// </summary>
        /// <param name="wrapper">Дескриптов подключенного клиента.</param>
        public void DisconnectClient(HostClientWrapper wrapper)
        {
            _clientService.DisconnectClient( wrapper );
        }

        /// <summary>
        /// Получение информации о доступных обновлениях.
        /// </summary>
        /// <returns>Информация о доступных обновлениях.</returns>
        public UpdateDescription GetNewUpdates()
        {
            string[] preparedUpdateDirs;
            try
            {
                // A locked directory means prepared updates are still being written, so null is
                // returned instead of a partial list.
                if( DirUtils.IsLockedDir( Environment.UpdateServerConfig.PreparedUpdatesDir ) )
                {
                    return null;
                }
                preparedUpdateDirs = Directory.GetDirectories( Environment.UpdateServerConfig.PreparedUpdatesDir, "*.*",
                                                               SearchOption.TopDirectoryOnly );
            }
            catch (Exception e)
            {
                // Any error while listing directories is reported as a notification and turned
                // into null. BeginProcessUpdate treats null as no updates.
                _notificationService.AsyncNotify(new ServerNotifyEventArgs(ServerNotifyEvent.Exception, "Ошибка при получении списка обновлений: {0}", e.Message));
                return null;
            }
            VersionFile currentVersion = Environment.VersionFile;
            // Directory names are parsed into VersionedPath entries carrying a version and a type.
            var updatePaths = VersionedPath.ConvertAny( preparedUpdateDirs, VersionedPathEntry.Dir );
            var updatePathToVersionFileMap = new Dictionary<VersionedPath, DatedVersionNumber2>();
            foreach( VersionedPath updatePath in updatePaths )
            {
                // Only directories strictly older than the current server version are skipped, so
                // directories at the current version are still read.
                if( updatePath.Version < currentVersion.Version.VersionNumber )
                {
                    continue;
                }
                // The version file inside each directory supplies the dated version used as the
                // value in the map.
                KeyValuePair<DatedVersionNumber2, VersionedPathType> readVersion = VersionFileStore.ReadUpdateVersionFileFromDir( updatePath.Path );
                updatePathToVersionFileMap.Add( updatePath, readVersion.Key );
            }
            DependencyFile dependencyFile = Environment.DependencyFile;
            // The update diff is built from the available directories, the current version and the
            // dependency file.
            var updateDiff = VersionFileDiff.CreateFrom( updatePathToVersionFileMap, currentVersion, dependencyFile );

            VersionFile dbVersion;
            try
            {
                // A failure to read the database version also yields null after a notification.
                dbVersion = Environment.DbVersion;
            }
            catch (Exception e)
            {
                _notificationService.AsyncNotify( new ServerNotifyEventArgs( ServerNotifyEvent.Exception, "Ошибка при получении версии БД: {0}", e.Message ) );
                return null;
            }
            // This second diff covers the gap between the server's files and the database. Merge
            // combines it with the update diff into one plan.
            var dbVersionUpdateDiff = VersionFileDiff.CreateFrom( currentVersion, dbVersion );

            VersionFileDiff diff = VersionFileDiff.Merge( dbVersionUpdateDiff, updateDiff );

            var store = new ChangesStore( Environment.UpdateServerConfig.PreparedUpdatesDir );
            // The change description text for the merged diff is read from the prepared updates
            // directory.
            string changes = store.Get( diff );
            return new UpdateDescription(diff, changes);
        }

        /// <summary>
        /// Признак запущенного процесса обновления.
        /// </summary>
        private bool _updateStarted;

        /// <summary>
        /// Запуск процесса обновления.
        /// </summary>
        /// <param name="diff">Разница версий.</param>
        public void BeginProcessUpdate(VersionFileDiff diff)
        {
            // A call made while an update is under way returns silently, so only one ProcessUpdate
            // runs at a time through this method.
            if( _updateStarted )
            {
                return;
            }

            _updateStarted = true;
            Action<VersionFileDiff> func = ProcessUpdate;
            // ProcessUpdate runs on a thread-pool thread, and EndProcessUpdate runs when it
            // finishes, where its exceptions are handled.
            func.BeginInvoke(diff, EndProcessUpdate, null);
        }

        /// <summary>
        /// Запуск процесса обновления.
        /// </summary>
        public void BeginProcessUpdate()
        {
            UpdateDescription description = GetNewUpdates();
            if( description == null || description.IsEmpty )
            {
                // A missing or empty description raises an ApplicationException with a "no updates
                // found" message, and no update is started.
                throw new ApplicationException( "Обновления не найдены." );
            }
            BeginProcessUpdate( description.Diff );
        }

        /// <summary>
        /// процесс обновления.
        /// </summary>
        /// <param name="diff">Разница версий.</param>
        private void ProcessUpdate( VersionFileDiff diff )
        {
            const int LOCK_DB_TIMEOUT_MINS = 150; //в минутах
            const int DISCONECT_CLIENT_TIMEOUT_MINS = 10;
            // 150 plus 10 gives 160 minutes, the lock duration passed to the database-unavailable
            // flag.
            const int LOCK_DB_TIMEOUT_TASKMINS = LOCK_DB_TIMEOUT_MINS + DISCONECT_CLIENT_TIMEOUT_MINS;

            _notificationService.AsyncNotify(new UpdateClientNotifyEventArgs(UpdateNotifyEvent.UpdateStarted));

           
            // Each wait handle is paired with the exception to throw if that handle is not
            // signalled in time.
            var handles = new Dictionary<System.Threading.WaitHandle, Exception>();

            if( DirUtils.IsLockedDir( Environment.UpdateServerConfig.PreparedUpdatesDir ) )
            {
                // Thrown before any client is disconnected, so nothing needs undoing.
                // EndProcessUpdate still runs its failure path.
                throw new ApplicationException( "Файлы обновлений еще не сформированы" );
            }

            _notificationService.AsyncNotify(new UpdateNotifyEventArgs(UpdateNotifyEvent.UpdateStatusNotify, "Ожидание отключения клиентов..."));
            // Clients are asked to disconnect, and the returned handle is signalled once they have
            // gone.
            handles.Add(_clientService.DisconnectClientsSafe(), new ApplicationException("Перед применением обновления все клиенты должны быть отключены."));
            _notificationService.AsyncNotify(new UpdateNotifyEventArgs(UpdateNotifyEvent.UpdateStatusNotify, "Ожидание завершения задач..."));
            // Stopping the job manager returns a handle that is signalled when running jobs have
            // finished.
            handles.Add(_jobManager.Stop(), new ApplicationException("Сервер занят.\r\nДождитесь завершения задач и повторите попытку."));

            // The first wait covers both handles together for 60000 times 10 milliseconds, which
            // is 600000 ms or 10 minutes.
            if (!System.Threading.WaitHandle.WaitAll(handles.Keys.ToArray(), 60000 * DISCONECT_CLIENT_TIMEOUT_MINS)) // 10 мин на ожидание закрытия сессий у клиентов + ожидание закрытия задач
            {
                foreach( System.Threading.ManualResetEvent handle in handles.Keys )
                {
                    // After a timeout each handle gets 10 more seconds. The first one still
                    // unsignalled throws its paired exception, which names whether clients or jobs
                    // were the blocker.
                    if( !handle.WaitOne( 10000 ) )
                    {
                        throw handles[handle];
                    }
                }
            }
            
            try
            {
                // The database is marked unavailable for at most 160 minutes. If the database
                // cannot be reached, this is only logged and the update continues without the
                // lock.
                GlobalFlag_BL.Instatnce.SetFlag(GlobalFlagType.DatabaseUnavailableFlag, LOCK_DB_TIMEOUT_TASKMINS);
                _notificationService.AsyncNotify(new UpdateNotifyEventArgs(UpdateNotifyEvent.UpdateStatusNotify,
                    "База данных заблокирована для подключения до завершения обновления (не более чем на {0} минут)",
                    LOCK_DB_TIMEOUT_TASKMINS));
            }
            catch (DbException ex)
            {
                Logger.Error(string.Format("Не удалось подключиться к базе данных для установки флага блокировки: {0}", ex));
            }

            _notificationService.AsyncNotify(new UpdateNotifyEventArgs(UpdateNotifyEvent.UpdateStatusNotify, "Подготовка обновлений..."));
            // The server's own update directories depend on _inProc and the environment, unlike
            // the per-client lists in GetUpdateFiles.
            var source = new UpdateFilesSource(diff, Environment.UpdateServerConfig.PreparedUpdatesDir,
                                               ClientType2ToUpdateDir.GetServerUpdateDirs(_inProc, Environment));
            string updaterName;
            // In-process mode uses the updater executable, and otherwise the update service
            // executable is used.
            if (_inProc)
            {
                updaterName = "ralraRex.Updater.exe";
            }
            else
            {
                updaterName = "ralraRex.UpdateService.exe";
            }

            var updater = new ClientUpdater2(source, updaterName);
            // Updater progress text is republished as update status, so it lands in the progress
            // cache and reaches update clients.
            updater.Progress +=
                s => //Уведомляем клиентов о прогрессе загрузки обновлений в Инкубаторе и текущем процессе загрузки обновлений
                    _notificationService.AsyncNotify(new UpdateClientNotifyEventArgs(UpdateNotifyEvent.UpdateStatusNotify, s));

            updater.Prepare();

            throw new OldVersionException();
        }

        /// <summary>
        /// Событие на ошибку устаревшей версии.
        /// </summary>
        public event Action<EventArgs> OldVersionError;

        /// <summary>
        /// Обработчик события на ошибку устаревшей версии.
        /// </summary>
        private void OnOldVersionError(EventArgs e)
        {
            // Raised from EndProcessUpdate when ProcessUpdate ends with OldVersionException.
            if (OldVersionError != null)
            {
                OldVersionError(e);
            }
        }

        /// <summary>
        /// Обработчик концы запуска процесса обновления.
        /// </summary>
        /// <param name="ar">Объект для синхронизации работы нескольких в ассинхронной парадигме.</param>
        private void EndProcessUpdate(IAsyncResult ar)
        {
            // AsyncDelegate gives back the ProcessUpdate delegate so EndInvoke can rethrow
            // whatever ProcessUpdate threw.
            Action<VersionFileDiff> func = (Action<VersionFileDiff>)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;

            try
            {
                func.EndInvoke( ar );
            }
            catch( OldVersionException )
            {
                // OldVersionException only raises OldVersionError, and none of the recovery steps
                // below run for it.
                OnOldVersionError( EventArgs.Empty );
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex);

                try
                {
                    // A failure to send the error report is logged and does not stop the recovery
                    // that follows.
                    UpdateInformer.Instance.Send(ex);
                }
                catch (Exception e)
                {
                    Logger.ErrorException(e);
                }

                try
                {
                    // The database flag is cleared so clients can use the database again after the
                    // failed update.
                    GlobalFlag_BL.Instatnce.ResetFlag(GlobalFlagType.DatabaseUnavailableFlag);
                }
                catch (DbException exception)
                {
                    Logger.Error(string.Format("Не удалось подключиться к базе данных для снятия блокиировки: {0}", exception));
                }

                _clientService.Reset();
                // The failure is recorded in the update plan, and RegisterUpdatePlanError returns
                // quietly when no plan entry can be loaded.
                RegisterUpdatePlanError(ex);
                _notificationService.AsyncNotify(new UpdateClientNotifyEventArgs(UpdateNotifyEvent.UpdateProblemOccured, ex.Message));

                // WaitStopped with -1 waits without a timeout, so a job that never ends blocks
                // this callback thread.
                if (_jobManager.Status == JobManagerStatus.Stopping)
                {
                    _jobManager.WaitStopped(-1);
                }

                // The job manager is restarted only if it reached Stopped, which also covers a
                // failure that happened before it was ever asked to stop.
                if (_jobManager.Status == JobManagerStatus.Stopped)
                {
                    _jobManager.Start();
                }

                // The flag is cleared before the final notification, so a client reacting to
                // UpdateErrorEnded can start a new update at once.
                _updateStarted = false;
                _notificationService.AsyncNotify(new UpdateClientNotifyEventArgs(UpdateNotifyEvent.UpdateErrorEnded, ex.Message));
            }
        }

        /// <summary>
        /// Регистрация ошибки в плане обновления.
        /// </summary>
        /// <param name="ex">Информация об ошибке.</param>
        private void RegisterUpdatePlanError(Exception ex)
        {
            ralraRex.CommonEx.UpdatePlan.UpdatePlanContractor updatePlanContractor = null;
            string exception = string.Empty;
            try
            {
                // A database error while loading the contractor is only logged, and the null
                // result ends the method.
                updatePlanContractor = UpdatePlanContractor_BL.Instance.LoadUpdatedContractorSelf();
            }
            catch (DbException e)
            {
                Logger.Error(string.Format("Не удалось получить информацию о плане обновления: {0}", e));
            }

            if (updatePlanContractor == null)
            {
                return;
            }

            // ApplicationException messages are written alone because they are the texts this
            // class throws itself. Other exceptions are stored in full with their stack trace.
            if ( ex is ApplicationException )
            {
                exception = ex.Message;
            } 
            else
            {
                exception = ex.ToString();
            }
            UpdatePlanContractor_BL.Instance.AddUpdateStatus(updatePlanContractor, UpdateStatusType.Unsuccessed, UpdateStepType.UpdateHostService, exception);
        }

        /// <summary>
        /// Принудительная установка версии сервера.
        /// </summary>
        /// <param name="versionFile">Версия сервера.</param>
        public void ResetVersion(VersionFile versionFile)
        {
            // Always throws, so no remote caller can force a server version.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Посылка сообщения клиенту.
        /// </summary>
        /// <param name="wrapper">Обертка клиента.</param>
        /// <param name="e">Сообщение.</param>
        public void SendMessage(HostClientWrapper wrapper, CustomMessageArgs e)
        {
            var oldClient = wrapper as UpdateClientWrapper;
            var newClient = wrapper as UpdateHostClientWrapper2;

            // Only update clients receive custom messages, and other wrapper types return without
            // action.
            if (oldClient == null && newClient == null)
            {
                return;
            }

            // Remote-control wrappers are excluded even when they derive from an update-client
            // type.
            if (wrapper is RemoteControlHostClientWrapper)
            {
                return;
            }

            // Unlike UpdateClientNotify, both old and new clients receive the message object
            // unchanged.
            if (oldClient != null) 
            {
                Action<EventArgs> notify = oldClient.ServerMessage;
                notify.BeginInvoke(e, this.EndNotify, null);
            }

            if (newClient != null)
            {
                Action<EventArgs> notify = newClient.ServerMessage;
                notify.BeginInvoke(e, this.EndNotify, null);
            }
        }

        public IJobStore JobStore
        {
            get { return _jobStore; }
        }

        public bool QueueJob(Job job)
        {
            // The job manager's answer is returned as is, so callers learn whether the job was
            // accepted.
            return _jobManager.QueueJob(job);
        }

        public bool IsJobRunning( string id )
        {
            return _jobManager.IsRunning( id );
        }

        public bool IsJobHasErrors( string id )
        {
            return _jobManager.HasErrors(id);
        }

        public bool QueueReportUpdate()
        {
            // The job holds a single report-update task with the Base type.
            var job = new ServiceJob("ReportUpdateJob", "Обновление отчетов", new ITaskSettings[]
                    {
                        new Common.Tasks.ReportUpdateTask.ReportUpdateTaskSettings(ReportUpdateTaskType.Base)
                    });
            return _jobManager.QueueJob(job);
        }

        /// <summary>
        /// Внеочередная принудительная проверка обновлений
        /// </summary>
        public void QueueQueryUpdate()
        {
            // The settings carry delegates into this class for broadcasting, finding updates and
            // starting an update, so the task drives the update through this server. isManualRun
            // marks the check as manual.
            var settings = new AutoUpdateTaskSettings(SendCommandMessageToClients, GetNewUpdates, BeginProcessUpdate, isManualRun:true);
            var job = new ServiceJob("AutoUpdateJob", "Поиск обновлений", new ITaskSettings[] { settings });
            // The result of QueueJob is not returned, so callers cannot tell whether the job was
            // accepted.
            _jobManager.QueueJob(job);
        }

        private void AutoUpdate(object obj)
        {
            // These are the same delegates as the manual check, without the manual flag.
            var settings = new AutoUpdateTaskSettings(SendCommandMessageToClients, GetNewUpdates, BeginProcessUpdate);
            // The interval is read once when the thread starts, so later configuration changes do
            // not affect the running loop.
            int intervalMinutes = Environment.UpdateServerConfig.UpdatePlanCheckIntervalMinutes;
            var job = new ServiceJob("AutoUpdateJob", "Автоматическая проверка обновлений", new ITaskSettings[] { settings });

            // The same job instance is queued on every cycle.
            while (true)
            {
                _jobManager.QueueJob(job);
                // Minutes are converted to milliseconds, for example 30 gives 1800000 ms, and 0
                // makes the loop queue the job with no pause.
                System.Threading.Thread.Sleep(intervalMinutes * 60 * 1000);
            }
        }

        public void AutoUpdateThreadStart()
        {
            // A background thread does not keep the process alive, and Stop does not end this
            // loop.
            var thread = new System.Threading.Thread(AutoUpdate) {IsBackground = true};
            thread.Start();
        }

        public IJobContext JobContext
        {
            // This exposes the job manager's context to remote-control clients.
            get { return _jobManager.Context; }
        }

        #endregion

        /// <summary>
        /// Признак явного использования процесса обновления (запуска экземпляра com+).
        /// </summary>
        private readonly bool _inProc;

        /// <summary>
        /// Окружение.
        /// </summary>
        private readonly UpdateServerEnvironment _updateServerEnvironment;

        /// <summary>
        /// Обработчик подключений клиентов.
        /// </summary>
        private readonly ClientService _clientService;

        /// <summary>
        /// Обработчик каналов удаленного доступа .Net Remoting для уведомляющих клиентов.
        /// </summary>
        private readonly NotificationService _notificationService;

        /// <summary>
        /// Канал удаленного доступа .Net Remoting.
        /// </summary>
        private readonly System.Runtime.Remoting.Channels.Tcp.TcpServerChannel _serverChannel;

        /// <summary>
        /// Сервер методов взаимодействия с Протек Сторе.
        /// </summary>
        private readonly TaltaliaStoreServiceImpl _taltaliaStoreService;

        /// <summary>
        /// As a nested class it reaches the server's private fields, and it gives the SkladAPI
        /// process the connection string and a way to publish notifications.
        /// </summary>
        private class SkladAPIServiceImpl: MarshalByRefObject, ISkladAPIService
        {
            private readonly UpdateServer _host;

            public override object InitializeLifetimeService()
            {
                // This uses the same unlimited lifetime as the server object, so the child process
                // keeps a working proxy.
                return null;
            }

            public SkladAPIServiceImpl( UpdateServer host )
            {
                _host = host;
            }
           
            public string ConnectionString
            {
                // Read on each call, so the value follows the current configuration object.
                get { return _host._updateServerEnvironment.UpdateServerConfig.ConnectionString; }
            }
           
           
            public void Notify(EventArgs e)
            {
                // Notifications from the child process enter the same handler chain as the
                // server's own messages.
                _host._notificationService.AsyncNotify(e);
            }
        }

        /// <summary>
        /// Сервер методов взаимодействия с Льогта: Рецепт.
        /// </summary>
        private readonly LgotaRecipeServiceImpl _lgotaRecipeService;

        /// <summary>
        /// Сервер методов взаимодействия с Льгота: Аптека.
        /// </summary>
        private readonly LgotaDrugstoreServiceImpl _lgotaDrugstoreService;

        /// <summary>
        /// Сервер методов взаимодействия с Льгота: Обмен.
        /// </summary>
        private readonly LgotaExchangeServiceImpl _lgotaExchangeService;

        /// <summary>
        /// Сервер методов взаимодействия с Льгота: Контракты.
        /// </summary>
        private readonly LgotaContractServiceImpl _lgotaContractService;

        /// <summary>
        /// CОсчетчик задач.
        /// </summary>
        private readonly JobManager _jobManager;

        /// <summary>
        /// Архив задач.
        /// </summary>
        private readonly JobStore _jobStore;

        private readonly BusyStatusHandler _busyHandler;

        /// <summary>
        /// This class turns a version diff into archive paths: one archive per update directory for
        /// the revision, then the same for each patch.
        /// </summary>
        private class UpdateFilesSource : IUpdateFilesSource
        {
            public UpdateFilesSource(VersionFileDiff diff, string preparedUpdatesDir, UpdateDir[] updateDirs)
            {
                _diff = diff;
                _preparedUpdatesDir = preparedUpdatesDir;
                _updateDirs = updateDirs;
            }

            private string GetUpdateDirPath(VersionedPathType type, VersionNumber2 version)
            {
                // The prepared directory is rescanned on every call, once for the revision and
                // once per patch.
                string[] dirs = Directory.GetDirectories(_preparedUpdatesDir, "*.*", SearchOption.TopDirectoryOnly);
                VersionedPath[] paths = VersionedPath.ConvertAny( dirs, VersionedPathEntry.Dir );
                foreach (VersionedPath path in paths)
                {
                    // A directory is used only when both the parsed version and the type match.
                    if (path.Version == version && path.Type == type)
                    {
                        return path.Path;
                    }
                }
                // With no match, a "type_version" path under the prepared directory is returned
                // without checking that it exists.
                return Path.Combine(_preparedUpdatesDir, string.Format("{0}_{1}", type, version));
            }

            public string[] GetUpdateFiles()
            {
                var list = new List<string>();
                // A diff without a Version adds no revision archives, and only patches follow.
                if (_diff.Version != null)
                {
                    string updateDir = GetUpdateDirPath(VersionedPathType.Revision, _diff.Version.VersionNumber);
                    foreach (UpdateDir dir in _updateDirs)
                    {
                        // The plain name is tried first and then the ".0" form. If the version
                        // text is 5.2, "X_5.2.rar" is tried, then "X_5.2.0.rar", which is added
                        // even when it does not exist either.
                        var path = Path.Combine(updateDir, string.Format("{0}_{1}.rar", dir, _diff.Version.VersionNumber));
                        if (!File.Exists(path))
                        {
                            path = Path.Combine(updateDir, string.Format("{0}_{1}.0.rar", dir, _diff.Version.VersionNumber));
                        }
                        list.Add(path);
                    }
                }
                // Patch archives follow the revision archives in the order the diff lists them.
                foreach (DatedVersionNumber2 patch in _diff.Patches)
                {
                    string patchDir = GetUpdateDirPath(VersionedPathType.Patch, patch.VersionNumber);
                    foreach (UpdateDir dir in _updateDirs)
                    {
                        // The same two file names are tried as for the revision, using the patch's
                        // own version number.
                        var path = Path.Combine(patchDir, string.Format("{0}_{1}.rar", dir, patch.VersionNumber));
                        if (!File.Exists(path))
                        {
                            path = Path.Combine(patchDir, string.Format("{0}_{1}.0.rar", dir, patch.VersionNumber));
                        }
                        list.Add(path);
                    }
                }
                return list.ToArray();
            }

            private readonly VersionFileDiff _diff;
            private readonly string _preparedUpdatesDir;
            private readonly UpdateDir[] _updateDirs;
        }

        /// <summary>
        /// Запуск внешнего API склада.
        /// </summary>
        private System.Runtime.Remoting.Channels.IChannel _skladAPIServiceChannel;

        /// <summary>
        /// This stays null unless StartAPIServer created the service, and Stop checks it before
        /// disconnecting.
        /// </summary>
        private SkladAPIServiceImpl _skladAPIService;
    }
}
