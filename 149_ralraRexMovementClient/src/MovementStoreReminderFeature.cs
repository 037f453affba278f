/*
 * Binds the base store-reminder feature to a movement's source store. Both the read and the write
 * use ID_STORE_FROM and ignore storeTypeCheckMode, and the document is identified by type id 8 and
 * mnemocode "MOVEMENT".
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client
{
    internal class MovementStoreReminderFeature : StoreReminderFeature
    {
        protected override long GetStore(object editObject, int storeTypeCheckMode)
        {
            return (editObject as MOVEMENT).ID_STORE_FROM;
        }

        protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
        {
            (editObject as MOVEMENT).ID_STORE_FROM = idStore;
        }

        protected override int DocumentTypeId => 8;
        protected override string Mnemocode => "MOVEMENT";
    }
}
