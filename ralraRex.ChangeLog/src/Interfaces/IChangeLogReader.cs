using System.Collections.Generic;
using ralraRex.ChangeLog.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// A sink the change log can be read back from.
	/// </summary>
	public interface IChangeLogReader
	{
		/// <summary>
		/// The entries of one entity type, newest first, at most count of them.
		/// </summary>
		IList<LogRecord> Read(string typeName, int count);
	}
}
