namespace ralraRex.ChangeLog.Models
{
	/// <summary>
	/// Where a change was made: the computer, its address and the program.
	/// </summary>
	public class HostInfo
	{
		public string MachineName { get; set; }

		public string IpAddress { get; set; }

		public string Application { get; set; }
	}
}
