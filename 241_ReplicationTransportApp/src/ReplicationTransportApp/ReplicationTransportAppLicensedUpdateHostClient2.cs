/*
 * Supplies the update-host client settings for one program: the connect address built from the
 * configured host and port, the updater executable name and the client type. One instance is
 * created lazily and shared by all callers.
 */
namespace ralraRex.Hosts
{
	/// <summary>
	/// Клиент сервера обновлений для ReplicationTransportApp: программа запускается по расписанию без
	/// пользователя, поэтому адрес сервера обновлений берётся из настроек (UpdateHost, UpdatePort).
	/// </summary>
	public sealed class ReplicationTransportAppLicensedUpdateHostClient2 : LicensedUpdateHostClient2
	{
		static ReplicationTransportAppLicensedUpdateHostClient2 _instance;
		private static readonly object LockObject = new object();
		private readonly ClientConfig _config;

		public static ReplicationTransportAppLicensedUpdateHostClient2 Instance
		{
			get
			{
				if (_instance == null)
				{
					// Double-checked lock: the outer test skips locking once the instance exists,
					// and the inner test stops two threads from both constructing it.
					lock (LockObject)
					{
						if (_instance == null) _instance = new ReplicationTransportAppLicensedUpdateHostClient2();
					}
				}
				return _instance;
			}
		}

		protected override string ConnectUri
		{
			get { return GetUpdateHostUri(_config.UpdateHost, _config.UpdatePort); }
		}

		protected override string UpdaterExecutable
		{
			get { return "ralraRex.Updater.exe"; }
		}

		public override ClientType2 ClientType
		{
			get { return ClientType2.ReplicationTransportApp; }
		}

		private ReplicationTransportAppLicensedUpdateHostClient2() : base("ReplicationTransportAppLicensedUpdateHostClient2Channel")
		{
			// Settings are read only once, in the constructor, so later changes to UpdateHost or
			// UpdatePort do not reach the running instance.
			_config = ClientConfig.Read(new ConfigurationAppSettings());
		}
	}
}
