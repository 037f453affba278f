using System;
using ralraRex.Messaging.Interfaces.Handlers;

namespace ralraRex.Messaging.Interfaces.Infrastructure
{
	/// <summary>
	/// A source of messages that hands each of them to its subscribers; disposing it stops it.
	/// </summary>
	public interface IObservable<out T> : IDisposable
	{
		object Id { get; set; }

		void Subscribe(ISubscriber<T> subscriber);
	}
}
