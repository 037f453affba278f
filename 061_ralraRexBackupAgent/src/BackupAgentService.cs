/*
 * Hosts the backup agent as a .NET Remoting object on a TCP server channel, and stays a client of
 * an update host whose address comes from configuration. The constructor builds two settings views
 * over one configuration source: a direct one for connecting and backing up, and a cached one that
 * remote callers edit until SaveSettings. Start must run before remote calls arrive, and Stop
 * undoes it in reverse; disposal calls Stop. Backup resolves a "database@instance" location,
 * checks it against configuration and the live server, then returns a stream of a RAR archive of a
 * fresh database backup.
 */
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.ServerScriptUtils;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.MetaData.Client;
using System.Data;
using Environment=System.Environment;

namespace ralraRex.BackupAgent {
	public class BackupAgentService : UpdateHostClient2, IBackupAgentUpdateHostClient2, IBackupAgentService {
		readonly ClientType2 _clientType;
		readonly TcpServerChannel _serviceChannel;
		/// <summary>
		/// Reads configuration directly; ConnectUri and Backup use it, so they do not see edits
		/// still held in the cache.
		/// </summary>
		readonly IBackupAgentSettings _runningSettings;
		readonly CachedAppSettings _settingsCache;
		/// <summary>
		/// Wraps _settingsCache; every remoted settings member in the region below goes through it.
		/// </summary>
		readonly IBackupAgentSettings _settings;

		public Uri ServiceUri {
			get {
				return new Uri(_serviceChannel.GetChannelUri() + "/" + _serviceChannel.ChannelName);
			}
		}
		public BackupAgentService(ClientType2 clientType)
			: base("BackupAgentServiceUpdateHostClientChannel") {
			_clientType = clientType;
			var runningSettings = new ConfigurationAppSettings();
			_runningSettings = new BackupAgentSettings(runningSettings);
			_settingsCache = new CachedAppSettings(runningSettings);
			_settings = new BackupAgentSettings(_settingsCache);
			var servicePort = (Utils.GetInt(runningSettings.GetValue("ServicePort")));
			// If the configured ServicePort yields 0, port 670 is used instead.
			servicePort = servicePort != 0 ? servicePort : 670;

			// Программа настройки передаёт службе только строки, числа и [Serializable]-объекты, без ссылок и делегатов.
			var serviceChannelProps = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Low };
			// With custom errors off, remote callers receive full exception details, including the
			// Russian messages thrown by Backup.
			RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
			RemotingConfiguration.CustomErrorsEnabled(false);
			_serviceChannel = new TcpServerChannel("BackupAgentService", servicePort, serviceChannelProps);
			Disposing += OnDisposing;
			ConnectedChanged += OnConnectedChanged;
		}

		void OnDisposing(EventArgs e) {
			Stop();
		}

		/// <summary>
		/// Starts as ConnectedToService; OnConnectedChanged switches it between this and
		/// ConnectedToUpdateHost as the update-host link comes and goes.
		/// </summary>
		private BackupAgentConnectionState _connectionState = BackupAgentConnectionState.ConnectedToService;

		void OnConnectedChanged(EventArgs obj) {
			ConnectionState = Connected ? BackupAgentConnectionState.ConnectedToUpdateHost : BackupAgentConnectionState.ConnectedToService;
		}

		/// <summary>
		/// The channel must be registered before the object is marshaled on it; connecting to the
		/// update host then begins in the background.
		/// </summary>
		public void Start() {
			ChannelServices.RegisterChannel(_serviceChannel, false);
			RemotingServices.Marshal(this, "BackupAgentService");
			BeginAutoConnect();
		}

		/// <summary>
		/// Reverses Start: drops the update-host link, unpublishes the object, then frees the port.
		/// </summary>
		public void Stop() {
			Disconnect();
			RemotingServices.Disconnect(this);
			ChannelServices.UnregisterChannel(_serviceChannel);
		}

		protected override string UpdaterExecutable {
			get {
				// Any client type other than the two listed throws.
				if (ClientType == ClientType2.BackupAgent) {
					return "ralraRex.Updater.exe";
				} else if (ClientType == ClientType2.BackupAgentService) {
					return "ralraRex.UpdateService.exe";
				}
				throw new Exception("Неверный тип клиента");
			}
		}

