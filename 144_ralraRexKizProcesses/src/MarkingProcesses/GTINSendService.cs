using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using System;
using System.Net;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.MarkingIntervals;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Отсылка документа
    /// </summary>
    public class GTINSendService : GTINService
    {
        /// <summary>
        /// Выполнение отсылки документа
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="gtinFactory"></param>
        /// <returns></returns>
        public override async Task<KizDocument> Execute(KizDocument doc, IGTINFactory gtinFactory)
        {
            Validate(doc);

            try
            {
                doc = Kz.Cache.State.Clear(doc);
                if (doc == null) return null;

                var serverDocument = gtinFactory.CreateRequest(doc);
                if (serverDocument == null) return doc;

                var error = await DocumentProcessing(doc, gtinFactory, serverDocument);
                GTINGuard.Throw(Kz.Guard, () => !string.IsNullOrWhiteSpace(error), error);
                GTINGuard.Throw(Kz.Guard, () => doc.ProcessingResult == operation_result_type_enum.Error, gtinFactory.CreateFault());

                return doc;
            }
            catch (Exception ex)
            {
                GTINUtils.Trace(Kz.Log, ex.ToString());
                doc.WriteError(-3, GTINUtils.ToError(ex), gtinFactory.CurrentState);
                GTINGuard.Throw(Kz.Guard, gtinFactory.CreateFault());
                return doc;
            }
            finally
            {
                Kz.Cache.State.Save(doc);
            }
        }

        /// <summary>
        /// Верификация входного документа
        /// </summary>
        /// <param name="document"></param>
        private void Validate(KizDocument document)
        {
            if (document.RequestId == Guid.Empty)
            {
                throw new ApplicationException(string.Format("Попытка отправить документ без идентификатора запроса. ShipperId: {0}; SubjectId: {1}; DocumentType: {2}",
                    document.ShipperId, document.SubjectId, document.KizOperation));
            }
        }

        /// <summary>
        /// Обработка документа
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="gtinFactory"></param>
        /// <param name="serverDocument"></param>
        /// <returns></returns>
        protected virtual async Task<string> DocumentProcessing(KizDocument kizDocument, IGTINFactory gtinFactory, object serverDocument)
        {
            kizDocument.EraseError(gtinFactory.CurrentState);

            var response = await Send(kizDocument, gtinFactory, serverDocument);
            var error = await this.GetSendInfo(kizDocument, gtinFactory);
            if (string.IsNullOrWhiteSpace(error))
            {
                var requestDocuments = await this.GetRequestDocuments(kizDocument.RequestId);
                DocumentResolver documentResolver = null;
                foreach (var doc in requestDocuments.documents)
                {
                    documentResolver = DocumentResolver.Create(this, doc);
                    if (documentResolver != null) break;
                }

                if (documentResolver == null)
                {
                    return new GTINDocumentResultFault().Text;
                }

                documentResolver.ResolveResult(kizDocument, gtinFactory);
                error = ErrorOf(kizDocument);
            }

            return error;
        }

        /// <summary>
        /// Получить результат отсылки документа
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="gtinFactory"></param>
        /// <returns></returns>
        protected virtual async Task<string> GetSendInfo(KizDocument kizDocument, IGTINFactory gtinFactory)
        {
            var error = await GTINAsync.Run(Kz.Async, () =>
            {
                document resultDocument = null;
                var completed = false;
                for (var i = 0; i <= 5; i++)
                {
                    resultDocument = GTINAsync.Wait(Kz.Async, () => this.GetDocumentInfo(kizDocument.DocumentOutId), false);
                    if (resultDocument.doc_status == doc_status_enum.Processed ||
                        resultDocument.doc_status == doc_status_enum.Error ||
                        resultDocument.doc_status == doc_status_enum.ReadyForTicket)
                    {
                        completed = true;
                        break;
                    }

                    Thread.Sleep(3333);
                }

                if (completed)
                {
                    var documentResolver = DocumentResolver.Create(this, resultDocument);
                    if (documentResolver == null) return null;

                    if (documentResolver.ResolveTicket(kizDocument, gtinFactory))
                    {
                        return ErrorOf(kizDocument);
                    }

                    var fault = new GTINGetTicketFault(resultDocument.document_id);
                    kizDocument.WriteError(-6, fault.Text, gtinFactory.CurrentState);

                    return fault.Text;
                }

                return "Не удалось дождаться завершения обработки отправленного документа";
            });

            return error;
        }

        /// <summary>
        /// Отправка документа
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="gtinFactory"></param>
        /// <param name="serverDocument"></param>
        /// <returns></returns>
        protected virtual async Task<mark_document_send_response> Send(KizDocument kizDocument, IGTINFactory gtinFactory, object serverDocument)
        {
            var strategy = GTINAsync.Wait(Kz.Async, () => CreateRequest(kizDocument, serverDocument), false);
            var docSize = strategy.doc_size;
            var maxDocSize = Kz.One.Read<int?>(GTINService.DocSizeHolder) ?? docSize;
            var response = docSize > maxDocSize
                ? await GetLargeResponse(strategy)
                : await GetResponse(strategy);

            var documentId = new Guid(response.document_id);
            kizDocument.DocumentOutId = documentId;
            foreach (var item in kizDocument.Items)
            {
                item.DOCUMENT_OUT_ID = documentId;
                item.REQUEST_ID = kizDocument.RequestId;
                item.StateOuter = gtinFactory.TargetState;
            }

            return response;
        }

        /// <summary>
        /// Асинхронная отправка документа
        /// </summary>
        /// <param name="request"></param>
        public virtual async Task<mark_document_send_response> SendAsync(mark_document_request request)
        {
            var docSize = request.doc_size;
            var maxDocSize = Kz.One.Read<int?>(GTINService.DocSizeHolder) ?? docSize;
            var response = docSize > maxDocSize
                ? await GetResult(GetLargeResponseAsync, request)
                : await GetResult(GetResponseAsync, request);

            return response;
        }

        /// <summary>
        /// Асинхронная отсылка документа в расширенном формате
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public virtual async Task<AsyncResponse> SendAsyncEx(mark_document_request request)
        {
            var docSize = request.doc_size;
            var maxDocSize = Kz.One.Read<int?>(GTINService.DocSizeHolder) ?? docSize;

            var response = docSize > maxDocSize
                ? await GetResult(GetLargeResponseExAsync, request)
                : await GetResult(GetResponseExAsync, request);

            return response;
        }

        /// <summary>
        /// Создание запроса
        /// </summary>
        /// <param name="kizDocument"></param>
        /// <param name="serverDocument"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при создании запроса для отсылки документа")]
        protected async Task<mark_document_request> CreateRequest(KizDocument kizDocument, object serverDocument)
        {
            GTINUtils.AwaitWhenDisplayWaitingStarted();

            var bytes = Kz.Xml<KizXml>.AsBytes(serverDocument);
            GTINUtils.TrySaveXml(kizDocument, bytes);

            var docSize = bytes.Length;
            var certSign = GTINCertificate.SigningDocument(Kz.Cert, bytes);
            var strategy = new mark_document_request
                {
                    sign = certSign,
                    doc_type = (int) kizDocument.KizOperation,
                    doc_size = docSize,
                    request_id = kizDocument.RequestId.ToString(),
                    document = bytes
                };

            await TaskEx.FromResult(true);

            return strategy;
        }

        /// <summary>
        /// Отправка документа на сервер
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<mark_document_send_response> GetResponse(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_request
            {
                sign = request.sign,
                request_id = request.request_id,
                document = Convert.ToBase64String(request.document)
            };

            var response = await SendDocument(requestStrategy);
            return response;
        }

        /// <summary>
        /// Асинхронная отправка документа на сервер
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<mark_document_send_response> GetResponseAsync(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_request
            {
                sign = request.sign,
                request_id = request.request_id,
                document = Convert.ToBase64String(request.document)
            };

            var response = await SendDocumentAsync(requestStrategy);
            return response;
        }

        /// <summary>
        /// Асинхронная отправка документа на сервер в расширенном формате
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<AsyncResponse> GetResponseExAsync(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_request
            {
                sign = request.sign,
                request_id = request.request_id,
                document = Convert.ToBase64String(request.document)
            };

            var response = await SendDocumentExAsync(requestStrategy);
            return response;
        }

        /// <summary>
        /// Отправка "большого" документа
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<mark_document_send_response> GetLargeResponse(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_large_request
                {
                    sign = request.sign,
                    doc_type = request.doc_type,
                    request_id = request.request_id,
                    hash_sum = GTINUtils.GetHashSha256(Kz.Txt, request.document)
                };

            var response = await SendDocumentLarge(requestStrategy, request.document);
            return response;
        }

        /// <summary>
        /// Асинхронная отправка "большого" документа
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<mark_document_send_response> GetLargeResponseAsync(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_large_request
            {
                sign = request.sign,
                doc_type = request.doc_type,
                request_id = request.request_id,
                hash_sum = GTINUtils.GetHashSha256(Kz.Txt, request.document)
            };

            var response = await SendDocumentLargeAsync(requestStrategy, request.document);
            return response;
        }

        /// <summary>
        /// Асинхронная отправка "большого" документа в расширенном формате
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private async Task<AsyncResponse> GetLargeResponseExAsync(mark_document_request request)
        {
            var requestStrategy = new mark_document_send_large_request
            {
                sign = request.sign,
                doc_type = request.doc_type,
                request_id = request.request_id,
                hash_sum = GTINUtils.GetHashSha256(Kz.Txt, request.document)
            };

            var response = await SendDocumentLargeExAsync(requestStrategy, request.document);
            return response;
        }

        /// <summary>
        /// Выгрузка документа на сервер
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при отсылке документа")]
        private async Task<mark_document_send_response> SendDocument(object document)
        {
            var authToken = GTINAsync.Wait(Kz.Async, this.GetAuthToken, false);

            Intervals.SendDocument();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(Kz.Json.Write(document))
                .POST();

            var response = Kz.Json.Read<mark_document_send_response>(resultJson);
            return response;
        }

        /// <summary>
        /// Асинхронная выгрузка документа на сервер
        /// </summary>
        /// <param name="document"></param>
        [GTINFriendlyFault("Ошибка при отсылке документа")]
        private async Task<mark_document_send_response> SendDocumentAsync(object document)
        {
            var authToken = await this.GetAuthToken();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(Kz.Json.Write(document))
                .Wait(Intervals.SendDocument)
                .POST();

            var response = Kz.Json.Read<mark_document_send_response>(resultJson);
            return response;
        }

        /// <summary>
        /// Асинхронная выгрузка документа на сервер в расширенном формате
        /// </summary>
        /// <param name="document"></param>
        [GTINFriendlyFault("Ошибка при отсылке документа")]
        private async Task<AsyncResponse> SendDocumentExAsync(object document)
        {
            var authToken = await this.GetAuthToken();

            var resultJson = Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(Kz.Json.Write(document))
                .Wait(Intervals.SendDocument)
                .PostEx();

            return resultJson;
        }

        /// <summary>
        /// Выгрузка "большого" документа на сервер
        /// </summary>
        /// <param name="document"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при отсылке \"большого\" документа")]
        private async Task<mark_document_send_response> SendDocumentLarge(object document, byte[] xml)
        {
            var sendDocumentLargeLink = await GetSendDocumentLargeLink(document);
            var documentId = await SendDocumentLargeXml(sendDocumentLargeLink, xml);
            var authToken = await this.GetAuthToken();

            Intervals.SendDocumentFinished();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send_finished")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(documentId)
                .POST();

            var response = Kz.Json.Read<mark_document_send_response>(resultJson);
            return response;
        }

        /// <summary>
        /// Асинхронная выгрузка "большого" документа на сервер
        /// </summary>
        /// <param name="document"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при отсылке \"большого\" документа")]
        private async Task<mark_document_send_response> SendDocumentLargeAsync(object document, byte[] xml)
        {
            var sendDocumentLargeLink = await GetSendDocumentLargeLink(document);
            var documentId = await SendDocumentLargeXml(sendDocumentLargeLink, xml);
            var authToken = await this.GetAuthToken();

            Intervals.SendDocumentFinished();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send_finished")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(documentId)
                .POST();

            var response = Kz.Json.Read<mark_document_send_response>(resultJson);
            return response;
        }

        /// <summary>
        /// Асинхронная выгрузка "большого" документа на сервер в расширенном формате
        /// </summary>
        /// <param name="document"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при отсылке \"большого\" документа")]
        private async Task<AsyncResponse> SendDocumentLargeExAsync(object document, byte[] xml)
        {
            var sendDocumentLargeLink = await GetSendDocumentLargeLink(document);
            var documentId = await SendDocumentLargeXml(sendDocumentLargeLink, xml);
            var authToken = await this.GetAuthToken();

            Intervals.SendDocumentFinished();

            var resultJson = Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send_finished")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(documentId)
                .PostEx();

            return resultJson;
        }

        /// <summary>
        /// Получение ссылки для выгрузки "большого" документа на сервер
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при получении ссылки для отсылки \"большого\" документа")]
        private async Task<mark_document_send_large_response> GetSendDocumentLargeLink(object document)
        {
            var authToken = await this.GetAuthToken();

            Intervals.SendDocumentLarge();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/send_large")
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(Kz.Json.Write(document))
                .POST();

            var response = Kz.Json.Read<mark_document_send_large_response>(resultJson);
            return response;
        }

        /// <summary>
        /// Выгрузка "большого" документа по ссылке
        /// </summary>
        /// <param name="sendDocumentLargeLink"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при выгрузке \"большого\" документа")]
        private async Task<string> SendDocumentLargeXml(mark_document_send_large_response sendDocumentLargeLink, byte[] xml)
        {
            var authToken = await this.GetAuthToken();

            await Kz.AsyncRest.Url(sendDocumentLargeLink.link)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Content(xml)
                .PUT();

            var response = Kz.Json.Write(new mark_document_send_response { document_id = sendDocumentLargeLink.document_id });
            return response;
        }

        /// <summary>
        /// Получить информацию о состоянии документа
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при получении метаданных документа \"{0}\"")]
        [Obsolete("Use GetDocumentInfoAsync instead")]
        public async Task<document> GetDocumentInfo(Guid documentId)
        {
            var authToken = await this.GetAuthToken();

            Intervals.DocumentInfo();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/" + documentId)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .GET();

            var response = Kz.Json.Read<document>(resultJson);
            return response;
        }

        /// <summary>
        /// Получить информацию о состоянии документа
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при получении метаданных документа \"{0}\"")]
        public async Task<document> GetDocumentInfoAsync(Guid documentId)
        {
            var authToken = await this.GetAuthToken();

            Intervals.DocumentInfo();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/" + documentId)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .GET();

            var response = Kz.Json.Read<document>(resultJson);
            return response;
        }

        /// <summary>
        /// Получить информацию о обработанных документах по идентификатору запроса
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        [Obsolete("Use GetRequestDocumentsAsync instead")]
        [GTINFriendlyFault("Ошибка при получении списка документов по идентификатору запроса \"{0}\"")]
        public async Task<request_documents> GetRequestDocuments(Guid requestId)
        {
            var authToken = await this.GetAuthToken();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/request/" + requestId)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Wait(Intervals.RequestDocuments)
                .GET();

            var response = Kz.Json.Read<request_documents>(resultJson);
            return response;
        }

        /// <summary>
        /// Получить результат с учетом повторной попытки
        /// </summary>
        /// <typeparam name="V"></typeparam>
        /// <typeparam name="T"></typeparam>
        /// <param name="func"></param>
        /// <param name="param0"></param>
        /// <returns></returns>
        protected async Task<T> GetResult<V, T>(Func<V, Task<T>> func, V param0)
        {
            var numberOfSendAttempts = 2;
            for (var attempt = 0; attempt < numberOfSendAttempts; attempt++)
            {
                try
                {
                    var result = await func(param0);
                    return result;
                }
                catch (HttpUnauthorizedAccessException)
                {
                    this.ResetAuthToken().Wait();
                    if (attempt == numberOfSendAttempts-1)
                        throw;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Асинхронно получить информацию о обработанных документах по идентификатору запроса
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при получении списка документов по идентификатору запроса \"{0}\"")]
        public virtual async Task<request_documents> GetRequestDocumentsAsync(Guid requestId)
        {
            var authToken = await this.GetAuthToken();

            var resultJson = await Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/request/" + requestId)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Wait(Intervals.RequestDocuments)
                .GET();

            var response = Kz.Json.Read<request_documents>(resultJson);
            return response;
        }

        /// <summary>
        /// Асинхронно получить информацию о обработанных документах по идентификатору запроса в расширенном формате
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        [GTINFriendlyFault("Ошибка при получении списка документов по идентификатору запроса \"{0}\"")]
        public virtual async Task<AsyncResponse> GetRequestDocumentsEx(Guid requestId)
        {
            var authToken = await this.GetAuthToken();

            var resultJson = Kz.AsyncRest.Url(Kz<GTINKzHost>.As + "/documents/request/" + requestId)
                .Header(HttpRequestHeader.AcceptEncoding, "gzip,deflate")
                .Header(HttpRequestHeader.ContentType, "application/json")
                .Header(HttpRequestHeader.ContentLength, "0")
                .Header(HttpRequestHeader.Authorization, string.Format("token {0}", authToken))
                .Wait(Intervals.RequestDocuments)
                .GetEx();

            return resultJson;
        }
    }
}
