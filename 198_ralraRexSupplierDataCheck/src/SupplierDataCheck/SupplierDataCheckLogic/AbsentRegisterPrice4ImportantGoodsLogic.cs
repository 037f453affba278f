/*
 * Flags a line whose cached goods entity is marked Important while the line's RegisterPrice is
 * exactly zero. Any nonzero register price, or goods that are not important, leaves both messages
 * unset.
 */
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    internal class AbsentRegisterPrice4ImportantGoodsLogic : BaseSupplierDataCheckLogic
    {
        public override void InnerCheck(ISupplierDataCheckEnvironment environment,
                                        ISupplierDataCheckItem item,
                                        SupplierDataCheckValidationState state,
                                        SupplierDataCheckMessages checkMessages,
                                        IEntityCache cache)
        {
            var goods = cache.GetEntity<SupplierDataCheckGoods>(item.IdGoods);
            // RegisterPrice is tested first, so goods.Important is read only for lines whose
            // register price is zero, although the goods entity is fetched for every item.
            if (item.RegisterPrice != 0 || !goods.Important)
            {
                return;
            }

            checkMessages.Message = SysMessage.GetMessage("DATA_CONTROL_ABSENT_REGISTER_PRICE_4_IMPORTANT_GOODS");
            checkMessages.SummaryMessage = SysMessage.GetMessage("DATA_CONTROL_ABSENT_REGISTER_PRICE_4_IMPORTANT_GOODS_S");
        }
    }
}
