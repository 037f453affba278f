using ralraRex.ChangeLog.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// Tells who the current user is, for the change log.
	/// </summary>
	public interface IUserInfoProvider
	{
		UserInfo GetUserInfo();
	}
}
