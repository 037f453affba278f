/*
 * Checks the status of one queued request per Guid. ProcessElement fills a log unit from the
 * stored document, calls service.GetRequestDocumentsEx and passes the unit, response and id to
 * RegisterProcessResponse. ProcessResponse takes a RequestInfo that holds those same three values
 * and picks the next step. On success it caches the documents, and the first document's status
 * decides whether the request goes to DownloadTicketManager or is polled here again. On failure it
 * records the error, and a 401 or 429 leads to a retry; in both cases the unit is then finished,
 * written through infoWriter, and the response disposed.
 */
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Processes.CacheProcess;
using System;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class GetRequestInfoManagerEx : GetRequestInfoManager
    {
        protected override void ProcessResponse(object state, bool timedOut)
        {
            var reqState = (RequestInfo)state;

            var response = reqState.Response;

            var requestId = reqState.RequestId;

            var exchangeUnit = reqState.ExchangeUnit;

            if(response.IsSuccess){

                var result = response.GetResponse<request_documents>();

                if (result.documents != null && result.documents.Any())
                {
                    RequestCacheManager.Instance.AddRequest(result, requestId);
                }

                if (result.documents != null && result.documents.Any())
                {
                    // Only the first document's status is checked. Reject or accepted means the
                    // request is settled, and its document_id goes to DownloadTicketManager with
                    // 15. Any other status puts the same request id back into this queue with 30.
                    var doc = result.documents[0];
                    
                    if (doc.doc_status == doc_status_enum.reject || doc.doc_status == doc_status_enum.accepted)
                    {
                        DownloadTicketManager.Instance.AddRequest(doc.document_id, 15);
                    }
                    else
                    {
                        // An empty id cannot be polled again, so it is recorded as an error instead
                        // of queuing a request that can never resolve.
                        if (requestId == Guid.Empty)
                        {
                            exchangeUnit.Error = "Пустой идентификатор запроса";
                        }
                        else
                        {
                            AddRequest(requestId, 30);
                        }
                    }
                } 

            }else{
                // The exception message becomes the unit's error text, and the same message goes
                // to the trace together with the request id.
                exchangeUnit.Error = response.ErrorException.Message;

                GTINUtils.Trace(Kz.Log, "GetRequestInfoManagerEx {0} {1}", requestId, response.ErrorException.Message);

                // When StatusCode is null, or holds any code other than 401 or 429, nothing is
                // requeued and only the failure is logged.
                if (response.StatusCode != null)
                {
                    switch (response.StatusCode.Value)
                    {
                        case System.Net.HttpStatusCode.Unauthorized:
                            // On 401 the token is reset synchronously before the unit is logged;
                            // the request itself is then queued again with 30.
                            service.ResetAuthToken().Wait();
                            AddRequest(requestId, 30);
                            break;
                        case (System.Net.HttpStatusCode)429:

                            // A 429 goes to RepeatReqeust, not to AddRequest, so it does not take
                            // the 30 used in the other retries.
                            RepeatReqeust(requestId);

                            break;
                    }
                }

            }

            // This runs after every response, including ones that were just requeued, so each
            // attempt leaves its own record. ElapsedMilliseconds comes from the response, not from
            // DateStart.
            exchangeUnit.Status = response.IsSuccess ? "success" : "failure";

            exchangeUnit.DateFinish = DateTime.Now;
        
            exchangeUnit.ElapsedMilliseconds = response.ExecutionMilliseconds;

            infoWriter.WriteInfo(exchangeUnit);

            // Disposed only at the end, after GetResponse, ErrorException, StatusCode and
            // ExecutionMilliseconds have all been read.
            response.Dispose();

        }


        protected override async Task ProcessElement(Guid element)
        {

            var uuid = element;

            var unit = new ExchangeInfoUnitSimple();

            // The stored document is read before the call, so its shipper, receiver and sender IP
            // can go into the log unit.
            var reqdoc = QueueSendDocumentManager.Instance.GetKizDocument(element);

            {

                unit.RequestId = uuid;

                unit.DateStart = DateTime.Now;

                unit.OpType = ExchangeType.getRequestDocumentInfo;

                unit.ShipperId = reqdoc.ShipperId;

                unit.ReceiverId = reqdoc.ReceiverId;

                unit.IPSender = reqdoc.IpSender;

            }

            var response = await service.GetRequestDocumentsEx(uuid);

            RegisterProcessResponse(unit, response, element);

        }

    }
}
