using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// A named lock held on a database connection for as long as the connection (or the lock)
	/// lives, such as a run guard of a service. Entity and Key name the locked thing.
	/// </summary>
	public interface IPersistentConnectionLock : IDisposable
	{
		string Entity { get; }

		string Key { get; }

		/// <summary>
		/// False when another holder kept the lock for the whole timeout.
		/// </summary>
		bool TryLock(TimeSpan timeout);

		void Release();
	}
}
