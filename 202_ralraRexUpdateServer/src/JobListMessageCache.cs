/*
 * Collects job notifications from a RemoteControlHostClient into one text log per job id and
 * passes each new line on through the Message event. The constructor subscribes to the client's
 * notify event and Dispose unsubscribes. Notifications that are not JobNotifyEventArgs are
 * ignored. Every dictionary access is taken under the same lock, so Clear and Messages can run
 * alongside OnServerNotify.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class JobListMessageCache : IComponent
	{
		private readonly RemoteControlHostClient _client;
		public event Action<JobListMessageCacheArgs> Message;
		private ISite _site;
		public event EventHandler Disposed;

		private readonly Dictionary<string, StringBuilder> _messages = new Dictionary<string, StringBuilder>();

		public JobListMessageCache(RemoteControlHostClient client)
		{
			_client = client;
			_client.OnServerNotify += OnServerNotify;
		}

		private void OnServerNotify(EventArgs e)
		{
			JobNotifyEventArgs jne = e as JobNotifyEventArgs;
			if (jne == null)
				return;
			string msg = NotifyUtils.GetDatedMessage(jne);
			lock (_messages)
			{
				// The first message for a job id creates its builder; later ones append to it, one
				// dated line each.
				if (!_messages.ContainsKey(jne.JobId))
					_messages.Add(jne.JobId, new StringBuilder());
				_messages[jne.JobId].AppendLine(msg);
			}
			// Message is raised after the lock is released, so a handler can call Messages or
			// Clear while it runs.
			OnMessage(new JobListMessageCacheArgs(jne.JobId, msg));
		}

		private void OnMessage(JobListMessageCacheArgs e)
		{
			var handler = Message;
			if (handler != null) handler(e);
		}

		public void Dispose()
		{
			_client.OnServerNotify -= OnServerNotify;
			OnDisposed(EventArgs.Empty);
		}

		public void Clear(string id)
		{
			lock (_messages)
			{
				// Clear keeps the key and empties the builder, so Messages then returns an empty
				// string, the same as for an unknown id.
				if (_messages.ContainsKey(id))
					_messages[id].Length = 0;
			}
		}

		public string Messages(string id)
		{
			lock (_messages)
			{
				if (_messages.ContainsKey(id))
					return _messages[id].ToString();
			}
			return  string.Empty;
		}

		public ISite Site
		{
			get { return _site; }
			set { _site = value; }
		}

		private void OnDisposed(EventArgs e)
		{
			if (Disposed != null) Disposed(this, e);
		}
	}
}
