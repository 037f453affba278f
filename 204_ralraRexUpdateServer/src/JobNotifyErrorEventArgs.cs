/*
 * Carries an error notification for a job: the exception and an optional document id and type
 * travel with it, while the base class builds the display text.
 */
using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class JobNotifyErrorEventArgs : JobNotifyEventArgs
    {
        public Exception ExceptionInfo { get; private set; }
        public Guid? DocumentId { get; private set; }
        public int? DocumentTypeId { get; private set; }

        /// <summary>
        /// Passing "{0}" as the format and the message as its argument keeps braces inside the
        /// message from being read as format items.
        /// </summary>
        public JobNotifyErrorEventArgs(Job job, ITaskSettings settings, JobNotifyEvent eventType, Exception ex, string message, Guid? documentId, int? documentTypeId)
            : base(job, settings, eventType, "{0}", message)
        {
            ExceptionInfo = ex;
            DocumentId = documentId;
            DocumentTypeId = documentTypeId;
        }

        public JobNotifyErrorEventArgs(Job job, ITaskSettings settings, JobNotifyEvent eventType, Exception ex, string message)
            : this(job, settings, eventType, ex, message, null, null)
        {
        }
    }
}
