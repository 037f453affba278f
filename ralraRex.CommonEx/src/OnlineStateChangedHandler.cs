using System;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The workstation's connection to the server changed; error is why it went offline.
	/// </summary>
	public delegate void OnlineStateChangedHandler(OnlineState onlineState, Exception error);
}
