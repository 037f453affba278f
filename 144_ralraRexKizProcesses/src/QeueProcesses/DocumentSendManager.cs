/*
 * Runs the background queue that sends marking documents by request id, storing each request
 * through QueueSendDocumentManager before queuing it. Load refills the queue from that stored
 * list, and AddRequest adds new requests. ProcessElement, called by the base queue loop, sends one
 * request, then removes the stored request on success or archives it on failure. Every attempt is
 * timed and written out as an exchange statistics record.
 */
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    using Kiz.Extensions.ExchangeInfo;
    using Kiz.Extensions.Markings;
    using Kiz.Extensions.Structures;

    public class DocumentSendManager : QueueManager<Guid>
    {


        protected GTINSendServiceEx service = new GTINSendServiceEx();
        /// <summary>
        /// The shared instance is the DocumentSendManagerEx subclass, created when the class is
        /// first used; the constructor below starts the queue loops at that point.
        /// </summary>
        private static DocumentSendManager instance = new DocumentSendManagerEx();

        protected DocumentSendManager()
            : base("Очередь отправки документов")
        {
            // The configured number is clamped to the range 1 to 10 before it is used.
            var parallel = GTINUtils.As<byte>(Kz<QueueDocumentSendParallelNumber>.As);
            StartQueue(parallel);
        }

        public static DocumentSendManager Instance { get => instance; }

        public void Load()
        {
            // The work runs on a separate task, so Load returns before the queue is refilled.
            Task.Factory.StartNew(() =>
            {
                foreach (var requestId in QueueSendDocumentManager.Instance.GetList())
                {
                    try
                    {
                        var request = RequestCacheManager.Instance.GetRequest<request_documents>(requestId);
                        // A request whose cached entry already lists documents is dropped from the
                        // stored list and is not queued. If the lookup throws, including when no
                        // request comes back, the error is logged and the id is queued anyway.
                        if (request.documents != null && request.documents.Any())
                        {
                            QueueSendDocumentManager.Instance.RemoveRequest(requestId);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        GTINUtils.Trace(Kz.Log, ex.ToString());
                    }

                    // The id is enqueued directly, which bypasses the duplicate check in
                    // AddRequest.
                    queue.Enqueue(requestId);
                }
            });



        }

        public bool AddRequest(mark_document_request request, Kiz.Extensions.Markings.KizDocument kizDocument)
        {

            // Guid.Parse sits outside the try block, so an unparsable request_id throws to the
            // caller.
            var requestId = Guid.Parse(request.request_id);
            if (queue.Any(r => r.Equals(requestId)))
            {
                return false;
            }
            // Errors while storing or enqueuing are only logged; the method still returns true.
            try
            {
                QueueSendDocumentManager.Instance.AddRequest(request, requestId, kizDocument);
                this.AddRequest(requestId);
            }
            catch (Exception e)
            {
                GTINUtils.Trace(Kz.Log, e.ToString());
            }
            return true;
        }




        protected override async Task ProcessElement(Guid element)
        {
            var info = new ExchangeInfoUnitSimple();
            var timer = new Stopwatch();
            var success = false;
            try
            {
                var request = QueueSendDocumentManager.Instance.GetRequest<mark_document_request>(element);
                var kizDocument = QueueSendDocumentManager.Instance.GetKizDocument(element);


                info.RequestId = element;
                info.DateStart = DateTime.Now;
                info.DocType = request.doc_type;
                info.OpType = 1;
                info.ShipperId = kizDocument.ShipperId;
                info.ReceiverId = kizDocument.ReceiverId;
                info.IPSender  = kizDocument.IpSender;
                // The stopwatch starts only around the send, so a failure while reading the stored
                // request leaves the elapsed time at zero.
                timer.Start();
                var response = await service.SendAsync(request);
                // success is set only after document_id parses, so a response without a valid id
                // counts as a failure.
                info.DocumentId = Guid.Parse(response.document_id);
                info.Status = "success";
                success = true;
            }
            catch (Exception ex)
            {
                info.Status = "failure";
                info.Error = ex.Message;
                info.DateFinish = DateTime.Now;
                GTINUtils.Trace(Kz.Log, ex.ToString());
            }
            finally
            {
                timer.Stop();
                info.DateFinish = DateTime.Now;
                info.ElapsedMilliseconds = timer.ElapsedMilliseconds;
                try
                {
                    // A successful send removes the stored request; any failure archives it
                    // instead.
                    if (success)
                    {
                        QueueSendDocumentManager.Instance.RemoveRequest(element);
                    }
                    else
                    {
                        QueueSendDocumentManager.Instance.ArchiveRequest(element);
                    }
                }
                catch (Exception ex)
                {
                    GTINUtils.Trace(Kz.Log, "DocumentSendManager {0} {1}", element, ex.Message);
                }

                // Failures are recorded too, so their elapsed time counts toward the average
                // processing time.
                GetRequestInfoManager.Instance.AddRequest(element);
                this.AddProcessingTime(timer.ElapsedMilliseconds);
                this.infoWriter.WriteInfo(info);
            }

        }

    }
}