		/// <summary>
		/// Only works inside a service process: it asks WMI for the Win32_Service whose ProcessId
		/// is this process and returns its Name. Interactive runs, or a process with no matching
		/// service, throw.
		/// </summary>
		string GetServiceName() {
			if (!Environment.UserInteractive) {
				var pid = Process.GetCurrentProcess().Id;
				var query = new ManagementObjectSearcher(string.Format("SELECT * FROM Win32_Service where ProcessId = {0}", pid));
				foreach (var queryResult in query.Get()) {
					return queryResult["Name"].ToString();
				}
			}
			throw new Exception("Cant find Service Name");
		}
		/// <summary>
		/// As a non-interactive service, it starts the updater as a Windows service named after the
		/// executable without extension, "ralraRex.UpdateService", passing this process id, this
		/// service's name and this executable's folder. Interactive runs, or the BackupAgent type,
		/// use the base behaviour; other types running non-interactively start nothing.
		/// </summary>
		public override void StartUpdater() {
			if (ClientType == ClientType2.BackupAgentService && !Environment.UserInteractive)
			{
				using (var serviceController = new ServiceController(Path.GetFileNameWithoutExtension(UpdaterExecutable))) {
					// Loops until Start succeeds: it waits for the updater service to stop, then
					// tries to start it, and retries after an InvalidOperationException.
					while (true) {
						if (serviceController.Status != ServiceControllerStatus.Stopped) {
							serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
						}
						try {
							serviceController.Start(new[] {
							string.Format("/processId:{0}", Process.GetCurrentProcess().Id),
							string.Format("/run:\"{0}\"", GetServiceName()),
							string.Format("/localDir:\"{0}\"", Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName))
						});
							break;
						} catch (InvalidOperationException ex) {
							//ingore
						}
					}
				}
			}
			else if (ClientType == ClientType2.BackupAgent || Environment.UserInteractive) {
				base.StartUpdater();
			}
		}
		/// <summary>
		/// Rebuilt from _runningSettings on every read, so each connection attempt uses the host
		/// and port configured at that moment.
		/// </summary>
		protected override string ConnectUri {
			get {
				return GetUpdateHostUri(_runningSettings.UpdateHost, _runningSettings.UpdatePort);
			}
		}

		public override ClientType2 ClientType {
			get {
				return _clientType;
			}
		}
		public event Action<EventArgs> OldVersionError;
		public event Action<EventArgs> ConnectionStateChanged;
		void OnConnectionStateChanged(EventArgs e) {
			var handler = ConnectionStateChanged;
			if (handler != null) {
				handler(e);
			}
		}
		public BackupAgentConnectionState ConnectionState {
			get {
				return _connectionState;
			}
			set {
				// Raises ConnectionStateChanged only when the value actually changes.
				if (_connectionState == value) return;
				_connectionState = value;
				OnConnectionStateChanged(EventArgs.Empty);
			}
		}
		void OnOldVersionError(EventArgs e) {
			var handler = OldVersionError;
			if (handler != null) {
				handler(e);
			}
		}
		/// <summary>
		/// The timeout argument is ignored and 0 is passed to the base. An outdated client raises
		/// OldVersionError and cancels via e.Cancel; an update in progress or any other error is
		/// swallowed and leaves e unchanged.
		/// </summary>
		protected override void Connect(CancelEventArgs e, int aSecontTimeout = 0) {
			try {
				base.Connect(e, 0);
			} catch (OldVersionException ex) {
				OnOldVersionError(EventArgs.Empty);
				e.Cancel = true;
			} catch (UpdateInProgressException ex) {
				// игнорируем
			} catch (Exception ex) {
				// игнорируем
			}
		}

		/// <summary>
		/// Lists every configured database as "name" on the default instance or "name@InstanceName"
		/// otherwise, e.g. Sales on SQL2 gives "Sales@SQL2". Backup accepts the same form.
		/// </summary>
		public string[] ConfiguredDatabases() {
			var result = new List<string>();
			var instances = _runningSettings.Instances;
			foreach (var instance in instances) {
				foreach (var configuredDatabase in _runningSettings.ConfiguredDatabases(instance)) {
					var db = string.Format("{0}{1}", configuredDatabase, instance.IsDefault ? string.Empty : string.Format("@{0}", instance.InstanceName));
					result.Add(db);
				}
			}
			return result.ToArray();
		}
		string InstanceFriendlyName(string instance) {
			if (!string.IsNullOrEmpty(instance)) return instance;
			return "<не задана>";
		}
		string DbFriendlyName(string db) {
			if (!string.IsNullOrEmpty(db)) return db;
			return "<не задана>";
		}
		void OnProgress(MessageListener listener, string message) {
			if (listener != null) listener.Enqueue(new CustomMessageArgs(message));
		}
		/// <summary>
		/// Splits at the first '@' only: "Sales@SQL2" looks for instance SQL2, while "Sales" looks
		/// for the default instance under the name MSSQLSERVER. Each check throws with its own
		/// message: unknown instance, database not configured, no stored credentials, failed
		/// connection test, or database missing on the server.
		/// </summary>
		public Stream Backup(MessageListener listener, string dbLocation, out string fileName, out string baseFileNamePart) {
			var splittedLocation = dbLocation.Split(new[] { '@' }, 2);
			var instanceName = splittedLocation.Length == 1 ? "MSSQLSERVER" : splittedLocation[1];
			var isDefaultInstance = splittedLocation.Length == 1;
			var confiuredInstances = new List<SqlServerInstance>(_runningSettings.Instances);
			var instance = confiuredInstances.Find(i => { return (i.IsDefault && isDefaultInstance) || i.InstanceName == instanceName; });
			if (instance == null) {
				throw new Exception(string.Format("Не найден экземпляр сервера: [{0}]", InstanceFriendlyName(instanceName)));
			}
			var confiuredDatabases = new List<string>(_runningSettings.ConfiguredDatabases(instance));
			var dbName = confiuredDatabases.Find(s => { return s == splittedLocation[0]; });
			if (dbName == null) {
				throw new Exception(string.Format("База данных [{0}] не сконфигурирована", DbFriendlyName(splittedLocation[0])));
			}
			SqlServerSecurity serverSecurity;
			if (!_runningSettings.GetSqlServerSecurity(instance, out serverSecurity)) {
				throw new Exception(string.Format("Не найдены данные авторизации для экземпляра: [{0}]", instance.Description));
			}
			try {
				_runningSettings.Test(instance, serverSecurity);
			} catch {
				throw new Exception(string.Format("Невозможно соединиться с [{0}]", instance.Description));
			}
			var databases = _runningSettings.GetDatabases(instance, serverSecurity);
			var database = new List<SqlServerDatabase>(databases).Find(d => { return d.Name == dbName; });
			if (database == null) {
				throw new Exception(string.Format("Не найдена база данных [{0}] на [{1}]", dbName, instance.Description));
			}
			OnProgress(listener, "Начинается создание резервной копии БД");
			var scriptRunner = new ScriptRunner();
			scriptRunner.Notify += message => {
				OnProgress(listener, message);
			};
			// The backup file and its archive are both written to the local Temp folder.
			var tmpDir = DirUtils.GetLocalDir("Temp");
			string filePath, backupFilePath, dateTime;
			var connectionString = instance.ConnectionString(serverSecurity, database);
			scriptRunner.BackupDb(connectionString, tmpDir, out filePath, out backupFilePath, out dateTime);
			OnProgress(listener, "Резервная копия БД создана");
			// E.g. database Sales on instance SQL2 gives "Sales@SQL2.<ClientId>_"; on the default
			// instance "Sales@<ClientId>_". The archive name adds the backup's dateTime and
			// ".rar".
			baseFileNamePart = string.Format("{0}@{1}{2}_", database.Name, instance.IsDefault ? string.Empty : string.Format("{0}.", instance.InstanceName), ClientId);
			var archiveFileName = string.Format("{0}{1}.rar", baseFileNamePart, dateTime);
			var archiveFilePath = Path.Combine(tmpDir, archiveFileName);
			OnProgress(listener, "Начинается упаковка резервной копии БД");
			Rar.ArchiveWithoutPassword(tmpDir, Path.GetFileName(backupFilePath), archiveFilePath);
			// Only the archive is kept once packing finishes.
			File.Delete(backupFilePath);
			OnProgress(listener, "Упаковка резервной копии БД завершена");
			fileName = archiveFileName;
			OnProgress(listener, "Начинается передача архива с резервной копией БД");
			// DeleteOnClose removes the archive when the caller closes the stream, so the caller
			// must close it.
			return new FileStream(archiveFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8192, FileOptions.DeleteOnClose);
		}

		#region IBackupAgentSettings Members

		public string UpdateHost {
			get {
				return _settings.UpdateHost;
			}
			set {
				_settings.UpdateHost = value;
			}
		}

		public int UpdatePort {
			get {
				return _settings.UpdatePort;
			}
			set {
				_settings.UpdatePort = value;
			}
		}

		public SqlServerInstance[] Instances {
			get {
				return _settings.Instances;
			}
		}

		public void AddUserDefinedInstance(SqlServerInstance instance) {
			_settings.AddUserDefinedInstance(instance);
		}

		public void DeleteUserDefinedInstance(SqlServerInstance instance) {
			_settings.DeleteUserDefinedInstance(instance);
		}

		public bool GetSqlServerSecurity(SqlServerInstance instance, out SqlServerSecurity security) {
			return _settings.GetSqlServerSecurity(instance, out security);
		}

		public void SetSqlServerSecurity(SqlServerInstance instance, SqlServerSecurity security) {
			_settings.SetSqlServerSecurity(instance, security);
		}

		public SqlServerDatabase[] GetDatabases(SqlServerInstance instance, SqlServerSecurity security) {
			return _settings.GetDatabases(instance, security);
		}

		public string[] ConfiguredDatabases(SqlServerInstance instance) {
			return _settings.ConfiguredDatabases(instance);
		}

		public void AddConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			_settings.AddConfiguredDatabase(instance, database);
		}

		public void DeleteConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			_settings.DeleteConfiguredDatabase(instance, database);
		}

		public void Test(SqlServerInstance instance, SqlServerSecurity security) {
			_settings.Test(instance, security);
		}

		/// <summary>
		/// Writes cached edits to configuration, then drops the update-host connection; ConnectUri
		/// reads the settings again on the next connect.
		/// </summary>
		public void SaveSettings() {
			_settingsCache.SaveSettings();
			Disconnect();
		}

		/// <summary>
		/// Discards cached edits only; unlike SaveSettings it keeps the connection.
		/// </summary>
		public void ResetSettings() {
			_settingsCache.ResetSettings();
		}
		#endregion
	}
}
