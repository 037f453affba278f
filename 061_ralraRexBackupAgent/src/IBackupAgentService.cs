using System;

namespace ralraRex.BackupAgent 
{
	/// <summary>
	/// An agent service exposes the settings together with its connection state and change
	/// notifications.
	/// </summary>
	public interface IBackupAgentService :
		IBackupAgentCachedSettings, IBackupAgentSettings, IDisposable {
		Uri ServiceUri { get; }

		event Action<EventArgs> OldVersionError;
		event Action<EventArgs> ConnectionStateChanged;

		BackupAgentConnectionState ConnectionState { get; }
	}

	/// <summary>
	/// The stages run in order: not connected, connected to the service, then the service connected
	/// to its server.
	/// </summary>
	public enum BackupAgentConnectionState {
		NotConnected,
		ConnectedToService,
		ServiceConnectedToServer,

		// Синонимы: нет связи, связь со службой на этой машине, служба связана с сервером обновлений.
		Offline = NotConnected,
		Localhost = ConnectedToService,
		Remote = ServiceConnectedToServer,
		ConnectedToUpdateHost = ServiceConnectedToServer
	}
}
