using System;
using System.Text;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Абстрактный класс для создания отправных и ответных сообщений.
    /// Моделирует поведение одной пары сообщений Request/Response
    /// </summary>
    /// <typeparam name="TServer">Тип теоретического контракта на любую службу</typeparam>
    /// <typeparam name="TResult">Модель обработки результата</typeparam>
    public abstract class GTINFactory<TServer, TResult> : IGTINFactory where TResult : class
    {
        /// <summary>
        /// Исходное состояние документа
        /// </summary>
        private EKizStateOuter _currentState;
        /// <summary>
        /// Конечное состояние документа
        /// </summary>
        private EKizStateOuter _targetState;

        /// <summary>
        /// Разобрать результат обращения к серверу и принять решение о выполнении/невыполнении операции
        /// </summary>
        /// <param name="resultDocument">Документ результата, созданный опреаций send</param>
        /// <param name="kizDocument">Документ операции, для которого были сформированы документы send и result</param>
        /// <returns>Готоый к сохранению документ</returns>
        public abstract KizDocument GetResult(TResult resultDocument, KizDocument kizDocument);
        /// <summary>
        /// Сформировать запрос для загрузки данных на сервер
        /// </summary>
        /// <param name="kizDocument">Документ, содержащий подготовленные данные для загрузки на сервер</param>
        /// <returns>Готоый к передаче на сервер документ</returns>
        public abstract TServer CreateRequest(KizDocument kizDocument);
        /// <summary>
        /// Получить менеджер времени для создания, кэширования и закрытия WebService клиента
        /// </summary>
        /// <returns></returns>
        public abstract GTINLifeTimeManager GetLifeTimeManager();
        /// <summary>
        /// Получить статистику по последней ошибке оборачивания
        /// </summary>
        /// <returns></returns>
        public abstract GTINFault CreateFault();
        /// <summary>
        /// Создать сервис загрузки
        /// </summary>
        /// <returns></returns>
        public abstract IGTINService GetService();

        /// <summary>
        /// The two states are fixed at construction and exposed read-only; CurrentState is where
        /// errors are written back, TargetState is what a success clears.
        /// </summary>
        protected GTINFactory(EKizStateOuter currentState, EKizStateOuter targetState)
        {
            _currentState = currentState;
            _targetState = targetState;
        }

        /// <summary>
        /// Исходное состояние документа
        /// </summary>
        public EKizStateOuter CurrentState
        {
            get { return _currentState; }
        }

        /// <summary>
        /// Конечное состояние документа
        /// </summary>
        public EKizStateOuter TargetState
        {
            get { return _targetState; }
        }

        /// <summary>
        /// Адрес обращения к синхронному WebService
        /// </summary>
        public virtual string Url
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Документ для отправки / Документ для получения.
        /// Отправка - данные, которые собраны в рамках обрабатываемой операции KizDocument.
        /// Получение - результат обработки отправленного сообщения GTINFactory.CreateRequest
        /// </summary>
        public KizDocument Document { get; protected set; }

        public KizDocument GetResult(object resultDocument, KizDocument kizDocument)
        {
            // A string reply is read as JSON into TResult first; any other object is cast with as,
            // so an object of the wrong type reaches the typed overload as null.
            return resultDocument is string && resultDocument != null ? GetResult(Kz.Json.Read<TResult>((string)resultDocument), kizDocument) : GetResult(resultDocument as TResult, kizDocument);
        }

        object IGTINFactory.CreateRequest(KizDocument kizDocument)
        {
            return CreateRequest(kizDocument);
        }

        /// <summary>
        /// Сформировать запрос для загрузки данных на сервер для WebAPI контракта
        /// </summary>
        /// <param name="kizDocument">Документ, содержащий подготовленные данные для загрузки на сервер</param>
        /// <returns>Готоый к передаче на сервер документ</returns>
        public virtual GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            return new GTINEfApiInfo { Document = kizDocument, FactoryName = GetType().FullName };
        }

        /// <summary>
        /// Copies per-item outcome from the Web API reply onto the matching items of the request
        /// document; reply items with no match in requestDoc are skipped.
        /// </summary>
        public virtual void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            foreach (var item in responseInfo.Document.Items)
            {
                var response = requestDoc.Get(item);

                if (response == null)
                {
                    continue;
                }

                response.DOCUMENT_OUT_ID = item.DOCUMENT_OUT_ID; //UID файла иходя
                response.STATE_OUTER = item.STATE_OUTER; //Состояние на новый док
                response.ERROR_OUTER = item.ERROR_OUTER; //ERR Код операции
                // The item's own note wins; otherwise the friendly error text of the whole reply,
                // and only then its raw Error.
                response.ERROR_OUTER_NOTE = !String.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE)
                                                ? item.ERROR_OUTER_NOTE
                                                : (!String.IsNullOrWhiteSpace(responseInfo.ErrorFriendly)
                                                       ? responseInfo.ErrorFriendly
                                                       : responseInfo.Error);
            }

            // Document-level identifiers are always taken from the reply, even when no item
            // matched.
            requestDoc.OperationId = responseInfo.Document.OperationId; //Транспортный код ИС МОТП
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId; //UID файла идущего
            requestDoc.OperationDate = responseInfo.Document.OperationDate; //Дата совершения операции
            requestDoc.RequestId = responseInfo.Document.RequestId; //UID файла вызывающего (req запрос)
        }
    }
    /// <summary>
    /// Класс создания сообщений Request/Response к службам ГС-1 РРПТ
    /// </summary>
    /// <typeparam name="TServer"></typeparam>
    public abstract class GTINSendFactory<TServer> : GTINFactory<TServer, Extensions.Structures.result_header>
    {
        protected GTINSendFactory(EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
        }

        /// <summary>
        /// Only the first entry of results is read; an empty list, or a null first entry, returns
        /// the document unchanged.
        /// </summary>
        public override KizDocument GetResult(Extensions.Structures.result_header header, KizDocument kizDocument)
        {
            var result = header.results.Count > 0 ? header.results[0] : default(Extensions.Structures.result);

            if (result == null) return kizDocument;
            kizDocument.EraseError(TargetState);
            //код операции.
            if (!String.IsNullOrWhiteSpace(result.operation_id))
                kizDocument.OperationId = result.operation_id;

            // On success the error for TargetState is cleared and nothing else is written.
            if (result.operation_result == Extensions.Structures.operation_result_type_enum.success)
            {
                kizDocument.EraseError(TargetState);
                return kizDocument;
            }

            var note = result.operation_comment;
            // A validation error with no item details is recorded once on the whole document as
            // code -7 with the server comment.
            if (result.operation_result == Extensions.Structures.operation_result_type_enum.validation_error && result.errors.Count == 0)
            {
                kizDocument.WriteError(-7, note, CurrentState);
                return kizDocument;
            }

            // Each error is written on the item whose id matches object_id; texts of errors
            // matching no item are appended to the server comment.
            var hasGtinErrors = false;
            var sb = new StringBuilder(note);
            foreach (var e in result.errors)
            {
                var txt = e.error_desc;
                var type = GTINUtils.As<int>(e.error_code);
                var item = kizDocument.Get(e.object_id);
                if (item != null)
                {
                    item.WriteError(type, txt, CurrentState);
                    hasGtinErrors = true;
                }
                else sb.AppendFormat(" {0}", txt);
            }

            // Code -4 on the document is written only when no error could be attached to an item,
            // so a reply with at least one item match leaves unmatched texts unrecorded.
            if (!hasGtinErrors) kizDocument.WriteError(-4, sb.ToString(), CurrentState);
            return kizDocument;
        }
    }
}
