/*
 * Serializable progress event for a failed task. It carries the exception and, when known, the id
 * and type id of the document involved.
 */
using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class TaskErrorEventArgs : TaskProgressEventArgs
    {
        public Exception ExceptionInfo { get; private set; }
        public Guid? DocumentId { get; private set; }
        public int? DocumentTypeId { get; private set; }

        public TaskErrorEventArgs(string message, Exception ex, Guid? documentId, int? documentTypeId)
            : base(message)
        {
            ExceptionInfo = ex;
            DocumentId = documentId;
            DocumentTypeId = documentTypeId;
        }

        /// <summary>
        /// Used when no document is involved; both document fields are left null.
        /// </summary>
        public TaskErrorEventArgs(string message, Exception ex)
            : this(message, ex, null, null)
        {
        }
    }
}
