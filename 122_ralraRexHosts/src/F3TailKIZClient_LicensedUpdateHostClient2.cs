namespace ralraRex.Hosts
{
	/// <summary>
	/// The update host's client of the marking client service (gtin-ef-client): it runs as a service, so the
	/// update host is taken from the configuration (UpdateHost, UpdatePort) and no dialog asks for it.
	/// </summary>
	public sealed class F3TailKIZClient_LicensedUpdateHostClient2 : LicensedUpdateHostClient2
	{
		static F3TailKIZClient_LicensedUpdateHostClient2 _instance;
		private static readonly object LockObject = new object();
		private readonly ClientConfig _config;

		public static F3TailKIZClient_LicensedUpdateHostClient2 Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (LockObject)
					{
						if (_instance == null) _instance = new F3TailKIZClient_LicensedUpdateHostClient2();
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
			get { return ClientType2.F3TailKIZClient; }
		}

		private F3TailKIZClient_LicensedUpdateHostClient2() : base("F3TailKIZClient_LicensedUpdateHostClient2Channel")
		{
			_config = ClientConfig.Read(new ConfigurationAppSettings());
		}
	}
}
