// Stand-in for the Diadoc SDK's COM-visible document type (Diadoc.Api.Com.DocumentType).
namespace Diadoc.Api.Com
{
    public enum DocumentType
    {
        UnknownDocumentType = 0,
        Invoice,
        XmlTorg12
    }
}
