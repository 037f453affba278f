using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Base of the server's business logic components: the server host publishes them over
	/// remoting, and they live as long as the server does.
	/// </summary>
	public class ServerComponent : MarshalByRefObject
	{
		public ServerComponent()
		{
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
