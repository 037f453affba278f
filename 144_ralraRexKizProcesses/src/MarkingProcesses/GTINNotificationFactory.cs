/*
 * Base for factories that pull notification documents page by page for one operation type. It
 * holds the page size, the offset of documents already loaded, and the IsLoaded and IsCompleted
 * flags. Derived factories read these counters when they build requests. SetTotalLoadedDocuments
 * updates the offset after each page.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public abstract class GTINNotificationFactory<TServer, TResult>
        : GTINFactory<TServer, TResult>, IGTINNotificationFactory
        where TResult : class
    {
        protected GTINNotificationFactory(KizDocument kizDocument,
                                          EKizOperation operationType,
                                          int requestDocumentCount,
                                          EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            OperationType = operationType;
            Document = kizDocument;
            IsLoaded = false;
            IsCompleted = false;
            AcceptedCounter = 0;
            LoadedDocumentsCounter = 0;
            RequestDocumentCount = requestDocumentCount;
        }

        public bool IsLoaded { get; protected set; }
        public bool IsCompleted { get; protected set; }
        public int AcceptedCounter { get; protected set; }
        public int RequestDocumentCount { get; private set; }
        public int LoadedDocumentsCounter { get; protected set; }
        public EKizOperation OperationType { get; private set; }

        public int OperationTypeCode
        {
            get
            {
                var result = (int) OperationType;
                // Returns the absolute value of the operation code; for example, -5 becomes 5.
                return result*(result < 0 ? -1 : 1);
            }
        }

        /// <summary>
        /// Example with a page size of 100: a full page of 100 leaves IsLoaded false and moves the
        /// offset up by 100. A short page of 40 sets IsLoaded and resets the offset to 0.
        /// </summary>
        public void SetTotalLoadedDocuments(int totalLoadedDocuments)
        {
            IsLoaded = totalLoadedDocuments < RequestDocumentCount;
            LoadedDocumentsCounter = IsLoaded ? 0 : LoadedDocumentsCounter + totalLoadedDocuments;
        }

        /// <summary>
        /// By default, documents are filtered by OperationTypeCode through CommonDocExFilter;
        /// derived factories can override this.
        /// </summary>
        public virtual IDocExFilter CreateFilter(KizDocument doc)
        {
            return new CommonDocExFilter(OperationTypeCode);
        }
    }
}
