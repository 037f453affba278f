using System;
using System.Collections.Generic;
using System.Threading;
using ralraRex.Messaging.Interfaces.Messages;

namespace ralraRex.Messaging.Infrastructure
{
	/// <summary>
	/// In-process locks by key: while a message is handled under its key, no other queue of this
	/// process handles a message with the same key. A message's key is its lock key
	/// (ILockableMessage), else its id (IMessage), else the message itself.
	/// </summary>
	public class LockManager
	{
		private readonly Dictionary<object, Entry> locks = new Dictionary<object, Entry>();

		private class Entry
		{
			public int Users;
			public bool Taken;
		}

		public static object GetKey(object message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			ILockableMessage lockable = message as ILockableMessage;
			if (lockable != null && lockable.IdMessage != null)
				return lockable.IdMessage;
			IMessage idMessage = message as IMessage;
			if (idMessage != null)
				return idMessage.IdMessage;
			return message;
		}

		/// <summary>
		/// Waits until the key is free and takes it; disposing the result frees it.
		/// </summary>
		public IDisposable Lock(object key)
		{
			IDisposable handle;
			TryLock(key, Timeout.InfiniteTimeSpan, out handle);
			return handle;
		}

		/// <summary>
		/// Takes the key if it is free within the timeout.
		/// </summary>
		public bool TryLock(object key, TimeSpan timeout, out IDisposable handle)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			handle = null;
			lock (locks)
			{
				Entry entry;
				if (!locks.TryGetValue(key, out entry))
				{
					entry = new Entry();
					locks.Add(key, entry);
				}
				entry.Users++;
				DateTime deadline = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
				while (entry.Taken)
				{
					TimeSpan left = deadline == DateTime.MaxValue ? Timeout.InfiniteTimeSpan : deadline - DateTime.UtcNow;
					if (left != Timeout.InfiniteTimeSpan && left <= TimeSpan.Zero)
					{
						Leave(key, entry);
						return false;
					}
					Monitor.Wait(locks, left);
				}
				entry.Taken = true;
			}
			handle = new Handle(this, key);
			return true;
		}

		private void Release(object key)
		{
			lock (locks)
			{
				Entry entry;
				if (!locks.TryGetValue(key, out entry))
					return;
				entry.Taken = false;
				Leave(key, entry);
				Monitor.PulseAll(locks);
			}
		}

		private void Leave(object key, Entry entry)
		{
			entry.Users--;
			if (entry.Users == 0)
				locks.Remove(key);
		}

		private class Handle : IDisposable
		{
			private LockManager manager;
			private readonly object key;

			public Handle(LockManager manager, object key)
			{
				this.manager = manager;
				this.key = key;
			}

			public void Dispose()
			{
				LockManager owner = Interlocked.Exchange(ref manager, null);
				if (owner != null)
					owner.Release(key);
			}
		}
	}
}
