/*
 * Splits the ticket download into a send step and a response step. ProcessElement fills an
 * exchange record from the stored document, requests the native ticket, and passes the record,
 * response and Guid to RegisterProcessResponse. ProcessResponse gets them back as a RequestInfo
 * and acts on the status.
 */
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.Processes.CacheProcess;
using System;
using System.Net;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class DownloadTicketManagerEx : DownloadTicketManager
    {
        /// <summary>
        /// A successful receipt is passed to the ticket cache. On 401 the token is reset and the
        /// element is queued again, as on 429. Other errors are only logged.
        /// </summary>
        protected override void ProcessResponse(object state, bool timedOut)
        {
            var rinfo = (RequestInfo)state;
            var response = rinfo.Response;
            var element = rinfo.RequestId;
            var info = rinfo.ExchangeUnit;
            if (response.IsSuccess)
            {
                // The raw response is cached under the same document Guid the element was queued
                // with.
                var r = response.GetNativeResponse();
                TicketCacheManager.Instance.AddRequest(r, element);
            }
            else
            {
                info.Error = response.ErrorException.Message;
                Kz.Log.Trace( "GetRequestInfoManagerEx {0} {1}", element, response.ErrorException.Message);
                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        // Wait blocks this thread until the token reset finishes, so the retry is
                        // queued only after the reset completes.
                        service.ResetAuthToken().Wait();
                        RepeatReqeust(element, 15);
                        break;
                    case (HttpStatusCode)429:
                        RepeatReqeust(element);
                        break;
                }
            }
            info.Status = response.IsSuccess ? "success" : "failure";
            info.DateFinish = DateTime.Now;
            // The timing recorded here comes from the response rather than from a stopwatch.
            info.ElapsedMilliseconds = response.ExecutionMilliseconds;
            infoWriter.WriteInfo(info);
            response.Dispose();
        }

        protected override async Task ProcessElement(Guid element)
        {
            var requestId = element;
            var info = new ExchangeInfoUnitSimple();
            var sw = new Stopwatch();
            // Unlike the base version there is no try block, so an exception from the document
            // lookup or the request escapes this method and no record is written.
            var kiz_document = QueueSendDocumentManager.Instance.GetKizDocument(element);
            info.DocumentId = requestId;
            info.DateStart = DateTime.Now;
            info.OpType = 2;
            info.ShipperId = kiz_document.ShipperId;
            info.ReceiverId = kiz_document.ReceiverId;
            info.IPSender = kiz_document.IpSender;
            sw.Start();
            var response = await service.GetTicketNativeEx(element);
            RegisterProcessResponse(info, response, element);
        }
    }
}
