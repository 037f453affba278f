/*
 * Maps a client type to the update directories that serve it, and builds the directory list a
 * server uses.
 */
using System;
using System.Collections.Generic;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public static class ClientType2ToUpdateDir
	{
		/// <summary>
		/// Every known client type maps to exactly one directory; Service maps to OnPostman. Any
		/// other value throws ArgumentOutOfRangeException naming clientType.
		/// </summary>
		public static UpdateDir[] GetUpdateDirs(ClientType2 clientType)
		{
			switch (clientType)
			{
				case ClientType2.Host:
					return new[] { UpdateDir.OnHost };
				case ClientType2.Client:
					return new [] { UpdateDir.OnClient };
				case ClientType2.Service:
					return new[] { UpdateDir.OnPostman };
				case ClientType2.RemoteControl:
					return new[] { UpdateDir.OnRemoteControl };
				case ClientType2.Server:
					return new[] { UpdateDir.OnServer };
				case ClientType2.Common:
					return new[] { UpdateDir.OnCommon };
				case ClientType2.New:
					return new[] { UpdateDir.OnNew };
				case ClientType2.Fr:
					return new[] { UpdateDir.OnFrApp };
				case ClientType2.FrHost:
					return new[] { UpdateDir.OnFrHost };
				case ClientType2.StockRobotHost:
					return new[] { UpdateDir.OnStockRobotHost };
				case ClientType2.KonturMarketHost:
					return new[] { UpdateDir.OnKonturMarketHost };
				case ClientType2.AutoPilot:
					return new[] { UpdateDir.OnAutoPilot };
				default:
					throw new ArgumentOutOfRangeException("clientType");
			}
		}

		/// <summary>
		/// Starts with OnServer when in process or OnService otherwise, then always adds OnDistrib,
		/// then OnReplDistrib only with replication. For example, inProc false with replication
		/// gives [OnService, OnDistrib, OnReplDistrib]; inProc true without it gives [OnServer,
		/// OnDistrib].
		/// </summary>
		public static UpdateDir[] GetServerUpdateDirs(bool inProc, IUpdateServerEnvironment environment)
		{
			var dirs = new List<UpdateDir>();
			if (inProc) dirs.Add(UpdateDir.OnServer);
			if (!inProc) dirs.Add(UpdateDir.OnService);
			dirs.Add(UpdateDir.OnDistrib);
			if (environment.HasReplication)
				dirs.Add(UpdateDir.OnReplDistrib);
			return dirs.ToArray();
		}
	}
}
