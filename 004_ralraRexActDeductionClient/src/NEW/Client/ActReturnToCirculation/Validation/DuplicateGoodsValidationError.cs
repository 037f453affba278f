/*
 * Sets a row message and a document-level summary when ActReturnToCirculationUtils.IsDuplicateItem
 * reports that the given item repeats within the return-to-circulation act.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class DuplicateGoodsValidationError : BaseSummaryValidationError
    {
        public DuplicateGoodsValidationError(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            ACT_RETURN_TO_CIRCULATION_ITEM duplicateItem;

            // IsDuplicateItem decides what counts as a duplicate. This class only turns a true
            // result into the two texts.
            if (ActReturnToCirculationUtils.IsDuplicateItem(obj, item, out duplicateItem))
            {
                _message = "Товар подобран в документ несколько раз";
                _summaryMessage = "Некоторые товары подобраны в документ несколько раз";
            }
        }
    }
}
