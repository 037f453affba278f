/*
 * Flags a goods line whose ID_GOODS is exactly 0 and sets both the detailed and the summary
 * message; a negative id does not trigger it.
 */
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;

    internal class AbsentGoodsValidationError : BaseSummaryValidationError
    {
        public AbsentGoodsValidationError(GOS_CONTRACT_GOODS goods)
        {
            if (goods.ID_GOODS == 0L)
            {
                this._message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_GOODS_VALIDATION", new object[0]);
                this._summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_GOODS_VALIDATION_S", new object[0]);
            }
        }
    }
}
