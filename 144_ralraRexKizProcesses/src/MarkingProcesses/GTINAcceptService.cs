/*
 * Loads incoming marking documents from a remote service and passes each one to a factory that
 * builds the result into a KizDocument. Execute first tries a cached-document shortcut for
 * notification factories. Otherwise it posts the factory's request to the income listing endpoint
 * and walks the returned documents. Each listed document is rebuilt from the local copy if one
 * exists, skipped if it failed to load recently, or downloaded individually. Load failures go into
 * a static map of failure times, so a failing id is retried only after a configured number of
 * minutes.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Net;
    using System.Threading.Tasks;
    using System.Collections.Concurrent;

    using ralraRex.Kiz.AppConfig;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Traces;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Structures;
    using ralraRex.Kiz.Extensions.MarkingIntervals;
    using ralraRex.Kiz.Processes.BaseProcesses;

    /// <summary>
    /// GTIN based income documents accessor.
    /// </summary>
    /// <typeparam name="T">
    /// Income document type. 
    /// </typeparam>
    public class GTINAcceptService<T> : GTINService where T : class, IKizDocEx, new()
    {
        /// <summary>
        /// Retry window in minutes, compared in DocumentExistsInErrorList against the age of the
        /// last recorded failure.
        /// </summary>
        private readonly int ErrorDocumentCacheLifeTimeMinutes = Kz< ErrorDocumentCacheLifetimeMinutes >.As.As< int >();

        #region private members
        /// <summary>
        /// Static, so every instance with the same T shares one map from document id to the UTC
        /// time of its latest load failure; each distinct T has its own map.
        /// </summary>
        private static ConcurrentDictionary<Guid, DateTime> ErrorDocumentCache = new ConcurrentDictionary<Guid, DateTime>();


        /// <summary>
        /// Returns true only while the last failure is younger than the window; unknown ids and
        /// expired entries both give false, so the document is downloaded again.
        /// </summary>
        private bool DocumentExistsInErrorList(Guid documentId)
        {
            if (ErrorDocumentCache.ContainsKey(documentId))
            {
                // With a 30 minute window and a failure 12 minutes ago, 12 < 30 gives true and the
                // document is skipped; after 31 minutes it gives false.
                if ((DateTime.UtcNow - ErrorDocumentCache[documentId]).TotalMinutes < ErrorDocumentCacheLifeTimeMinutes)
                {
                    return true;
                }
            }

            return false;
        }

        private void AddErrorDocument(Guid documentId)
        {
            var now = DateTime.UtcNow;
            // On a repeat failure the later of the stored and current times is kept, so the retry
            // window restarts from the newest failure.
            ErrorDocumentCache.AddOrUpdate(documentId, now, (id, dtLatest) => dtLatest > now ? dtLatest : now);
        }
        #endregion // private members

        #region public Methods
        [GTINFriendlyFault("Не удалось получить входящие документы")]
        public async override Task<KizDocument> Execute(KizDocument kizDocument, IGTINFactory gtinFactory)
        {
            try
            {
                // Clears errors for the current state before this run records new ones.
                kizDocument.EraseErrors(gtinFactory.CurrentState);
                var incomeDocuments = default(mark_doc_filter_response);

                // For notification factories, a locally cached document of the factory's operation
                // type is used instead of any remote request. Only the first such document is
                // processed: the state is saved and the method returns inside the loop.
                var notificationFactory = gtinFactory as IGTINNotificationFactory;
                if (notificationFactory != null)
                {
                    foreach (var document in Kz.Cache.Document.GetAll(notificationFactory.OperationTypeCode))
                    {
                        T item = new T();
                        item.OfKizDocEx(document);
                        gtinFactory.GetResult(item, kizDocument);
                        Kz.Cache.State.Save(kizDocument);
                        return kizDocument;
                    }
                }
                
                // A null request means nothing should be fetched, and the caller receives null
                // instead of the document.
                var request = gtinFactory.CreateRequest(kizDocument);
                if (request == null)
                {
                    return null;
                }
                
                incomeDocuments = await GetIncomeDocumentsAsync(request);
                if (incomeDocuments == null || incomeDocuments.documents == null)
                {
                    return null;
                }

                // Reports the number of documents in this response, while the trace below logs the
                // server's total field.
                notificationFactory.With(x =>
                {
                    x.SetTotalLoadedDocuments(incomeDocuments.documents.Length);
                });
                
                Kz.Log.Trace("Получено документов: {0}", incomeDocuments.total);
                
                foreach (var document in incomeDocuments.documents)
                {
                    T incomeDocument = default(T);
                    // Three cases: the local copy is converted into T; a recent failure causes a
                    // skip with a trace; otherwise the document is downloaded.
                    KizDocEx document2Process = Kz.Cache.Document.Get(document.document_id);

                    if (document2Process != null)
                    {
                        incomeDocument = new T();
                        incomeDocument.OfKizDocEx(document2Process);
                    }
                    else if (this.DocumentExistsInErrorList(document.document_id))
                    {
                        Kz.Log.Trace("Документ {0} обнаружет в кеше ошибок загрузки. Повтораная попытка загрузки производится раз в {1} минут", document.document_id, this.ErrorDocumentCacheLifeTimeMinutes);
                    }
                    else
                    {
                        Kz.Log.Trace("Загрузка документа [id={0}, date={1}, sender={2}]", document.document_id, document.date, document.sender);
                        
                        try
                        {
                            // Waits for the download here, so each document loads one after
                            // another. Any exception is recorded in the failure map and leaves
                            // incomeDocument null, so this document is not passed to the factory.
                            incomeDocument = Kz.Async.Wait(() => this.GetDocument<T>(document.document_id), false);
                        }
                        catch(Exception exc)
                        {
                            Kz.Log.Trace("Ошибка получения информации о входящем докумете ID={0}; Подробно: {1}", document.document_id, exc.Message);
                            incomeDocument = default(T);
                            this.AddErrorDocument(document.document_id);
                        }

                        if (incomeDocument != null)
                        {
                            // Copies the id from the listing onto the downloaded document before
                            // it is converted.
                            incomeDocument.document_id = document.document_id;
                            document2Process = incomeDocument.ToKizDocEx();
                        }
                    }
                    
                    if (incomeDocument != null)
                    {
                        var result = gtinFactory.GetResult(incomeDocument, kizDocument);
                        // A null result from the factory stops processing of the remaining
                        // documents. The state is still saved below.
                        if (result == null) {
                            break;
                        }
                    }
                }

                Kz.Cache.State.Save(kizDocument);
                return kizDocument;
            }
            catch(Exception exc)
            {
                // Exceptions that are not already GTINException are wrapped, and a non-blank
                // description is kept on the document as its outer error note before the factory's
                // fault is thrown.
                GTINException exc2 = exc as GTINException ?? new GTINException(exc);
                if (!string.IsNullOrWhiteSpace(exc2.Description))
                {
                    kizDocument.ErrorOuterNote = exc2.Description;
                }

                Kz.Guard.Throw(gtinFactory.CreateFault());
                return kizDocument;
            }
        }

        [Obsolete("Use GetIncomeDocumentsAsync insead")]
        [GTINFriendlyFault("Ошибка при получении списка входящих документов")]
        private async Task<mark_doc_filter_response> GetIncomeDocuments(Object request)
        {
            return await Kz.Async.Run(() =>
            {
                var authToken = Kz.Async.Wait(this.GetAuthToken, false);
                Intervals.IncomeDocuments();
                
                var responseMessages = Kz.Async.Wait(() =>
                            Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/income")
                                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                                .Header(HttpRequestHeader.ContentType, "application/json")
                                .Header(HttpRequestHeader.ContentLength, "0")
                                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                                .Content(Kz.Json.Write(request))
                                .POST(),
                            false);
                
                var response = Kz.Json.Read<mark_doc_filter_response>(responseMessages);
                return response;
            });
        }
        
        [GTINFriendlyFault("Ошибка при получении списка входящих документов")]
        internal async Task<mark_doc_filter_response> GetIncomeDocumentsAsync(Object request)
        {
            // Gets the token first, because it goes into the Authorization header as "token
            // <value>". The request is sent as JSON in the POST body, and the reply is read back
            // as mark_doc_filter_response.
            var authToken = await GetAuthToken(); 
            Intervals.IncomeDocuments();
            
            var responseMessages = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/income")
                            .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                            .Header(HttpRequestHeader.ContentType, "application/json")
                            .Header(HttpRequestHeader.ContentLength, "0")
                            .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                            .Content(Kz.Json.Write(request))
                            .POST();
            
            var response = Kz.Json.Read<mark_doc_filter_response>(responseMessages);
            return response;
        }
        
        #endregion // public Methods
    }
}
