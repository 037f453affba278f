/*
 * Gives the update-host client its address from the configured host and port, its updater
 * executable and its client type. The shared instance is built on first access, and the settings
 * are read just once, when it is built.
 */
namespace ralraRex.Hosts
{
	/// <summary>
	/// Клиент сервера обновлений для ReplicationApp: программа запускается по расписанию без
	/// пользователя, поэтому адрес сервера обновлений берётся из настроек (UpdateHost, UpdatePort).
	/// </summary>
	public sealed class ReplicationAppLicensedUpdateHostClient2 : LicensedUpdateHostClient2
	{
		static ReplicationAppLicensedUpdateHostClient2 _instance;
		private static readonly object LockObject = new object();
		private readonly ClientConfig _config;

		public static ReplicationAppLicensedUpdateHostClient2 Instance
		{
			get
			{
				if (_instance == null)
				{
					// The lock plus the second null test make sure concurrent first callers end up
					// with the same single instance.
					lock (LockObject)
					{
						if (_instance == null) _instance = new ReplicationAppLicensedUpdateHostClient2();
					}
				}
				return _instance;
			}
		}

		protected override string ConnectUri
		{
			// Built on each call from the settings already read in the constructor.
			get { return GetUpdateHostUri(_config.UpdateHost, _config.UpdatePort); }
		}

		protected override string UpdaterExecutable
		{
			get { return "ralraRex.Updater.exe"; }
		}

		public override ClientType2 ClientType
		{
			get { return ClientType2.ReplicationApp; }
		}

		private ReplicationAppLicensedUpdateHostClient2() : base("ReplicationAppLicensedUpdateHostClient2Channel")
		{
			_config = ClientConfig.Read(new ConfigurationAppSettings());
		}
	}
}
