using System;
using NLog;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;

namespace ralraRex.Messaging.Handlers
{
	/// <summary>
	/// Subscribes a request handler to a queue: an incoming message is saved, handled once (a
	/// processed message is not handled again), and the handler's reply is pushed to the reply
	/// queue. A failed handling counts as an error of the message; after the allowed number of
	/// errors the message is given up (marked processed).
	/// </summary>
	public class RequestDispatcher<TIncoming, TOutgoing> : ISubscriber<TIncoming>
		where TOutgoing : class
	{
		private static readonly Logger Logger = LogManager.GetLogger(typeof(RequestDispatcher<TIncoming, TOutgoing>).ExplainName());

		private readonly IRequestHandler<TIncoming, TOutgoing> handler;
		private readonly IQueue<TOutgoing> outgoingQueue;
		private readonly IMessageStore<TIncoming> messageStore;

		public RequestDispatcher(IRequestHandler<TIncoming, TOutgoing> handler, IQueue<TOutgoing> outgoingQueue, IMessageStore<TIncoming> messageStore)
		{
			if (handler == null)
				throw new ArgumentNullException("handler");
			if (outgoingQueue == null)
				throw new ArgumentNullException("outgoingQueue");
			if (messageStore == null)
				throw new ArgumentNullException("messageStore");
			this.handler = handler;
			this.outgoingQueue = outgoingQueue;
			this.messageStore = messageStore;
		}

		public object Id { get; set; }

		public int Priority { get; set; }

		public bool HandleMessage(TIncoming message)
		{
			if (message == null)
				throw new ArgumentNullException("message");
			if (!messageStore.Exists(message))
				messageStore.Save(message);
			else if (messageStore.IsProcessed(message))
				return true;

			TOutgoing reply;
			try
			{
				if (!handler.HandleMessage(message, out reply))
					return false;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Ошибка обработки сообщения {0} обработчиком {1}", message, handler);
				messageStore.MarkAsError(message);
				if (!messageStore.IsMaxErrorsExceeded(message))
					return false;
				Logger.Error("Сообщение {0} не обработано после {1} ошибок и пропускается", message, messageStore.GetErrorsCount(message));
				messageStore.MarkAsProcessed(message);
				return true;
			}

			if (reply != null)
				outgoingQueue.Push(reply);
			messageStore.MarkAsProcessed(message);
			return true;
		}

		public override string ToString()
		{
			return string.Format("{0} ({1}, Priority {2})", GetType().ExplainName(false), Id, Priority);
		}
	}
}
