/*
 * Singleton update-host client for the ARM client type. It reuses the user-interactive connect
 * loop, but stops that loop from asking for server settings once a host is configured.
 */
using System;

namespace ralraRex.Hosts
{
	public sealed class ARMCasherLicensedUpdateHostClient2 : UserInteractiveUpdateHostClient
	{
		static ARMCasherLicensedUpdateHostClient2 _instance;
		private static readonly object LockObject = new object();

		public static ARMCasherLicensedUpdateHostClient2 Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (LockObject)
					{
						if (_instance == null) _instance = new ARMCasherLicensedUpdateHostClient2();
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
			get { return ClientType2.ARM; }
		}

		private ARMCasherLicensedUpdateHostClient2() : base("ARMCasherLicensedUpdateHostClient2Channel")
		{
		}

		/// <summary>
		/// Returning false makes the base connect loop cancel instead of showing the server dialog.
		/// UpdatePort comes through ClientConfig, which turns a stored 0 into 666, so in practice a
		/// non-empty host alone decides this.
		/// </summary>
		protected override bool ProcessConnectError(Exception ex)
		{
			if (!String.IsNullOrEmpty(UpdateHost) && UpdatePort != 0) return false;
			return base.ProcessConnectError(ex);
		}
	}
}
