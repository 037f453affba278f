using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The proxy server of the system option PROXY_SERVER (kept as XML): whether to use it, its
	/// address and port, and the account to sign in with.
	/// </summary>
	public class ProxySettings
	{
		[XmlProperty]
		public bool UseProxy { get; set; }

		[XmlProperty]
		public string Address { get; set; }

		[XmlProperty]
		public int Port { get; set; }

		[XmlProperty]
		public string User { get; set; }

		[XmlProperty]
		public string Password { get; set; }
	}
}
