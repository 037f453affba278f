using ralraRex.ChangeLog.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// Tells which computer and program the change log entries come from.
	/// </summary>
	public interface IHostInfoProvider
	{
		HostInfo GetHostInfo();
	}
}
