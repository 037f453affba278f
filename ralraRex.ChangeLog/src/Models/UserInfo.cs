namespace ralraRex.ChangeLog.Models
{
	/// <summary>
	/// Who made a change: the user's login and name in the program and the operating system user.
	/// </summary>
	public class UserInfo
	{
		public string AppLogin { get; set; }

		public string AppHumanName { get; set; }

		public string OsUser { get; set; }
	}
}
