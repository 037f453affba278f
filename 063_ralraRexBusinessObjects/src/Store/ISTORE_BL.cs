/*
 * Store contract: store list, default store id, goods remains filtered by goods, store and
 * contractor, and movement as DataSet.
 */
using System.Collections;
using System.Data;

namespace ralraRex.BusinessObjects.Store
{
    public interface ISTORE_BL
    {
        IList GetStoreList();
        long GetDefaultStoreId();

        IList GetGoodsRemains(long goodId, long storeId,
            long contractorId, bool showNotNullRemain);

        DataSet GetGoodsMovement(long storeId, long goodsId, long producerId);
    }
}
