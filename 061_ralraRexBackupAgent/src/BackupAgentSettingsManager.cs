/*
 * Acts as a client-side proxy for viewing and editing a remote backup agent service's settings
 * over .NET Remoting, while itself being an update-host client of type BackupAgent. The
 * constructor creates a proxy for the given tcp URI and starts a background poll. Every 3 seconds
 * the poll copies the service's ConnectionState, or NotConnected when the call fails, until
 * disposing sets _evtStop. Every remote call passes through ServiceInvoke, which turns
 * RemotingException and SocketException into RemotingOperationException and marks the state
 * NotConnected. Getters use SafeServiceInvoke, which returns defaults instead of throwing, while
 * setters and changes use the throwing form.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Threading;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Net.Sockets;

namespace ralraRex.BackupAgent {
	public class BackupAgentSettingsManager : UpdateHostClient2, IBackupAgentService {
		readonly Uri _serviceUri;
		readonly IBackupAgentService _service;
		readonly ManualResetEvent _evtStop;

		public Uri ServiceUri {
			get {
				return _serviceUri;
			}
		}
		public static string GetServiceUri(string host, int port) {
			return string.Format("tcp://{0}:{1:0}/BackupAgentService", host, port);
		}
		public BackupAgentSettingsManager(string uri) : base("BackupAgentSettingsManagerChannel") {
			_serviceUri = new Uri(uri);
			// Activator.GetObject only builds a proxy; the server is first contacted when a member
			// is called, so an unreachable service shows up in the poll, not here.
			_service = (IBackupAgentService)Activator.GetObject(typeof(IBackupAgentService), uri);
			_evtStop = new ManualResetEvent(false);
			Disposing += OnDisposing;
			BeginPollConnectedToService();
		}

		void OnDisposing(EventArgs e) {
			_evtStop.Set();
		}
		#region ConnectionState
		private void BeginPollConnectedToService() {
			var d = new RemotingOperationDelegate(PollConnectedToService);
			// Runs the poll on a thread-pool thread via the delegate's BeginInvoke.
			// EndPollConnectedToService collects its completion.
			d.BeginInvoke(EndPollConnectedToService, null);
		}
		void PollConnectedToService() {
			do {
				try {
					var connectionState = ServiceInvoke(() => _service.ConnectionState);
					ConnectionState = connectionState;
				} catch (RemotingOperationException) {
					ConnectionState = BackupAgentConnectionState.NotConnected;
				}
			} while (!_evtStop.WaitOne(3000));
		}
		void EndPollConnectedToService(IAsyncResult ar) {
			var d = (RemotingOperationDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
			try {
				// Any exception the poll ended with is swallowed here.
				d.EndInvoke(ar);
			} catch {
				// игнорируем
			}
		}
		#endregion
		#region Connect/Start Updater
		protected override string UpdaterExecutable {
			get {
				return "ralraRex.Updater.exe";
			}
		}
		public override ClientType2 ClientType {
			get {
				return ClientType2.BackupAgent;
			}
		}
		protected override string ConnectUri {
			get {
				return GetUpdateHostUri(UpdateHost, UpdatePort);
			}
		}
		public event Action<EventArgs> OldVersionError;
		public void OnOldVersionError(EventArgs e) {
			var handler = OldVersionError;
			if (handler != null) {
				handler(e);
			}
		}		
		protected override void Connect(System.ComponentModel.CancelEventArgs e, int aSecondTimeout) {
			try {
				// The timeout is ignored and 0 passed. An old-version failure raises
				// OldVersionError and cancels; all other failures are swallowed.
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
		#endregion
		#region BackupAgentServiceProxy
		void ServiceInvoke(RemotingOperationDelegate op) {
			try {
				op();
			} catch (RemotingException ex) {
				ConnectionState = BackupAgentConnectionState.NotConnected;
				throw new RemotingOperationException(ex);
			} catch (SocketException ex) {
				ConnectionState = BackupAgentConnectionState.NotConnected;
				throw new RemotingOperationException(ex);
			}
		}
		/// <summary>
		/// Adapts a value-returning call to the void form by capturing the result. The result stays
		/// default(T) if op throws, though the exception still propagates.
		/// </summary>
		T ServiceInvoke<T>(Func<T> op) {
			var t = default(T);
			ServiceInvoke(() => {
				t = op();
			});
			return t;
		}
		T SafeServiceInvoke<T>(Func<T> op) {
			// While NotConnected no remote call is made, and defaults come back: null for strings
			// and arrays, 0 for UpdatePort. The poll is what moves the state back.
			if (ConnectionState == BackupAgentConnectionState.NotConnected) return default(T);
			try {
				return ServiceInvoke(op);
			} catch (RemotingOperationException) {
				return default(T);
			}
		}
		public string UpdateHost {
			get {
				return SafeServiceInvoke(() => _service.UpdateHost);
			}
			set {
				ServiceInvoke(() => {
					// The remote value is read first, so setting an equal value makes no remote
					// write; a different value costs two remote calls.
					if (_service.UpdateHost == value) return false;
					_service.UpdateHost = value;
					return true;
				});
			}
		}
		public int UpdatePort {
			get {
				return SafeServiceInvoke(() => _service.UpdatePort);
			}
			set {
				ServiceInvoke(() => {
					if (_service.UpdatePort == value) return false;
					_service.UpdatePort = value;
					return true;
				});
			}
		}
		public SqlServerInstance[] Instances {
			get {
				return SafeServiceInvoke(() => _service.Instances);
			}
		}
		public void AddUserDefinedInstance(SqlServerInstance instance) {
			ServiceInvoke(() => {
				_service.AddUserDefinedInstance(instance);
			});
		}
		public void DeleteUserDefinedInstance(SqlServerInstance instance) {
			ServiceInvoke(() => {
				_service.DeleteUserDefinedInstance(instance);
			});
		}
		public bool GetSqlServerSecurity(SqlServerInstance instance, out SqlServerSecurity security) {
			var result = false;
			// Out parameters cannot be captured by the lambda, so the result goes through locals
			// and is copied out afterwards.
			SqlServerSecurity resultSecurity = null;
			ServiceInvoke(() => {
				result = _service.GetSqlServerSecurity(instance, out resultSecurity);
			});
			security = resultSecurity;
			return result;
		}
		public void SetSqlServerSecurity(SqlServerInstance instance, SqlServerSecurity security) {
			ServiceInvoke(() => {
				_service.SetSqlServerSecurity(instance, security);
			});
		}
		public SqlServerDatabase[] GetDatabases(SqlServerInstance instance, SqlServerSecurity security) {
			return SafeServiceInvoke(() => _service.GetDatabases(instance, security));
		}
		public string[] ConfiguredDatabases(SqlServerInstance instance) {
			return SafeServiceInvoke(() => _service.ConfiguredDatabases(instance));
		}
		public void AddConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			ServiceInvoke(() => {
				_service.AddConfiguredDatabase(instance, database);
			});
		}
		public void DeleteConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			ServiceInvoke(() => {
				_service.DeleteConfiguredDatabase(instance, database);
			});
		}
		public void Test(SqlServerInstance instance, SqlServerSecurity security) {
			ServiceInvoke(() => {
				_service.Test(instance, security);
			});
		}
		public void SaveSettings() {
			// The service saves and drops its own update-host connection; this proxy then
			// disconnects too.
			ServiceInvoke(_service.SaveSettings);
			Disconnect();
		}
		public void ResetSettings() {
			ServiceInvoke(_service.ResetSettings);
		}
		#endregion
		#region ConnectionSatus
		public event Action<EventArgs> ConnectionStateChanged;
		void OnConnectionStateChanged(EventArgs e) {
			var handler = ConnectionStateChanged;
			if (handler != null) {
				handler(e);
			}
		}
		/// <summary>
		/// Holds default(BackupAgentConnectionState) until the first poll or failed call assigns a
		/// value.
		/// </summary>
		private BackupAgentConnectionState _connectionState;
		public BackupAgentConnectionState ConnectionState {
			get {
				return _connectionState;
			}
			set {
				if (_connectionState == value) return;
				_connectionState = value;
				OnConnectionStateChanged(EventArgs.Empty);
			}
		}
		#endregion
	}
}
