using System;
using System.Collections.Concurrent;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Периодический опрос входящих документов ГИС "Маркировка" (/documents/income за 30 дней, по
    /// 100 документов) вызовами <see cref="GTINAcceptService{T}"/>: каждый документ, которого еще нет в
    /// кеше входящих документов, загружается и ждет <see cref="GTINInboxConverter"/>; период -
    /// настройка GTINCachePeriodSeconds.
    /// </summary>
    public class GTINInboxLoader : IIntervalProcess
    {
        private const int PageSize = 100;

        /// <summary>Загруженные документы, еще не сохраненные конвертером.</summary>
        public static readonly ConcurrentDictionary<Guid, GTINInboxDocument> Loaded = new ConcurrentDictionary<Guid, GTINInboxDocument>();

        private readonly GTINAcceptService<GTINInboxDocument> _service = new GTINAcceptService<GTINInboxDocument>();

        public int PeriodMilliseconds
        {
            get { return Kz<GTINCachePeriodSeconds>.As.As<int>() * 1000; }
        }

        public void Execute()
        {
            for (int start = 0; ; start += PageSize)
            {
                var request = new mark_doc_filter_request
                {
                    count = PageSize,
                    start_from = start,
                    filter = new mark_doc_filter { start_date = DateTime.Now.Date.AddDays(-30) }
                };
                var page = Kz.Async.Wait(() => _service.GetIncomeDocumentsAsync(request), false);
                if (page == null || page.documents == null)
                    return;

                foreach (var listed in page.documents)
                {
                    if (Kz.Cache.Document.Get(listed.document_id) != null || Loaded.ContainsKey(listed.document_id))
                        continue;

                    try
                    {
                        var document = Kz.Async.Wait(() => _service.GetDocument<GTINInboxDocument>(listed.document_id), false);
                        document.document_id = listed.document_id;
                        Loaded[listed.document_id] = document;
                    }
                    catch (Exception exception)
                    {
                        // Документ, который не удалось загрузить, пробуется снова в следующий раз.
                        Kz.Log.Trace("Ошибка получения входящего документа ID={0}: {1}", listed.document_id, exception.Message);
                    }
                }

                if (page.documents.Length < PageSize)
                    return;
            }
        }
    }
}
