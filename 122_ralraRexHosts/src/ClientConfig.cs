/*
 * Holds the update server host and port, and moves them to and from application settings under the
 * keys UpdateHost and UpdatePort.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Hosts
{
	[Serializable]
	public class ClientConfig
	{
		String _updateHost;
		int _updatePort;

		public String UpdateHost { get { return _updateHost; } set { _updateHost = value; } }
		/// <summary>
		/// A stored 0 reads as 666, so Write persists "666" when no port was ever set.
		/// </summary>
		public int UpdatePort { get { return _updatePort != 0 ? _updatePort : 666; } set { _updatePort = value; } }

		public static ClientConfig Read(IAppSettings manager)
		{
			return new ClientConfig
			{
				_updateHost = manager.GetValue("UpdateHost"),
				_updatePort = Utils.GetInt(manager.GetValue("UpdatePort")),
			};
		}

		public static void Write(IAppSettings manager, ClientConfig config)
		{
			manager.SetValue("UpdateHost", config.UpdateHost);
			manager.SetValue("UpdatePort", config.UpdatePort.ToString("0"));
		}
	}
}
