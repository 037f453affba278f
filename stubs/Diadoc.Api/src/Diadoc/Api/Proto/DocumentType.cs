// Stand-in for the Diadoc SDK's DocumentType: the kind of a document.
namespace Diadoc.Api.Proto
{
    /// <summary>
    /// Lists only some of the SDK's document types.
    /// </summary>
    public enum DocumentType
    {
        UnknownDocumentType = 0,
        Nonformalized,
        Invoice,
        InvoiceRevision,
        InvoiceCorrection,
        InvoiceCorrectionRevision,
        ProformaInvoice,
        ServiceDetails,
        XmlTorg12,
        XmlAcceptanceCertificate,
        PriceListAgreement,
        CertificateRegistry,
        UniversalTransferDocument,
        UniversalTransferDocumentRevision,
        UniversalCorrectionDocument,
        UniversalCorrectionDocumentRevision
    }
}
