/*
 * Flags a goods line when no cached SupplierDataCheckAp record exists for its goods in the
 * environment's store, or when that record's Group is "X". The whole check is skipped when
 * TryModuleLicensed reports the AccessSystem module as licensed.
 */
using System;
using ralraRex.MetaData;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class AbsentAPAUGoodsLogic : BaseSupplierDataCheckLogic
    {
        public override void InnerCheck(ISupplierDataCheckEnvironment environment,
                                        ISupplierDataCheckItem item,
                                        SupplierDataCheckValidationState state,
                                        SupplierDataCheckMessages checkMessages,
                                        IEntityCache cache)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.AccessSystem))
            {
                return;
            }

            // The cache key is a tuple of goods id then store id, so the same goods can pass in
            // one store and be flagged in another.
            var dataCheck = cache.GetEntity<SupplierDataCheckAp>(new Tuple<long, long>(item.IdGoods, environment.IdStore));
            if (dataCheck != null && dataCheck.Group != "X")
            {
                return;
            }

            checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_ABSENT_AP_AU_GOODS");
            checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_ABSENT_AP_AU_GOODS_S");
        }
    }
}
