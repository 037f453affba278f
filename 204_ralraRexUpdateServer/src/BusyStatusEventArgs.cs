/*
 * Carries the server's new BusyStatus to BusyStatusChanged handlers; BusyStatusHandler creates it
 * only when the state changes.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	[Serializable]
	public class BusyStatusEventArgs : EventArgs
	{
		public BusyStatusEventArgs(BusyStatus busyStatus)
		{
			BusyStatus = busyStatus;
		}

		public BusyStatus BusyStatus { get; private set; }
	}
}
