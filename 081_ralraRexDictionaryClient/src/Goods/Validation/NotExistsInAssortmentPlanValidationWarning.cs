/*
 * Warning-level counterpart of the assortment plan error: it takes both messages from the same
 * GetMessage call and differs only in its base class.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.Goods.Validation
{
    internal class NotExistsInAssortmentPlanValidationWarning : BaseSummaryValidationWarning
    {
        public NotExistsInAssortmentPlanValidationWarning()
        {
            NotExistsInAssortmentPlanValidator.GetMessage(out _message, out _summaryMessage);
        }
    }
}
