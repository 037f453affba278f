/*
 * Reports a goods that appears on more than one request line while at least one of those lines has
 * an empty lot GUID. At most one message is produced per request, naming the first such goods
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на заполнение GUID-а партии у товара, подобранного в заявку несколько раз
    /// </summary>
    internal class InvalidLotGuidFillingValidationError : BaseValidationError
    {
        public InvalidLotGuidFillingValidationError(BusinessObjects.RevaluationRequest request)
        {
            CheckItems(request.Items);
        }

        private void CheckItems(List<RevaluationRequestItem> items)
        {
            // Counts lines per goods id. For example, goods A on two lines with one empty lot
            // produces a message naming A's text.
            var grps = from itm in items 
                       group itm by itm.IdGoods into g
                       select new { Id = g.Key, Count = g.Count() };

            foreach (var grp in grps)
            {
                if (grp.Count > 1)
                {
                    // A repeated goods whose lines all have lots filled passes. A single line with
                    // an empty lot is never reported.
                    var name = items.FirstOrDefault(itm => itm.IdGoods == grp.Id && itm.LotId == Guid.Empty);
                    if (name != null)
                    {
                        _message = string.Format("Не заполнена партия у товара {0}", name.ItemText);
                        // Stops at the first offending goods in group order, so later ones are not
                        // named.
                        return;
                    }
                }
            }
        }
    }
}
