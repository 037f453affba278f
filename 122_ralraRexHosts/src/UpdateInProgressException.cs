using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The update server is installing an update now; the client waits and connects later.
	/// </summary>
	[Serializable]
	public class UpdateInProgressException : Exception
	{
		public UpdateInProgressException()
			: base("Выполняется обновление")
		{
		}

		protected UpdateInProgressException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
