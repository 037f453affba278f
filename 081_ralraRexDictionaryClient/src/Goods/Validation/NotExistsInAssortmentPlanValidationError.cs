/*
 * Error-level result whose detail and summary messages both come from
 * NotExistsInAssortmentPlanValidator.GetMessage, which the warning variant calls too.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.Goods.Validation
{
    internal class NotExistsInAssortmentPlanValidationError : BaseSummaryValidationError
    {
        public NotExistsInAssortmentPlanValidationError()
        {
            NotExistsInAssortmentPlanValidator.GetMessage(out _message, out _summaryMessage);
        }
    }
}
