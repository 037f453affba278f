/*
 * Singleton update-host client for the prinoTo2 client type. Unlike the ARM client, it keeps the
 * default behaviour of asking for server settings after a failed connect.
 */
namespace ralraRex.Hosts
{
	public sealed class prinoTo2LicensedUpdateHostClient2 : UserInteractiveUpdateHostClient
	{
		static prinoTo2LicensedUpdateHostClient2 _instance;
		private static readonly object LockObject = new object();

		/// <summary>
		/// Created on first access under a lock, so its named channel is registered only once.
		/// </summary>
		public static prinoTo2LicensedUpdateHostClient2 Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (LockObject)
					{
						if (_instance == null) _instance = new prinoTo2LicensedUpdateHostClient2();
					}
				}
				return _instance;
			}
		}

		protected override string UpdaterExecutable
		{
			get { return "ralraRex.Updater.exe"; }
		}

		public override ClientType2 ClientType
		{
			get { return ClientType2.prinoTo2; }
		}

		private prinoTo2LicensedUpdateHostClient2() : base("prinoTo2LicensedUpdateHostClient2Channel")
		{
		}
	}
}
