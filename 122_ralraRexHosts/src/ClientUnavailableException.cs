using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The update server does not know the client that checks its connection (it was dropped);
	/// the client connects anew.
	/// </summary>
	[Serializable]
	public class ClientUnavailableException : Exception
	{
		public ClientUnavailableException()
			: base("Клиент не подключен к серверу обновлений")
		{
		}

		protected ClientUnavailableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
