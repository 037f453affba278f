/*
 * Read-only view of a document's id, number and date, its sender and recipient contractors, and
 * their optional store ids.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Common.Interfaces
{
    /// <summary>
    ///     Документ системы, отправляемый в ЭДО
    /// </summary>
    public interface IDocument
    {
        Guid Id { get; }
        string Number { get; }
        DateTime Date { get; }
        Contractor Sender { get; }
        Contractor Recipient { get; }
        Guid? SenderStoreId { get; }
        Guid? RecipientStoreId { get; }
    }
}
