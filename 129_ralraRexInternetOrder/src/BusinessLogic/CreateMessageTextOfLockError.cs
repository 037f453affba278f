/*
 * Builds a user-facing text from the lock errors stored for an internet order, grouped into
 * shortage errors and missing-goods errors. The business-logic object passed to the constructor
 * supplies the errors through GetInternetRequestLockError, keyed by the order's global ID.
 * CreateMessage returns an empty string when there are none.
 */
using System;
using System.Linq;
using System.Text;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.BusinessLogic
{
    internal class CreateMessageTextOfLockError
    {
        public CreateMessageTextOfLockError(INTERNET_ORDER_BL aInternetOrderBl)
        {
            mInternetOrderBl = aInternetOrderBl;
        }

        private INTERNET_ORDER_BL mInternetOrderBl;

        public string CreateMessage(INTERNET_ORDER aInternetOrder)
        {
            var retValue = new StringBuilder();

            var locErrors = mInternetOrderBl.GetInternetRequestLockError(aInternetOrder.ID_INTERNET_ORDER_GLOBAL);
            if (locErrors.Count == 0)
            {
                return string.Empty;
            }


            // причина: Не хватает серии
            var locReasonQtyErrors = locErrors.Where(x => x.ERROR_MSG.Contains("Не хватает")).ToList();
            // Errors are sorted by a substring of ERROR_MSG, so an error whose text has neither
            // phrase appears in neither section, and one that has both appears in both.
            if (locReasonQtyErrors.Count > 0)
            {
                retValue.Append("По следующим товарам отсутствует требуемое количество (товара не хватает):\n\n");
                locReasonQtyErrors.ForEach(x => retValue.Append(string.Format("\n{0} \t {1} \t {2}\n\t{3}\n", x.APCODE, x.NAME, x.BEST_BEFORE, x.ERROR_MSG)));
            }

            // причина: Отсутствует серия
            var locReasonMissingErrors = locErrors.Where(x => x.ERROR_MSG.Contains("Отсутствует")).ToList();
            if (locReasonMissingErrors.Count > 0)
            {
                // A blank line separates the two sections only when the first section was written.
                if (locReasonQtyErrors.Count > 0)
                {
                    retValue.Append("\n\n");
                }

                retValue.Append("По следующим товарам отсутствует требуемое количество (товара нет):\n\n");
                locReasonMissingErrors.ForEach(x => retValue.Append(string.Format("\n{0} \t {1} \t {2}\n\t{3}\n", x.APCODE, x.NAME, x.BEST_BEFORE, x.ERROR_MSG)));
            }



            return retValue.ToString();
        }
    }
}
