/*
 * Resolves a marking document from the ticket cache: the cached XML for the outgoing document id
 * is parsed as a kiz_info_header and handed to the factory as is, with no conversion step.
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
    public class KizInfoResolver : DocumentResolver
    {
        #region Construct and Properties

        /// <summary>
        /// Обработчик документов по инфо кизов
        /// </summary> 
        public KizInfoResolver(GTINSendService sendService, document doc):base(sendService, doc)
        {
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

            // An empty or missing cache entry queues the outgoing document id for download and
            // returns false without changing the document.
            if (string.IsNullOrEmpty(dataRequest))
            {
                DownloadTicketManager.Instance.AddRequest(tiketDocId);
                return false;
            }

            kiz_info_header ticketInfo = null;

            ticketInfo = Kz.Xml.Read<kiz_info_header>(dataRequest);

            // A parse that yields null also returns false, but unlike the empty-cache case it
            // queues no new download.
            if (ticketInfo == null)
                return false;

            factory.GetResult(ticketInfo, doc);

            return true;
        }

        #endregion
    }
}
