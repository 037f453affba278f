using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A call to the other side over remoting failed (the connection broke or the other side is
	/// gone); the cause, when known, is the inner exception.
	/// </summary>
	[Serializable]
	public class RemotingOperationException : Exception
	{
		public RemotingOperationException()
			: base("Нет связи с сервером")
		{
		}

		public RemotingOperationException(Exception inner)
			: base("Нет связи с сервером: " + inner.Message, inner)
		{
		}

		protected RemotingOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
