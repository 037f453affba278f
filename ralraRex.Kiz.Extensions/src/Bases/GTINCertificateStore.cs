using System;
using System.Security.Cryptography.X509Certificates;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Сертификаты обмена из хранилища Windows ("Личные" текущего пользователя, затем компьютера)
    /// по отпечаткам из настроек: <see cref="GTINEfCert"/> - клиент сервиса eF, <see cref="GTINKzCert"/> - подпись документов.
    /// </summary>
    public class GTINCertificateStore : Kz.ICertExpander
    {
        public X509Certificate2 Self
        {
            get { return Find(Kz<GTINEfCert>.As); }
        }

        public X509Certificate2 Signer
        {
            get { return Find(Kz<GTINKzCert>.As); }
        }

        /// <summary>
        /// Сертификат по отпечатку (пробелы и регистр не учитываются); null - не найден или отпечаток не задан.
        /// </summary>
        public static X509Certificate2 Find(string thumbprint)
        {
            if (string.IsNullOrWhiteSpace(thumbprint))
                return null;

            var value = thumbprint.Replace(" ", string.Empty).Replace("\u200e", string.Empty).ToUpperInvariant();
            foreach (var location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    var found = store.Certificates.Find(X509FindType.FindByThumbprint, value, false);
                    if (found.Count > 0)
                        return found[0];
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    // Хранилища нет на этой машине - ищем в следующем.
                }
                finally
                {
                    store.Close();
                }
            }
            return null;
        }
    }
}
