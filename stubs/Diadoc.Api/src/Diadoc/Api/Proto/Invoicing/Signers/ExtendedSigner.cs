// Stand-in for the Diadoc SDK's ExtendedSigner: a signer of a title: the box and the signer's certificate.
namespace Diadoc.Api.Proto.Invoicing.Signers
{
    public class ExtendedSigner
    {
        public string BoxId { get; set; }

        public byte[] SignerCertificate { get; set; }
    }
}
