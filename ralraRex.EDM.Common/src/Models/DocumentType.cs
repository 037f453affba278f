/*
 * Kinds of electronic exchange document, passed to IEdmProvider calls as actionDocumentType.
 */
namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Тип документа электронного документооборота
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Unknown is 0, so a default value maps to it. The other members take consecutive values
        /// from 1, so inserting a member in the middle renumbers everything after it, which matters
        /// wherever the values are stored as numbers.
        /// </summary>
        Unknown = 0,
        IncomingInvoice,
        MovingBetweenUnits,
        Moving,
        ReturnToSupplier,
        SalesInvoice,
        ReturnFromBuyer,
        Acknowledgment,
        MovingBetweenUnitsAcceptanceCertificate,
        UniversalTransfer,
        Invoice,
        DiadocInvoice,
        Tovtorg,
        Nakladnaya,
        CorrectedUniversalTransfer,
        CorrectedInvoice,
        InvoiceCorrection,
        CertificateRegistry,
        PriceListAgreement,
        XmlTorg12,
        Nonformalized,
        MovementTorg12docflow,
        ReturnToSupplierTorg12docflow,
        FSRAR_ActInventory,
    }
}
