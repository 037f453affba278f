/*
 * Flags a market contract whose plan period for the sales-sum parameter is set inconsistently.
 */
using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    internal class InvalidMarketContractPlanSaleSumPeriodValidationError : BaseValidationError
    {
        public InvalidMarketContractPlanSaleSumPeriodValidationError(MarketContract mc)
        {
            // Both dates unset passes, and so does DateFrom alone. DateTo without DateFrom fails.
            // With both set, DateFrom must be strictly earlier than DateTo.
            if ((mc.PlanSaleSumDateFrom == DateTime.MinValue && mc.PlanSaleSumDateTo != DateTime.MinValue) ||
                (mc.PlanSaleSumDateTo != DateTime.MinValue && mc.PlanSaleSumDateFrom >= mc.PlanSaleSumDateTo))
            { 
                _message = "Неверный период, на который задан план для параметра 'Продажи-Сумма'";
            }
        }
    }
}
