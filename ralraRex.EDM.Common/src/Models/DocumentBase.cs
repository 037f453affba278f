/*
 * Mutable base implementation of IDocument, with public setters on every field, that concrete
 * document classes extend.
 */
using System;
using ralraRex.EDM.Common.Interfaces;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Общие реквизиты документов системы, отправляемых в ЭДО
    /// </summary>
    public abstract class DocumentBase : IDocument
    {
        /// <summary>
        /// Sender and Recipient start as empty Contractor objects, so callers can fill in their
        /// fields at once without creating them first.
        /// </summary>
        protected DocumentBase()
        {
            Sender = new Contractor();
            Recipient = new Contractor();
        }

        public Guid Id { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public Contractor Sender { get; set; }
        public Contractor Recipient { get; set; }
        public Guid? SenderStoreId { get; set; }
        public Guid? RecipientStoreId { get; set; }
    }
}
