/*
 * Resolves the processing outcome of a marking document in one of two ways: from the result header
 * the send service returns for the stored document id, or from a ticket XML held in the ticket
 * cache. Both paths end by handing the result to the factory together with the KizDocument.
 */
#region

using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Processes.QeueProcesses;

#endregion

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Обработчик документов по инфо кизов
    /// </summary> 
    public class DocInfoResolver : DocumentResolver
    {
        #region Construct and Properties

        /// <summary>
        /// Обработчик документов по инфо кизов
        /// </summary> 
        public DocInfoResolver(GTINSendService sendService, document doc)
            : base(sendService, doc)
        {
        }

        #endregion

        #region Result

        /// <summary>
        /// Проверить и добавить результат обработки документа 
        /// </summary>
        /// <param name="doc">Документ</param>
        /// <param name="factory">Поставщик интерфейсов по группе упаковок</param>
        public override void ResolveResult(KizDocument doc, IGTINFactory factory)
        {
            // Blocks until the send service returns the result header for
            // DocumentInfo.document_id, so the method stays synchronous for its caller.
            var resultLoadKiz =
                 BaseProcesses.GTINAsync.Wait(Kz.Async, () => SendService.GetDocument<result_header>(DocumentInfo.document_id), false);

            // Only the first entry of results is read, so the header must hold at least one.
            doc.ProcessingResult = resultLoadKiz.results[0].operation_result;

            // A blank operation id leaves any OperationId already on the document in place rather
            // than clearing it.
            if (!string.IsNullOrWhiteSpace(resultLoadKiz.results[0].operation_id))
            {
                doc.OperationId = resultLoadKiz.results[0].operation_id;
            }

            factory.GetResult(resultLoadKiz, doc);

        }
        #endregion

        #region Ticket
        /// <summary>
        /// Разобрать XML билет 
        /// </summary>
        /// <param name="doc">Документ</param>
        /// <param name="factory">Поставщик интерфейсов по группе упаковок</param>
        /// <returns></returns>
        public override bool ResolveTicket(KizDocument doc, IGTINFactory factory)
        {

            var tiketDocId = doc.DocumentOutId;
            var dataRequest = TicketCacheManager.Instance.GetRequest(tiketDocId);

            // With no cached ticket yet, the outgoing document id is queued for download and false
            // is returned without touching the document.
            if (string.IsNullOrEmpty(dataRequest))
            {
                DownloadTicketManager.Instance.AddRequest(tiketDocId);
                return false;
            }

            var ticketInfo = Kz.Xml.Read<ticket>(dataRequest);

            var result = ticketInfo.ToResult();

            factory.GetResult(result, doc);

            return true;
        }

        #endregion
    }
}
