using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;

namespace ralraRex.Messaging.Infrastructure
{
	/// <summary>
	/// A queue that polls for its messages (from the database, through GetMessages) at a fixed
	/// interval, starting one interval after its first subscriber came, and hands each to the
	/// subscribers under the message's lock. A message locked elsewhere is left for the next
	/// round. Pushed messages go through SaveMessage; by default they are kept in memory and
	/// handed out in the next round.
	/// </summary>
	public abstract class DatabaseQueue<T> : Interfaces.Infrastructure.IObservable<T>, IQueue<T>, IDisposable
	{
		private static readonly Logger Logger = LogManager.GetLogger(typeof(DatabaseQueue<T>).ExplainName());

		private readonly LockManager lockManager;
		private readonly TimeSpan interval;
		private readonly Func<IEnumerable<T>> getMessages;
		private readonly SubscriberList<T> subscribers = new SubscriberList<T>();
		private readonly ConcurrentQueue<T> pushed = new ConcurrentQueue<T>();
		private readonly object timerLock = new object();
		private Timer timer;
		private int running;
		private bool disposed;

		protected DatabaseQueue(LockManager lockManager, TimeSpan interval)
			: this(lockManager, interval, null)
		{
		}

		protected DatabaseQueue(LockManager lockManager, TimeSpan interval, Func<IEnumerable<T>> getMessages)
		{
			if (lockManager == null)
				throw new ArgumentNullException("lockManager");
			if (interval <= TimeSpan.Zero)
				throw new ArgumentOutOfRangeException("interval");
			this.lockManager = lockManager;
			this.interval = interval;
			this.getMessages = getMessages;
		}

		public object Id { get; set; }

		public void Subscribe(ISubscriber<T> subscriber)
		{
			subscribers.Add(subscriber);
			lock (timerLock)
			{
				if (disposed)
					throw new ObjectDisposedException(ToString());
				if (timer == null)
					timer = new Timer(state => ProcessMessages(), null, interval, interval);
			}
		}

		public void Push(T message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			SaveMessage(message);
		}

		/// <summary>
		/// Not offered: a polling queue hands its messages to its subscribers.
		/// </summary>
		public T Pop()
		{
			throw new NotSupportedException("Очередь " + this + " передает сообщения подписчикам");
		}

		/// <summary>
		/// The messages of one round.
		/// </summary>
		protected virtual IEnumerable<T> GetMessages()
		{
			return getMessages == null ? Enumerable.Empty<T>() : getMessages();
		}

		protected virtual void SaveMessage(T message)
		{
			pushed.Enqueue(message);
		}

		/// <summary>
		/// Decides whether a message is handed to the subscribers in this round.
		/// </summary>
		protected virtual void MessageHandling(T message, out bool accept)
		{
			accept = true;
		}

		/// <summary>
		/// Called after the subscribers had the message; isHandled tells whether one handled it.
		/// </summary>
		protected virtual void MessageHandled(T message, bool isHandled)
		{
		}

		/// <summary>
		/// One round: every message is offered once. A round still running when the next is due
		/// makes that one skip.
		/// </summary>
		public void ProcessMessages()
		{
			if (Interlocked.Exchange(ref running, 1) == 1)
				return;
			try
			{
				T message;
				List<T> round = new List<T>();
				while (pushed.TryDequeue(out message))
					round.Add(message);
				foreach (T item in round.Concat(GetMessages()))
				{
					if (disposed)
						break;
					if (item == null)
						continue;
					Process(item);
				}
			}
			catch (Exception e)
			{
				Logger.Error(e, "Ошибка чтения сообщений очереди {0}", this);
			}
			finally
			{
				Interlocked.Exchange(ref running, 0);
			}
		}

		private void Process(T message)
		{
			IDisposable handle;
			if (!lockManager.TryLock(LockManager.GetKey(message), TimeSpan.Zero, out handle))
				return;
			using (handle)
			{
				bool accept;
				MessageHandling(message, out accept);
				if (!accept)
					return;
				bool handled = subscribers.Dispatch(message, Id);
				MessageHandled(message, handled);
			}
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", GetType().ExplainName(false), Id);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			lock (timerLock)
			{
				disposed = true;
				if (timer != null)
				{
					timer.Dispose();
					timer = null;
				}
			}
		}
	}
}
