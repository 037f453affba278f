/*
 * Decides whether a cheque item's quantity may be changed. A business-logic event lets subscribers
 * say whether a check is needed. If it is, the security manager is asked, and a lot whose goods
 * group allows quantity edits turns a refusal into permission.
 */
using System;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;

using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic.Events;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    public static class OperationPermissionManager
    {
        public static bool AddChequeItemAllowed(Guid idLotGlobal)
        {
            var args = new RequestCheckPermissionLotQuantityEventArgs();

            // When args.Check stays false after the event, the change is allowed without asking.
            BusinessLogicEvents.Instance.OnRequestChangeLotQuantity(null, args);

            if (args.Check)
            {
                bool allowed = false;
                try
                {
                    allowed = OperationPermitionIsAllowed(ArmSecurityOperation.EditChequeItemWithLimitQuantity,
                                                          throwException: true,
                                                          idLotGlobal: idLotGlobal);
                }
                catch (Exception e)
                {
                    // Any exception from the check is rethrown as
                    // OperationPermissionRequestException with the same message.
                    throw new OperationPermissionRequestException(e.Message);
                }

                if (!allowed)
                    return false;
            }

            return true;
        }

        public static bool OperationPermitionIsAllowed(ArmSecurityOperation securityOperation, bool throwException,
                                                       string operationName = null, Guid? idLotGlobal = null)
        {
            var isGoodsGroupAllowEdit = false;
            if (securityOperation == ArmSecurityOperation.EditChequeItemWithLimitQuantity && idLotGlobal != null)
            {
                isGoodsGroupAllowEdit = IsGoodsGroupAllowEdit(idLotGlobal.Value);

                // When the goods group allows editing, throwing is switched off so that a refusal
                // returns false instead of raising. The method then returns isGoodsGroupAllowEdit,
                // which is true. Example: group allows and security says no gives true.
                if (throwException)
                    throwException = !isGoodsGroupAllowEdit;
            }

            var operationAllow = ArmSecurityManager.OperationPermitionIsAllowed(securityOperation, throwException, operationName);
            if (!operationAllow)
                return isGoodsGroupAllowEdit;

            return true;
        }

        private static bool IsGoodsGroupAllowEdit(Guid idLotGlobal)
        {
            var memoryCache = MemoryCacheManager.Create();

            var stockCache = new StocksCache(memoryCache);

            var cache = stockCache.GetCache();

            // A missing cache, or a lot absent from it, counts as not allowed.
            if (cache == null || !cache.ContainsKey(idLotGlobal))
                return false;

            return cache[idLotGlobal].GOODS_GROUP_ALLOW_EDIT_QTY;
        }
    }
}
