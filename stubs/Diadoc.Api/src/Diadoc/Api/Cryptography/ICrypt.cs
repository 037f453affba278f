// Stand-in for the Diadoc SDK's ICrypt: signs content with a certificate.
namespace Diadoc.Api.Cryptography
{
    public interface ICrypt
    {
        byte[] Sign(byte[] content, byte[] certContent);
    }
}
