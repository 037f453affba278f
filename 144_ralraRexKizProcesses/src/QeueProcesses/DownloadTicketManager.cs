/*
 * Runs a queue of document Guids, downloading the ticket for each into the cache and writing an
 * exchange record with its timing. The constructor starts the queue with a worker count read from
 * configuration as a byte. Instance holds the one DownloadTicketManagerEx built when the type is
 * first used, so that subclass's overrides are what run.
 */
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.Processes.CacheProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class DownloadTicketManager : QueueManager<Guid>
    {
        protected DownloadTicketManager()
            : base("Очередь скачивания квитанций по отправленным документам")
        {
            var n = Kz<QueueDownloadTiketParallelNumber>.As.As<byte>();
            // The service field is already assigned at this point, because C# runs field
            // initialisers before the constructor body.
            StartQueue(n);
        }
        protected GTINSendServiceEx service = new GTINSendServiceEx();
        private static DownloadTicketManager instance = new DownloadTicketManagerEx();
        public static DownloadTicketManager Instance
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
                info.DocumentId = requestId;
                info.DateStart = DateTime.Now;
                info.OpType = 2;
                info.ShipperId = kiz_document.ShipperId;
                info.ReceiverId = kiz_document.ReceiverId;
                info.IPSender = kiz_document.IpSender;
                sw.Start();
                await service.DownloadTicketToCache(requestId);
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
                // If GetKizDocument throws, the stopwatch never started, so the record and
                // AddProcessingTime both get 0 ms and DateStart stays unset.
                sw.Stop();
                info.DateFinish = DateTime.Now;
                info.ElapsedMilliseconds = sw.ElapsedMilliseconds;
                AddProcessingTime(sw.ElapsedMilliseconds);
                infoWriter.WriteInfo(info);
            }
        }
    }
}
