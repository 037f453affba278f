using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Server;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Проверка что ИСГ/Заявка ведома уже включена в другой док-т
    /// </summary>
    internal class AlreadyProcessedIsgRequestValidationError : BaseValidationError
    {
        /// <summary>
        /// The error is set only when a request is chosen, its type is exactly "ISG"
        /// (case-sensitive) and it is already processed; otherwise _message is left unset.
        /// </summary>
        public AlreadyProcessedIsgRequestValidationError(ACT_REVALUATION2 obj)
        {
            //Если заявка не указана, то выходим
            if (obj.ID_REVALUATION_REQUEST == 0)
                return;

            //Если не ИСГ, то выходим
            if (obj.REQUEST_TYPE != "ISG")
                return;

            var bl = new RevaluationIsgRequestBl();
            // The current document ID is passed so the document's own inclusion of the request is
            // not reported.
            bool isProcessed = bl.RevaluationIsgRequestIsProc(obj.ID_REVALUATION_REQUEST, obj.ID_ACT_REVALUATION2_GLOBAL);

            if (!isProcessed)
                return;

            _message = "Выбранная заявка на переоценку по ИСГ уже включена в другой документ";
        }
    }
}
