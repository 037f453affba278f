namespace ralraRex.Rest.Configurations
{
	/// <summary>
	/// How to reach a REST service: its base address, the sign-in and the proxy. Set in code or
	/// read from JSON; Load reads nothing. Source tells where the settings came from.
	/// </summary>
	public class EmptyRestConfiguration
	{
		public EmptyRestConfiguration()
		{
			Source = "Code";
		}

		public string Source { get; set; }

		public string BaseAddress { get; set; }

		public string User { get; set; }

		public string Password { get; set; }

		public bool UseProxy { get; set; }

		public string ProxyAddress { get; set; }

		public int ProxyPort { get; set; }

		public string ProxyUser { get; set; }

		public string ProxyPassword { get; set; }

		public virtual void Load()
		{
		}
	}
}
