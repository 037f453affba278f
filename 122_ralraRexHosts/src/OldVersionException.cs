using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The update server refuses a client whose program is older than the server's version; the
	/// client is connected so that it can take the update.
	/// </summary>
	[Serializable]
	public class OldVersionException : Exception
	{
		public OldVersionException()
			: base("Версия программы устарела, необходимо обновление")
		{
		}

		protected OldVersionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
