/*
 * Extends the send service with a staged flow for a KizDocument. If no outer document id is known
 * yet, it tries to restore one from a cached request listing; otherwise it queues a send request.
 * Once an id exists, a DocumentResolver checks the ticket and any error text is reported. Request
 * listings are cached in RequestCacheManager, which the restore step reads back, and tickets can
 * be downloaded into TicketCacheManager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.QeueProcesses;
using ralraRex.Kiz;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Сервис отправки документов на сервис маркировки товаров
    /// поддерживает различные стратегии рассмотрения документов
    /// </summary>
    public class GTINSendServiceEx : GTINSendService
    {
        protected override async Task<string> DocumentProcessing(KizDocument kizDocument, IGTINFactory gtinFactory, object serverDocument)
        {
            // Errors for the current state are cleared first. The first item carrying a non-empty
            // out id then supplies the document's out id; for example, items with ids empty, X and
            // Y give X.
            kizDocument.EraseErrors(gtinFactory.CurrentState);
            KizItem it = kizDocument.Items.FirstOrDefault(i => i.DOCUMENT_OUT_ID != Guid.Empty);

            if (it != null)
            {
                kizDocument.DocumentOutId = it.DOCUMENT_OUT_ID;
            }

            if (kizDocument.DocumentOutId == Guid.Empty)
            {
                // A restored id ends processing with an empty string, skipping both queueing and
                // the ticket check in this call.
                bool restored = TryRestoreDocumentOutIdAsync(kizDocument, gtinFactory);

                if (restored)
                {
                    return string.Empty;
                }

                mark_document_request request = await CreateRequest(kizDocument, serverDocument);
                // The request is handed to the DocumentSendManager queue instead of being sent
                // here, and a fixed status message is returned.
                DocumentSendManager.Instance.AddRequest(request, kizDocument);

                return "Документ поставлен в очередь на отправку в МДЛП";
            }
            else
            {
                return await GetSendInfo(kizDocument, gtinFactory);
            }
        }

        public async Task<request_documents> GetRequestDocumentsExAsync(Guid requestId)
        {
            request_documents value = RequestCacheManager.Instance.GetRequest<request_documents>(requestId);
            request_documents result;
            // A cached listing is used only when it holds at least two documents. With fewer, the
            // server is queried, and an answer with any documents is added to the cache.
            if (value.documents != null && value.documents.Length >= 2)
            {
                result = value;
            }
            else
            {
                value = await GetResult<Guid, request_documents>(GetRequestDocumentsAsync, requestId);
                if (value.documents != null && value.documents.Any())
                {
                    RequestCacheManager.Instance.AddRequest(value, requestId);
                }
                result = value;
            }
            return result;
        }

        public async Task DownloadTicketToCache(Guid documentId)
        {
            string clientRequestIdNative = await GetResult<Guid, string>(GetTicketNativeAsync, documentId);
            TicketCacheManager.Instance.AddRequest(clientRequestIdNative, documentId);
        }

        private bool TryRestoreDocumentOutIdAsync(KizDocument doc, IGTINFactory gtinFactory)
        {
            // The first item with a non-empty REQUEST_OUT_ID picks the request. The matching
            // document in that cached listing is the first whose doc_type is 0 or agrees with the
            // document's KizOperation.
            KizItem item = doc.Items.FirstOrDefault(i => i.REQUEST_OUT_ID.HasValue && i.REQUEST_OUT_ID.Value != Guid.Empty);

            if (null == item)
            {
                return false;
            }

            Guid requestId = item.REQUEST_OUT_ID.Value;
            request_documents documents = RequestCacheManager.Instance.GetRequest<request_documents>(requestId);

            if (documents.documents == null)
            {
                return false;
            }

            document doc1 = documents.documents.FirstOrDefault(d => d.doc_type == 0 || _EKizOperation.AreEquals(d.doc_type, doc.KizOperation));
            if (doc1 == null)
            {
                return false;
            }

            Guid documentOutId = doc1.document_id;
            // Only items from that same request receive the out id, the target state and the
            // request id; items from other requests keep their values.
            foreach (KizItem kItem in doc.Items)
            {
                if (kItem.REQUEST_OUT_ID.HasValue && kItem.REQUEST_OUT_ID.Value == requestId)
                {
                    kItem.DOCUMENT_OUT_ID = documentOutId;
                    kItem.StateOuter = gtinFactory.TargetState;
                    kItem.REQUEST_ID = requestId;
                }
            }

            doc.RequestId = requestId;
            doc.DocumentOutId = documentOutId;

            return true;
        }

        protected override async Task<string> GetSendInfo(KizDocument kizDocument, IGTINFactory gtinFactory)
        {
            string errorText;
            DocumentResolver documentResolver = DocumentResolver.Create(this, kizDocument);

            if (documentResolver == null)
            {
                errorText = null;
            }
            else
            {
                // A failed ticket check writes code -6 with the GTINGetTicketFault text for the
                // current state and returns that text. A passed check returns whatever ErrorOf
                // finds on the document.
                if (documentResolver.ResolveTicket(kizDocument, gtinFactory))
                {
                    errorText = ErrorOf(kizDocument);
                }
                else
                {
                    GTINGetTicketFault fault = new GTINGetTicketFault(kizDocument.DocumentOutId);
                    kizDocument.WriteError(-6, fault.Text, gtinFactory.CurrentState);
                    errorText = fault.Text;
                }
            }
            return errorText;
        }
    }
}
