// Stand-in for the Diadoc SDK's WinApiCrypt: a detached CMS signature made with the certificate from the
// user's or the machine's personal store whose raw data are certContent (its private key signs).
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Diadoc.Api.Cryptography
{
    public class WinApiCrypt : ICrypt
    {
        public byte[] Sign(byte[] content, byte[] certContent)
        {
            X509Certificate2 certificate = FindCertificate(StoreLocation.CurrentUser, certContent)
                                           ?? FindCertificate(StoreLocation.LocalMachine, certContent);
            if (certificate == null)
                throw new CryptographicException("Не найден сертификат с закрытым ключом для подписи.");

            var signedCms = new SignedCms(new ContentInfo(content), true);
            signedCms.ComputeSignature(new CmsSigner(certificate));
            return signedCms.Encode();
        }

        private static X509Certificate2 FindCertificate(StoreLocation location, byte[] certContent)
        {
            var store = new X509Store(StoreName.My, location);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                return store.Certificates.Cast<X509Certificate2>()
                    .FirstOrDefault(c => c.HasPrivateKey && c.RawData.SequenceEqual(certContent));
            }
            catch (CryptographicException)
            {
                return null;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
