/*
 * Serializable event data that carries the kind of change to a host client collection, so it can
 * cross remoting boundaries.
 */
using System;

namespace ralraRex.UpdateServer
{
	[Serializable]
	public class HostCollectionChangedEventArgs : EventArgs
	{
		private readonly HostClientCollectionChangedType _type;
		public HostCollectionChangedEventArgs(HostClientCollectionChangedType type)
		{
			_type = type;
		}

		public HostClientCollectionChangedType Type
		{
			get { return _type; }
		}
	}
}
