using System;
using System.Collections;
using System.Threading.Tasks;
using ralraRex.ChangeLog.Models;

namespace ralraRex.ChangeLog.Interfaces
{
	/// <summary>
	/// Logs changes of entities to the configured sink.
	/// </summary>
	public interface IChangeLogger : IDisposable
	{
		void Log(object entity, ChangeType changeType);

		/// <summary>
		/// Logs each entity as modified, in the background.
		/// </summary>
		Task LogAsync(IEnumerable entities);

		/// <summary>
		/// Writes a test entry; throws when the sink cannot be written.
		/// </summary>
		void SelfTest();
	}
}
