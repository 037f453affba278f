using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Регистратор выбытия: устройство, через которое аптека регистрирует выбытие КИЗ.
    /// Список регистраторов - процедура PL_REGISTRATOR_OF_DISPOSAL.
    /// </summary>
    public class DisposalRegistrator
    {
        /// <summary>Время ожидания соединения с регистратором, миллисекунд.</summary>
        public const int TimeoutMilliseconds = 3000;

        /// <summary>
        /// Регистратор доступен: первый неудаленный регистратор принимает соединение по своему адресу и порту.
        /// Нет регистратора, адреса или связи - false.
        /// </summary>
        public bool Ping()
        {
            try
            {
                var row = Kz.DB.SP("PL_REGISTRATOR_OF_DISPOSAL")
                    .Param("@ID_REGISTRATOR", null, SqlDbType.BigInt)
                    .Param("@SHOW_DELETED", false, SqlDbType.Bit)
                    .Execute()
                    .Select(x => x.Entity as Dictionary<string, object>)
                    .FirstOrDefault(x => x != null);
                if (row == null)
                    return false;

                string host;
                int port;
                if (!TryGetAddress(row, out host, out port))
                    return false;

                return Ping(host, port);
            }
            catch (Exception exception)
            {
                GTINUtils.Error(Kz.Log, exception);
                return false;
            }
        }

        /// <summary>
        /// Узел принимает TCP-соединение за <see cref="TimeoutMilliseconds"/>.
        /// </summary>
        public static bool Ping(string host, int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.BeginConnect(host, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeoutMilliseconds))
                        return false;
                    client.EndConnect(connect);
                    return client.Connected;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Адрес регистратора из столбцов строки: узел - столбец с "ADDRESS", "HOST", "URL" или "IP" в имени
        /// (адрес вида "узел:порт" или URL разбирается), порт - столбец с "PORT".
        /// </summary>
        static bool TryGetAddress(Dictionary<string, object> row, out string host, out int port)
        {
            host = null;
            port = 0;
            var address = row.Where(x => x.Value != null && new[] { "ADDRESS", "HOST", "URL", "IP" }.Any(y => x.Key.ToUpperInvariant().Contains(y)))
                .Select(x => Convert.ToString(x.Value).Trim())
                .FirstOrDefault(x => x.Length > 0);
            if (address == null)
                return false;

            Uri uri;
            if (Uri.TryCreate(address, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.Host))
            {
                host = uri.Host;
                port = uri.Port;
            }
            else
            {
                var parts = address.Split(':');
                host = parts[0];
                if (parts.Length > 1)
                    int.TryParse(parts[1], out port);
            }

            var portColumn = row.FirstOrDefault(x => x.Value != null && x.Key.ToUpperInvariant().Contains("PORT"));
            if (portColumn.Key != null)
                int.TryParse(Convert.ToString(portColumn.Value), out port);

            return !string.IsNullOrEmpty(host) && port > 0;
        }
    }
}
