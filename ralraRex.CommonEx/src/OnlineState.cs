namespace ralraRex.CommonEx
{
	/// <summary>
	/// Whether the workstation reaches the server's database: online; half online (the server
	/// answers, but not all of it); offline (lost, it tries again); or disconnected (it works on
	/// its own database by choice). The callers name the states in several ways; each name below
	/// stands for one of them.
	/// </summary>
	public enum OnlineState
	{
		Online = 0,
		Good = Online,
		HalfOnline = 1,
		Offline = 2,
		Disconnected = 3,
		Autonomous = Disconnected
	}
}
