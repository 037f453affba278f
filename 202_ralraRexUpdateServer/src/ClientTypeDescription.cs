/*
 * Turns a ClientType value into a fixed Russian caption once, in the constructor, and keeps both.
 * ToString returns the caption so list controls can show the object directly.
 */
using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Название вида клиента прежнего поколения (ClientType) для списка подключений; пара к
	/// ClientTypeDescription2.
	/// </summary>
	public class ClientTypeDescription
	{
		/// <summary>
		/// Both fields are set only in the constructor, so an instance never changes.
		/// </summary>
		private readonly ClientType _clientType;
		private readonly String _description;

		public ClientTypeDescription(ClientType clientType)
		{
			_clientType = clientType;
			switch (clientType)
			{
				case ClientType.DownloadManager: _description = "Менеджер загрузок"; break;
				case ClientType.UpdateServer: _description = "Сервер обновления"; break;
				case ClientType.ARM: _description = "АРМ Кассира"; break;
				case ClientType.BackupAgent: _description = "Агент резервного копирования"; break;
				case ClientType.ReplicationApp: _description = "Приложение репликации"; break;
				case ClientType.ReplicationTransportApp: _description = "Приложение репликации (транспорт)"; break;
				case ClientType.ReplicationTransportAppEx: _description = "Приложение репликации (транспорт Ex)"; break;
				// Other kinds are shown by their names.
				default: _description = clientType.ToString(); break;
			}
		}

		public ClientType ClientType
		{
			get { return _clientType; }
		}

		public String Description
		{
			get { return _description; }
		}

		/// <summary>
		/// Returning the caption rather than the enum name is what makes a list or combo box show
		/// the Russian text.
		/// </summary>
		public override string ToString()
		{
			return _description;
		}
	}
}
