using System;
using System.Collections.Generic;
using ralraRex.Messaging;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.Messaging.Messages;
using Xunit;

namespace ralraRex.Messaging.Tests
{
	public class DatabaseQueueTests
	{
		public class OrderMessage : BaseMessage, ILockableMessage
		{
			public OrderMessage(string correlationId)
				: base(Guid.NewGuid(), null, correlationId, "N1", true, string.Empty, null, DateTime.UtcNow, DateTime.UtcNow.AddMinutes(1))
			{
			}

			object ILockableMessage.IdMessage { get { return CorrelationId; } }
		}

		private class Queue : DatabaseQueue<OrderMessage>
		{
			public readonly List<OrderMessage> Stored = new List<OrderMessage>();
			public readonly List<Tuple<OrderMessage, bool>> Handled = new List<Tuple<OrderMessage, bool>>();
			public Func<OrderMessage, bool> Accept = m => true;

			public Queue(LockManager lockManager) : base(lockManager, TimeSpan.FromHours(1)) { }

			protected override IEnumerable<OrderMessage> GetMessages() { return Stored; }

			protected override void MessageHandling(OrderMessage message, out bool accept) { accept = Accept(message); }

			protected override void MessageHandled(OrderMessage message, bool isHandled) { Handled.Add(Tuple.Create(message, isHandled)); }
		}

		private class Subscriber : ISubscriber<OrderMessage>
		{
			private readonly bool result;
			public readonly List<OrderMessage> Seen = new List<OrderMessage>();

			public Subscriber(int priority, bool result) { Priority = priority; this.result = result; }

			public object Id { get; set; }
			public int Priority { get; private set; }

			public bool HandleMessage(OrderMessage message)
			{
				Seen.Add(message);
				return result;
			}
		}

		[Fact]
		public void AMessageGoesToTheSubscribersInOrderUntilOneHandlesIt()
		{
			var queue = new Queue(new LockManager());
			var declining = new Subscriber(1, false);
			var handling = new Subscriber(2, true);
			var last = new Subscriber(3, true);
			queue.Subscribe(declining);
			queue.Subscribe(handling);
			queue.Subscribe(last);
			var message = new OrderMessage("order-1");
			queue.Stored.Add(message);

			queue.ProcessMessages();

			Assert.Single(declining.Seen);
			Assert.Single(handling.Seen);
			Assert.Empty(last.Seen);
			Assert.Equal(Tuple.Create(message, true), Assert.Single(queue.Handled));
		}

		[Fact]
		public void RefusedAndLockedMessagesWaitForALaterRound()
		{
			var locks = new LockManager();
			var queue = new Queue(locks);
			var subscriber = new Subscriber(0, true);
			queue.Subscribe(subscriber);
			var refused = new OrderMessage("order-1");
			var locked = new OrderMessage("order-2");
			queue.Stored.AddRange(new[] { refused, locked });
			queue.Accept = m => m != refused;

			using (locks.Lock("order-2"))
				queue.ProcessMessages();
			Assert.Empty(subscriber.Seen);

			queue.ProcessMessages();
			Assert.Equal(new[] { locked }, subscriber.Seen);
		}

		[Fact]
		public void APushedMessageIsHandedOutInTheNextRound()
		{
			var queue = new Queue(new LockManager());
			var subscriber = new Subscriber(0, false);
			queue.Subscribe(subscriber);
			var message = new OrderMessage("order-3");

			queue.Push(message);
			queue.ProcessMessages();
			queue.ProcessMessages();

			Assert.Equal(new[] { message }, subscriber.Seen);
			Assert.Equal(Tuple.Create(message, false), Assert.Single(queue.Handled));
		}

		[Fact]
		public void TypeNamesShowTheirGenericArguments()
		{
			Assert.Equal("DatabaseQueue<DatabaseQueueTests+OrderMessage>", typeof(DatabaseQueue<OrderMessage>).ExplainName(false));
			Assert.Equal("ralraRex.Messaging.Infrastructure.LockManager", typeof(LockManager).ExplainName());
		}
	}
}
