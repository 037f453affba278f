/*
 * Maps a formalized document file prefix to a Diadoc DocumentType, and treats any unrecognized
 * prefix as nonformalized.
 */
using Diadoc.Api.Proto;

namespace ralraRex.EDM.Diadoc.Models;

internal class DocumentTypeConverter
{
    public DocumentType ConvertToDocumentType(string prefix)
    {
        switch (prefix)
        {
            case "ON_NSCHFDOPPR":
                return DocumentType.Invoice;
            case "DP_TOVTORGPR":
                return DocumentType.XmlTorg12;
            case "ON_PROTCEN":
                return DocumentType.PriceListAgreement;
            case "SE_RSERT":
                return DocumentType.CertificateRegistry;
            case "ON_KORSCHFDOPPR":
                return DocumentType.InvoiceCorrection;
            // Unknown input, including null, falls through to Nonformalized rather than throwing.
            default:
                return DocumentType.Nonformalized;
        }
    }
}
