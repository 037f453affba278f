using System;
using System.Collections.Generic;
using ralraRex.Messaging.Handlers;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using Xunit;

namespace ralraRex.Messaging.Tests
{
	public class RequestDispatcherTests
	{
		public class Request { public int Number; }
		public class Response { public int Number; }

		private class Store : IMessageStore<Request>
		{
			public readonly HashSet<Request> Saved = new HashSet<Request>();
			public readonly HashSet<Request> Processed = new HashSet<Request>();
			public readonly Dictionary<Request, int> Errors = new Dictionary<Request, int>();

			public bool Exists(Request message) { return Saved.Contains(message); }
			public bool IsProcessed(Request message) { return Processed.Contains(message); }
			public bool IsSent(Request message) { return false; }
			public void Save(Request message) { Saved.Add(message); }
			public void MarkAsProcessed(Request message) { Processed.Add(message); }
			public void MarkAsSent(Request message) { }
			public void MarkAsError(Request message) { Errors[message] = GetErrorsCount(message) + 1; }
			public bool IsMaxErrorsExceeded(Request message) { return GetErrorsCount(message) >= 2; }
			public int GetErrorsCount(Request message) { int count; return Errors.TryGetValue(message, out count) ? count : 0; }
			public void Dispose() { }
		}

		private class Replies : IQueue<Response>
		{
			public readonly List<Response> Pushed = new List<Response>();
			public void Push(Response message) { Pushed.Add(message); }
			public Response Pop() { return null; }
		}

		private class Handler : IRequestHandler<Request, Response>
		{
			public int Calls;
			public bool Fail;

			public object Id { get; set; }

			public bool HandleMessage(Request incomingMessage, out Response outgoingMessage)
			{
				Calls++;
				if (Fail)
					throw new InvalidOperationException("db down");
				outgoingMessage = new Response { Number = incomingMessage.Number * 10 };
				return true;
			}
		}

		[Fact]
		public void ARequestIsHandledOnceAndItsReplyIsSent()
		{
			var store = new Store();
			var replies = new Replies();
			var handler = new Handler();
			var dispatcher = new RequestDispatcher<Request, Response>(handler, replies, store);
			var request = new Request { Number = 4 };

			Assert.True(dispatcher.HandleMessage(request));
			Assert.True(dispatcher.HandleMessage(request));

			Assert.Equal(1, handler.Calls);
			Assert.Equal(40, Assert.Single(replies.Pushed).Number);
			Assert.Contains(request, store.Saved);
			Assert.Contains(request, store.Processed);
		}

		[Fact]
		public void AFailingRequestIsRetriedUntilItsErrorsRunOut()
		{
			var store = new Store();
			var replies = new Replies();
			var dispatcher = new RequestDispatcher<Request, Response>(new Handler { Fail = true }, replies, store);
			var request = new Request();

			Assert.False(dispatcher.HandleMessage(request));
			Assert.DoesNotContain(request, store.Processed);
			Assert.True(dispatcher.HandleMessage(request));

			Assert.Equal(2, store.GetErrorsCount(request));
			Assert.Contains(request, store.Processed);
			Assert.Empty(replies.Pushed);
		}
	}
}
