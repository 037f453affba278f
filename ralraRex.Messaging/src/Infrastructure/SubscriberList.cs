using System;
using System.Collections.Generic;
using NLog;
using ralraRex.Messaging.Interfaces.Handlers;

namespace ralraRex.Messaging.Infrastructure
{
	/// <summary>
	/// The subscribers of a queue, in subscription order. A message is offered to them one after
	/// another until one handles it; a subscriber that throws counts as not handling it.
	/// </summary>
	internal class SubscriberList<T>
	{
		private static readonly Logger Logger = LogManager.GetLogger(typeof(SubscriberList<T>).ExplainName());

		private readonly List<ISubscriber<T>> subscribers = new List<ISubscriber<T>>();

		public void Add(ISubscriber<T> subscriber)
		{
			if (subscriber == null)
				throw new ArgumentNullException("subscriber");
			lock (subscribers)
				subscribers.Add(subscriber);
		}

		public bool Dispatch(T message, object queueId)
		{
			ISubscriber<T>[] current;
			lock (subscribers)
				current = subscribers.ToArray();
			foreach (ISubscriber<T> subscriber in current)
			{
				try
				{
					if (subscriber.HandleMessage(message))
						return true;
				}
				catch (Exception e)
				{
					Logger.Error(e, "Ошибка обработки сообщения {0} подписчиком {1} очереди {2}", message, subscriber, queueId);
				}
			}
			return false;
		}
	}
}
