using System;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Locks
{
	public static class PersistentConnectionLockExtensions
	{
		/// <summary>
		/// Takes the lock or throws TimeoutException when another holder keeps it for the whole
		/// timeout.
		/// </summary>
		public static void Lock(this IPersistentConnectionLock @lock, TimeSpan timeout)
		{
			if (!@lock.TryLock(timeout))
				throw new TimeoutException(string.Format("Не удалось получить блокировку {0} {1} за {2}", @lock.Entity, @lock.Key, timeout));
		}
	}
}
