/*
 * A validation error that sets its message when the contract's goods list is null or empty; one or
 * more lines pass.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentGoodsCountValidationError : BaseValidationError
    {
        public AbsentGoodsCountValidationError(GOS_CONTRACT obj)
        {
            if (obj.Goods == null || obj.Goods.Count <= 0)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_GOODS_COUNT_VALIDATION");
            }
        }
    }
}
