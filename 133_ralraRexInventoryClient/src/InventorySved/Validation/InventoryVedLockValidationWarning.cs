/*
 * Warning built by trying to take a lock on the given item's INVENTORY_VED record and releasing it
 * at once. If Lock throws, the record is reported as open for editing. Unlock runs only when the
 * lock was actually taken.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.MetaData;

namespace ralraRex.Inventory.Client.InventorySved.Validation
{
    class InventoryVedLockValidationWarning : BaseValidationWarning
    {
        public InventoryVedLockValidationWarning(InventoryVedRowItem item)
        {
            var ml = new MetaBindableLock("INVENTORY_VED", item.Guid);

            var ok = false;
            try
            {
                ml.Lock();
                ok = true;
            }
            catch
            {
                _message = "Ведомость открыта на изменение.";
            }
            finally
            {
                if (ok)
                    ml.Unlock();
            }
        }
    }
}
