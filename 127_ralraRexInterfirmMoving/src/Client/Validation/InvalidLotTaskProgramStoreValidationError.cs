/*
 * Line validation that the header store is among the stores linked to the lot's task program. A
 * shared LotTaskProgramStoreCache is passed in, so each lot is queried once across all lines. The
 * movement constructor checks the sending main store, and the acceptance act constructor checks
 * the receiving main store, both against the item's ID_LOT_FROM. Check has to run after _cache is
 * assigned.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidLotTaskProgramStoreValidationError : BaseSummaryValidationError
    {
        private readonly LotTaskProgramStoreCache _cache;

        public InvalidLotTaskProgramStoreValidationError( LotTaskProgramStoreCache cache,
            INTERFIRM_MOVING obj, INTERFIRM_MOVING_ITEM item)
        {
            _cache = cache;
            Check(item.ID_LOT_FROM, obj.ID_STORE_FROM_MAIN);
        }

        public InvalidLotTaskProgramStoreValidationError( LotTaskProgramStoreCache cache,
            INTERFIRM_MOVING_ACCEPTANCE_ACT obj, INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            _cache = cache;
            Check( item.ID_LOT_FROM, obj.ID_STORE_TO_MAIN);
        }

        private void Check( long idLot, long idStore)
        {
            // Получим склады для лота
            var stores = _cache[idLot];

            // Если стдано отключение проверки - выходим
            if (stores.Count == 0)
            {
                // An empty list, whether because the option is off or because no stores are
                // linked, turns the check off for that lot.
                return;
            }

            // Если есть склад в списке - выходим
            if (stores.Contains(idStore))
            {
                return;
            }

            // For example, linked stores {10, 12} with header store 11 set both the line message
            // and the summary message.
            _message = "Склад ЦП не соответствует складу отправителю";
            _summaryMessage = "Для некоторых строк документа склад ЦП не соответствует складу отправителю";
        }

    }
}
