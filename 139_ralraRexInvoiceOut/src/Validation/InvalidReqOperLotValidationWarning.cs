/*
 * Builds a warning message from operational requests and their lots; with a null or empty list on
 * either side, no message is set.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.Request.Client;



namespace ralraRex.InvoiceOut.Validation
{
    class InvalidReqOperLotValidationWarning : BaseValidationWarning
    {
        public InvalidReqOperLotValidationWarning(IEnumerable<REQUEST_OPERATIONAL> reqOperList, IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperLots)
        {
            if (reqOperList != null && reqOperList.Any() && reqOperLots != null && reqOperLots.Any())
            {
                IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperLot = null;
                string mes;
                // Each request adds a header with its NUMBER even when no lot matches it, so the
                // message is non-empty whenever both inputs have entries.
                foreach (var ro in reqOperList)
                {
                    mes = string.Format("По заявке номер {0} найдены неисполненные строки:{1}", ro.NUMBER, System.Environment.NewLine);
                    reqOperLot = reqOperLots.Where(rol => rol.ID_REQUEST_OPERATIONAL_GLOBAL == ro.ID_REQUEST_OPERATIONAL_GLOBAL);
                    if (reqOperLot.Any())
                    {
                        // Lots are matched by ID_REQUEST_OPERATIONAL_GLOBAL. Each line holds the
                        // goods name, Q_REQ and Q_TAKE rounded to two places; for example, 3.456
                        // becomes 3.46.
                        mes += reqOperLot.Aggregate(string.Empty, (x, y) => x + string.Format("Позиция заявки: {1}{0} заказано {2}{0} подобрано {3}{0}", System.Environment.NewLine, y.GOODS_NAME, System.Math.Round(y.Q_REQ, 2), System.Math.Round(y.Q_TAKE, 2)));
                        mes += System.Environment.NewLine;
                    }
                    _message += mes;
                }
            }

        }
    }
}
