namespace ralraRex.CommonEx
{
	/// <summary>
	/// The server's database was tried: whether it answered, and why not.
	/// </summary>
	public delegate void TestServerConnectionHandler(bool isConnected, string errorMessage);
}
