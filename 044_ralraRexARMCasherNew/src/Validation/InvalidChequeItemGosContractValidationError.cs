/*
 * Flags a cheque line whose lot's contract goods Guid is missing from the given list. A null list
 * or a matching entry yields no error.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
    class InvalidChequeItemGosContractValidationError : BaseSummaryValidationError
    {
        public InvalidChequeItemGosContractValidationError(List<Guid> gosContractGoods, Guid lotGosContractGoods)
        {
            if (gosContractGoods is null)
                return;

            if (gosContractGoods.Exists(goods => goods == lotGosContractGoods))
                return;

            _message = "Неверный ГК";
            _summaryMessage = "Для некоторых строк чека указан неверный ГК";
        }
    }
}
