// Stand-in for the Diadoc SDK's IMessageToPost: a message being filled, with attachments passed as objects
// (a free-form file is a NonformalizedAttachment, a formalized one an XmlDocumentAttachment).
namespace Diadoc.Api.Proto.Events
{
    public interface IMessageToPost
    {
        void AddAttachment(object attachment);

        void AddInvoice(object attachment);

        void AddXmlTorg12SellerTitle(object attachment);

        void AddXmlAcceptanceCertificateSellerTitle(object attachment);

        void AddUniversalTransferDocumentSellerTitle(object attachment);

        void AddPriceListAgreement(object attachment);

        void AddCertificateRegistry(object attachment);
    }
}
