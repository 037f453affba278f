/*
 * Runs a queue of request Guids, fetching the documents for each through the send service and
 * writing an exchange record with its timing. The constructor starts the queue with a configured
 * worker count. DocumentSendManagerEx adds Guids to this queue after a successful send or a 400
 * reply.
 */
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class GetRequestInfoManager : QueueManager<Guid>
    {
        protected GetRequestInfoManager()
            : base("Очередь получения информации об отправленных документах")
        {
            var n = Kz<QueueGetRequestInfoParallelNumber>.As.As<byte>();
            StartQueue(n);
        }
        protected GTINSendServiceEx service = new GTINSendServiceEx();
        /// <summary>
        /// The single instance is a GetRequestInfoManagerEx, built when the type is first used, and
        /// building it also starts its queue.
        /// </summary>
        private static GetRequestInfoManager instance = new GetRequestInfoManagerEx();
        public static GetRequestInfoManager Instance
        {
            get { return instance; }
        }
       
        protected override async Task ProcessElement(Guid element)
        {
            var requestId = element;
            var info = new ExchangeInfoUnitSimple();
            var sw = new Stopwatch();
            try
            {
                var kiz_document = QueueSendDocumentManager.Instance.GetKizDocument(element);
                // The Guid goes in RequestId here, whereas the ticket download stores its Guid in
                // DocumentId.
                info.RequestId = requestId;
                info.DateStart = DateTime.Now;
                info.OpType = 3;
                info.ShipperId = kiz_document.ShipperId;
                info.ReceiverId = kiz_document.ReceiverId;
                info.IPSender = kiz_document.IpSender;
                sw.Start();
                await service.GetRequestDocumentsExAsync(requestId);
                info.Status = "success";
            }
            catch (Exception e)
            {
                info.Status = "failure";
                info.Error = e.Message;
                Kz.Log.Trace( e.ToString());
            }
            finally
            {
                sw.Stop();
                info.DateFinish = DateTime.Now;
                info.ElapsedMilliseconds = sw.ElapsedMilliseconds;
                AddProcessingTime(sw.ElapsedMilliseconds);
                infoWriter.WriteInfo(info);
            }
        }
    }
}
