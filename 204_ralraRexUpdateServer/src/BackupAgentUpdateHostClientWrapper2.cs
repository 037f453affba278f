/*
 * Wraps a backup-agent host client so that listing configured databases and starting a backup run
 * through RemotingOperation, which turns remoting or socket failures into a disconnect.
 */
using System.IO;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class BackupAgentUpdateHostClientWrapper2 : UpdateHostClientWrapper2
	{
		private readonly IBackupAgentUpdateHostClient2 _backupAgent;
		public BackupAgentUpdateHostClientWrapper2(IHostClient client) : base(client)
		{
			_backupAgent = (IBackupAgentUpdateHostClient2)client;
		}

		public string[] ConfiguredDatabases()
		{
			return RemotingOperation(() => _backupAgent.ConfiguredDatabases());
		}

		public Stream Backup(MessageListener listener, string dbName, out string fileName, out string baseFileNamePart)
		{
			// A lambda cannot capture out parameters, so the two names are collected in locals and
			// copied out only after the remote call returns.
			Stream result = null;
			string fn = null;
			string fnp = null;
			RemotingOperation(() => result = _backupAgent.Backup(listener, dbName, out fn, out fnp));
			fileName = fn;
			baseFileNamePart = fnp;
			return result;
		}
	}
}
