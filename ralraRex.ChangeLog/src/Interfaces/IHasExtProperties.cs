using System.Collections.Generic;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// An entity that adds values of its own to its change log entries (e.g. the lot of a price).
	/// </summary>
	public interface IHasExtProperties
	{
		Dictionary<string, object> GetExtProperties();
	}
}
