using System;
using System.Threading;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Обработчик подключений клиентов: держит список подключенных клиентов, проверяет их при
	/// подключении (BeforeConnect) и сообщает об изменении списка (CollectionChanged).
	/// </summary>
	internal class ClientService
	{
		private readonly object _sync = new object();
		private readonly NotificationService _notificationService;
		private readonly HostClientCollection _clientCollection;
		/// <summary>
		/// Взводится, когда после DisconnectClientsSafe не осталось подключенных клиентов.
		/// </summary>
		private ManualResetEvent _allDisconnected;

		public ClientService(NotificationService notificationService)
		{
			_notificationService = notificationService;
			_clientCollection = new HostClientCollection(DisconnectClient);
		}

		/// <summary>
		/// Проверка клиента перед подключением; исключение обработчика отменяет подключение.
		/// </summary>
		public event RemoteClientDelegate BeforeConnect;

		public event Action<EventArgs> CollectionChanged;

		public HostClientCollection ClientCollection
		{
			get { return _clientCollection; }
		}

		public void Connect(IHostClient client)
		{
			var wrapper = HostClientWrapper.Create(client);
			var beforeConnect = BeforeConnect;
			if (beforeConnect != null)
				beforeConnect(wrapper);
			lock (_sync)
			{
				wrapper.Connected = true;
				_clientCollection.Add(wrapper);
			}
			_notificationService.AsyncNotify(new ServerNotifyEventArgs("Клиент подключен"));
			OnCollectionChanged(HostClientCollectionChangedType.Added);
		}

		/// <summary>
		/// Отключение по запросу самого клиента.
		/// </summary>
		public void Disconnect(IHostClient client)
		{
			HostClientWrapper wrapper = null;
			lock (_sync)
			{
				var id = HostClientWrapper.GetClientHashCode(client);
				foreach (var item in _clientCollection.ToArray())
				{
					if (item.Id == id)
						wrapper = item;
				}
			}
			if (wrapper != null)
				RemoveClient(wrapper);
		}

		/// <summary>
		/// Отключение клиента сервером: клиенту сообщается об отключении.
		/// </summary>
		public void DisconnectClient(HostClientWrapper wrapper)
		{
			if (!RemoveClient(wrapper))
				return;
			try
			{
				wrapper.Disconnected(this, EventArgs.Empty);
			}
			catch (HostClientDisconnectedException)
			{
				// клиент уже недоступен
			}
		}

		public void DisconnectClients()
		{
			foreach (var wrapper in _clientCollection.ToArray())
				DisconnectClient(wrapper);
		}

		/// <summary>
		/// Просит всех клиентов отключиться; возвращает событие, которое взводится, когда
		/// подключенных клиентов не останется.
		/// </summary>
		public ManualResetEvent DisconnectClientsSafe()
		{
			ManualResetEvent handle;
			lock (_sync)
			{
				handle = _allDisconnected = new ManualResetEvent(false);
			}
			DisconnectClients();
			CheckAllDisconnected();
			return handle;
		}

		/// <summary>
		/// Сброс ожидания отключения клиентов (после неудачного обновления).
		/// </summary>
		public void Reset()
		{
			lock (_sync)
			{
				_allDisconnected = null;
			}
		}

		private bool RemoveClient(HostClientWrapper wrapper)
		{
			bool removed;
			lock (_sync)
			{
				wrapper.Connected = false;
				removed = _clientCollection.Remove(wrapper);
			}
			if (!removed)
				return false;
			_notificationService.AsyncNotify(new ServerNotifyEventArgs("Клиент отключен"));
			OnCollectionChanged(HostClientCollectionChangedType.Removed);
			CheckAllDisconnected();
			return true;
		}

		private void CheckAllDisconnected()
		{
			lock (_sync)
			{
				if (_allDisconnected != null && _clientCollection.ToArray().Length == 0)
					_allDisconnected.Set();
			}
		}

		private void OnCollectionChanged(HostClientCollectionChangedType type)
		{
			var handler = CollectionChanged;
			if (handler != null)
				handler(new HostCollectionChangedEventArgs(type));
		}
	}
}
