using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Адреса и настройки обмена (служба Kz.Config).
    /// </summary>
    public class KzConfig
    {
        /// <summary>Путь заданий сервиса eF: адрес + имя задачи в Base64.</summary>
        public const string TasksPath = "/kiz/v1/tasks/";

        public KzConfig()
        {
            DisposalRegistrator = new DisposalRegistrator();
        }

        /// <summary>
        /// Адрес сервиса eF (настройка <see cref="GTINEfHost"/>).
        /// </summary>
        public string EfHost
        {
            get { return Kz<GTINEfHost>.As; }
        }

        /// <summary>
        /// Адрес сервиса eF без завершающей "/"; адрес без схемы дополняется "https://".
        /// </summary>
        public string EfUrl
        {
            get
            {
                var host = (EfHost ?? string.Empty).Trim().TrimEnd('/');
                if (host.Length > 0 && host.IndexOf("://", StringComparison.Ordinal) < 0)
                    host = "https://" + host;
                return host;
            }
        }

        /// <summary>
        /// Адрес заданий сервиса eF, к которому добавляется имя задачи.
        /// </summary>
        public string EfAddress
        {
            get { return EfUrl + TasksPath; }
        }

        /// <summary>
        /// Адрес IPv4 этой машины (первый не петлевой); без сети - "127.0.0.1".
        /// </summary>
        public string IpAddress
        {
            get
            {
                try
                {
                    var address = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                        .Select(x => x.Address)
                        .FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(x));
                    return (address ?? IPAddress.Loopback).ToString();
                }
                catch (NetworkInformationException)
                {
                    return IPAddress.Loopback.ToString();
                }
            }
        }

        /// <summary>
        /// Папка копий отправляемых документов: "Outbox" рядом с программой.
        /// </summary>
        public string OutboxFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outbox"); }
        }

        /// <summary>
        /// Системная настройка "Блокировать повторное сканирование КИЗ" (SYS_OPTION BLOCK_REPEATED_KIZ).
        /// </summary>
        public bool BlockRepeatedKizSysOption
        {
            get
            {
                try
                {
                    var value = Kz.DB.Query("SELECT TOP 1 [VALUE] FROM [SYS_OPTION](NOLOCK) WHERE [CODE] = @CODE")
                        .Param("@CODE", "BLOCK_REPEATED_KIZ", System.Data.SqlDbType.NVarChar)
                        .ExecuteScalar<string>();
                    return GTINUtils.As<bool>(value);
                }
                catch (Exception exception)
                {
                    GTINUtils.Error(Kz.Log, exception);
                    return false;
                }
            }
        }

        /// <summary>
        /// Регистратор выбытия.
        /// </summary>
        public DisposalRegistrator DisposalRegistrator { get; private set; }
    }
}
