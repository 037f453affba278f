// Stand-in for the Diadoc SDK's MessageToPost: a message to send from one box (or department) to another,
// with its attachments by kind.
using System.Collections.Generic;

namespace Diadoc.Api.Proto.Events
{
    /// <summary>
    /// Only these seven attachment lists and a few addressing fields exist here; the SDK's message
    /// has further attachment kinds and settings.
    /// </summary>
    public class MessageToPost : IMessageToPost
    {
        public MessageToPost()
        {
            NonformalizedDocuments = new List<NonformalizedAttachment>();
            Invoices = new List<XmlDocumentAttachment>();
            XmlTorg12SellerTitles = new List<XmlDocumentAttachment>();
            XmlAcceptanceCertificateSellerTitles = new List<XmlDocumentAttachment>();
            UniversalTransferDocumentSellerTitles = new List<XmlDocumentAttachment>();
            PriceListAgreements = new List<NonformalizedAttachment>();
            CertificateRegistries = new List<NonformalizedAttachment>();
        }

        public string FromBoxId { get; set; }

        public string ToBoxId { get; set; }

        public string FromDepartmentId { get; set; }

        public string ToDepartmentId { get; set; }

        public bool IsInternal { get; set; }

        public List<NonformalizedAttachment> NonformalizedDocuments { get; private set; }

        public List<XmlDocumentAttachment> Invoices { get; private set; }

        public List<XmlDocumentAttachment> XmlTorg12SellerTitles { get; private set; }

        public List<XmlDocumentAttachment> XmlAcceptanceCertificateSellerTitles { get; private set; }

        public List<XmlDocumentAttachment> UniversalTransferDocumentSellerTitles { get; private set; }

        public List<NonformalizedAttachment> PriceListAgreements { get; private set; }

        public List<NonformalizedAttachment> CertificateRegistries { get; private set; }

        public void AddAttachment(object attachment)
        {
            NonformalizedDocuments.Add((NonformalizedAttachment)attachment);
        }

        public void AddInvoice(object attachment)
        {
            Invoices.Add((XmlDocumentAttachment)attachment);
        }

        public void AddXmlTorg12SellerTitle(object attachment)
        {
            XmlTorg12SellerTitles.Add((XmlDocumentAttachment)attachment);
        }

        public void AddXmlAcceptanceCertificateSellerTitle(object attachment)
        {
            XmlAcceptanceCertificateSellerTitles.Add((XmlDocumentAttachment)attachment);
        }

        public void AddUniversalTransferDocumentSellerTitle(object attachment)
        {
            UniversalTransferDocumentSellerTitles.Add((XmlDocumentAttachment)attachment);
        }

        public void AddPriceListAgreement(object attachment)
        {
            PriceListAgreements.Add((NonformalizedAttachment)attachment);
        }

        public void AddCertificateRegistry(object attachment)
        {
            CertificateRegistries.Add((NonformalizedAttachment)attachment);
        }
    }
}
