/*
 * Sends a queued marking document request and turns the outcome into an exchange record and
 * follow-up work. ProcessElement reads the request and its stored document from
 * QueueSendDocumentManager under the same Guid, sends the request, and hands the response to
 * RegisterProcessResponse. ProcessResponse later receives that response packed in a RequestInfo.
 * On success or a 400 reply, the same Guid is queued on GetRequestInfoManager. The send queue
 * entry is removed on success and archived on failure.
 */
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.CacheProcess;
using System;
using System.Net;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class DocumentSendManagerEx : DocumentSendManager
    {
        public DocumentSendManagerEx()
        {
        }

        protected override async Task ProcessElement(Guid element)
        {
            var info = new ExchangeInfoUnitSimple();
            var input = QueueSendDocumentManager.Instance.GetRequest<mark_document_request>(element);
            var kiz_document = QueueSendDocumentManager.Instance.GetKizDocument(element);
            info.RequestId = element;
            // DateStart is taken before the send, but the elapsed time recorded later comes from
            // the response's own ExecutionMilliseconds, not from these timestamps.
            info.DateStart = DateTime.Now;
            info.DocType = input.doc_type;
            // Operation type 1 sets these records apart from the 2 and 3 written by the ticket
            // download and request info managers.
            info.OpType = 1;
            info.ShipperId = kiz_document.ShipperId;
            info.ReceiverId = kiz_document.ReceiverId;
            info.IPSender = kiz_document.IpSender;
            var response = await service.SendAsyncEx(input);
            RegisterProcessResponse(info, response, element);
        }

        protected override void ProcessResponse(object state, bool timedOut)
        {
            var rinfo = (RequestInfo)state;
            var response = rinfo.Response;
            var element = rinfo.RequestId;
            var info = rinfo.ExchangeUnit;
            bool repeat = false;
            Guid? docId = null;
            if (response.IsSuccess)
            {
                var r = response.GetResponse<mark_document_send_response>();
                QueueSendDocumentManager.Instance.RemoveRequest(element);
                // The id returned by the service is stored on the record, while the follow-up
                // queued below still uses the request Guid, not this id.
                docId = Guid.Parse(r.document_id);
                info.DocumentId = docId;
                repeat = true;
            }
            else
            {
                QueueSendDocumentManager.Instance.ArchiveRequest(element);
                info.Error = response.ErrorException.Message;
                Kz.Log.Trace( "DocumentSendManager {0} {1}", element, response.ErrorException.Message);
                // A 400 still gets a follow-up status lookup, a 401 blocks this thread until the
                // auth token is reset, and a 429 hands the element to RepeatReqeust; any other
                // status is only logged.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        repeat = true;
                        break;
                    case HttpStatusCode.Unauthorized:
                        service.ResetAuthToken().Wait();
                        break;
                    case (HttpStatusCode)429:
                        RepeatReqeust(element);
                        break;
                }
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    repeat = true;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    service.ResetAuthToken().Wait();
                }
            }
            info.Status = response.IsSuccess ? "success" : "failure";
            info.DateFinish = DateTime.Now;
            info.ElapsedMilliseconds = response.ExecutionMilliseconds;
            infoWriter.WriteInfo(info);
            // An empty id would queue a status fetch for no request, so it is not queued.
            if (repeat && element != Guid.Empty)
            {
                GetRequestInfoManager.Instance.AddRequest(element, 30);
            }
            // Disposed last, after every field of the response has been read.
            response.Dispose();
        }
    }
}
