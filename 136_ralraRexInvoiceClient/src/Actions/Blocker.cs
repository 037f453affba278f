/*
 * Takes the INV_BLOCK lock for a row guid and lets the user resolve a lock that is already held
 * through UnlockForm.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.Actions
{
	internal class Blocker
	{
		public bool TryLock(Guid rowGuid)
		{
			var bindableLock = new MetaBindableLock("INV_BLOCK", rowGuid);
			// Retries until Lock succeeds. UNLOCK releases the lock and tries again, CANCEL throws
			// OperationCanceledException, and any other choice returns false.
			do
			{
				try
				{
					bindableLock.Lock();
					break;
				}
				catch (LockException exc)
				{
					var unlock = UnlockForm.Show(exc);
					if (unlock == UnlockOption.UNLOCK)
						Unlock(rowGuid);
					else if (unlock == UnlockOption.CANCEL)
						throw new OperationCanceledException();
					else
						return false;
				}
			} while (true);

			return true;
		}

		public void Unlock(Guid rowGuid)
		{
			var bindableLock = new MetaBindableLock("INV_BLOCK", rowGuid);
			bindableLock.Unlock();
		}
	}
}
