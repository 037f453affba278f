/*
 * Maps one ACCESS_POINT table row, which says where files are transferred (a directory, an FTP
 * server, an HTTP address or mail), and adds typed views over its text and integer columns.
 * ActiveProtocolEnum translates between the stored protocol text and AccessPointProtocol.
 * ProxyTypeEnum does the same between PROXY_TYPE and EProxyType, and GetProxy packs the proxy
 * columns for the clients. CreateFromUriString and GetUriString convert between a row and a single
 * address string, so a point can be given as a URI instead of a table row.
 */
using System;
using ralraRex.Communication;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точка доступа (таблица ACCESS_POINT): куда и как передаются файлы - каталог, FTP, HTTP или
    /// почта, с прокси и учётными данными.
    /// </summary>
    [Serializable]
    public class ACCESS_POINT
    {
        public const string PROTOCOL_FILE = "FILE";
        public const string PROTOCOL_FTP = "FTP";
        public const string PROTOCOL_HTTP = "HTTP";
        public const string PROTOCOL_MAIL = "MAIL";

        [TableKeyField]
        public long ID_ACCESS_POINT { get; set; }

        [TableField]
        public string MNEMOCODE { get; set; }

        [TableField]
        public string DESCRIPTION { get; set; }

        /// <summary>
        /// Протокол: FILE, FTP, HTTP или MAIL.
        /// </summary>
        [TableField]
        public string ACTIVE_PROTOCOL { get; set; }

        [TableField("IS_SYSTEM")]
        public bool Is_system { get; set; }

        [TableField]
        public string PACKET_PASSWORD { get; set; }

        [TableField]
        public string FILE_DIRECTORY { get; set; }

        [TableField]
        public string FTP_SERVER { get; set; }

        [TableField]
        public int FTP_SERVER_PORT { get; set; }

        [TableField]
        public string FTP_DIRECTORY { get; set; }

        [TableField]
        public string FTP_USER { get; set; }

        [TableField]
        public string FTP_PASSWORD { get; set; }

        [TableField]
        public string HTTP_ADDRESS { get; set; }

        /// <summary>
        /// Вид прокси (EProxyType числом).
        /// </summary>
        [TableField]
        public int PROXY_TYPE { get; set; }

        [TableField]
        public string PROXY_SERVER { get; set; }

        [TableField]
        public int PROXY_SERVER_PORT { get; set; }

        [TableField]
        public string PROXY_USER { get; set; }

        [TableField]
        public string PROXY_PASSWORD { get; set; }

        [TableField]
        public string MAIL_SMTP_SERVER { get; set; }

        [TableField]
        public int MAIL_SMTP_SERVER_PORT { get; set; }

        [TableField]
        public string MAIL_SMTP_USER { get; set; }

        [TableField]
        public string MAIL_SMTP_PASSWORD { get; set; }

        [TableField]
        public string MAIL_FROM { get; set; }

        [TableField]
        public string MAIL_TO { get; set; }

        [TableField]
        public string MAIL_SUBJECT { get; set; }

        [TableField]
        public string MAIL_BODY { get; set; }

        /// <summary>
        /// Отправлять текст файла телом письма, а не вложением.
        /// </summary>
        [TableField]
        public bool MAIL_FILE_AS_BODY { get; set; }

        public AccessPointProtocol ActiveProtocolEnum
        {
            get
            {
                // Text is trimmed and upper-cased before matching, so " ftp " reads as FTP; LOCAL
                // and SMTP are accepted as aliases, and null, empty or unknown text gives NULL.
                switch ((ACTIVE_PROTOCOL ?? string.Empty).Trim().ToUpperInvariant())
                {
                    case PROTOCOL_FILE:
                    case "LOCAL":
                        return AccessPointProtocol.FILE;
                    case PROTOCOL_FTP:
                        return AccessPointProtocol.FTP;
                    case PROTOCOL_HTTP:
                        return AccessPointProtocol.HTTP;
                    case PROTOCOL_MAIL:
                    case "SMTP":
                        return AccessPointProtocol.SMTP;
                    default:
                        return AccessPointProtocol.NULL;
                }
            }
            // Only the canonical codes are written, so a row holding LOCAL or SMTP is rewritten as
            // FILE or MAIL; NULL or any other value clears the column.
            set
            {
                switch (value)
                {
                    case AccessPointProtocol.FILE:
                        ACTIVE_PROTOCOL = PROTOCOL_FILE;
                        break;
                    case AccessPointProtocol.FTP:
                        ACTIVE_PROTOCOL = PROTOCOL_FTP;
                        break;
                    case AccessPointProtocol.HTTP:
                        ACTIVE_PROTOCOL = PROTOCOL_HTTP;
                        break;
                    case AccessPointProtocol.SMTP:
                        ACTIVE_PROTOCOL = PROTOCOL_MAIL;
                        break;
                    default:
                        ACTIVE_PROTOCOL = null;
                        break;
                }
            }
        }

        public EProxyType ProxyTypeEnum
        {
            // A plain cast: a stored number outside EProxyType still comes back as that number in
            // enum form.
            get { return (EProxyType)PROXY_TYPE; }
            set { PROXY_TYPE = (int)value; }
        }

        /// <summary>
        /// Прокси точки для клиентов FTP и HTTP; null - без прокси.
        /// </summary>
        public ProxyTypeEx GetProxy()
        {
            // A proxy needs both a type other than None and a server name; port, user and password
            // are passed on as stored.
            if (ProxyTypeEnum == EProxyType.None || string.IsNullOrEmpty(PROXY_SERVER))
                return null;
            return new ProxyTypeEx
            {
                ProxyType = ProxyTypeEnum,
                Server = PROXY_SERVER,
                Server_port = PROXY_SERVER_PORT,
                User = PROXY_USER,
                Password = PROXY_PASSWORD
            };
        }

        /// <summary>
        /// Точка по адресу: ftp://пользователь:пароль@сервер:порт/каталог - FTP, http(s):// -
        /// HTTP, mailto:адрес - почта, иначе - каталог (путь или file://).
        /// </summary>
        public static ACCESS_POINT CreateFromUriString(string uriString)
        {
            if (string.IsNullOrEmpty(uriString))
                throw new ArgumentNullException("uriString");
            // Mnemocode and description both hold the whole address string, so ToString shows such
            // a point as "addr (addr)".
            ACCESS_POINT ap = new ACCESS_POINT { MNEMOCODE = uriString, DESCRIPTION = uriString, PACKET_PASSWORD = string.Empty };
            Uri uri;
            if (!Uri.TryCreate(uriString, UriKind.Absolute, out uri) || uri.IsFile || uri.IsUnc)
            {
                ap.ActiveProtocolEnum = AccessPointProtocol.FILE;
                ap.FILE_DIRECTORY = uri != null && uri.IsFile ? uri.LocalPath : uriString;
            }
            else if (uri.Scheme == Uri.UriSchemeFtp)
            {
                ap.ActiveProtocolEnum = AccessPointProtocol.FTP;
                ap.FTP_SERVER = uri.Host;
                // Uri reports port 21 when an ftp address gives none.
                ap.FTP_SERVER_PORT = uri.Port;
                ap.FTP_DIRECTORY = Uri.UnescapeDataString(uri.AbsolutePath);
                string[] userPass = Uri.UnescapeDataString(uri.UserInfo).Split(new[] { ':' }, 2);
                ap.FTP_USER = userPass[0].Length > 0 ? userPass[0] : "anonymous";
                ap.FTP_PASSWORD = userPass.Length > 1 ? userPass[1] : string.Empty;
            }
            else if (uri.Scheme == Uri.UriSchemeMailto)
            {
                ap.ActiveProtocolEnum = AccessPointProtocol.SMTP;
                ap.MAIL_TO = uri.UserInfo + "@" + uri.Host;
            }
            else
            {
                // Every other absolute scheme, https included, is treated as HTTP, and the address
                // is kept exactly as given.
                ap.ActiveProtocolEnum = AccessPointProtocol.HTTP;
                ap.HTTP_ADDRESS = uriString;
            }
            return ap;
        }

        /// <summary>
        /// Адрес точки в виде, который понимает CreateFromUriString.
        /// </summary>
        public string GetUriString()
        {
            switch (ActiveProtocolEnum)
            {
                case AccessPointProtocol.FTP:
                    UriBuilder builder = new UriBuilder(Uri.UriSchemeFtp, FTP_SERVER, FTP_SERVER_PORT > 0 ? FTP_SERVER_PORT : 21, FTP_DIRECTORY ?? "/");
                    if (!string.IsNullOrEmpty(FTP_USER))
                    {
                        // User and password are written only when a user is set; otherwise the
                        // address has no user info and CreateFromUriString reads it back as
                        // anonymous.
                        builder.UserName = Uri.EscapeDataString(FTP_USER);
                        builder.Password = Uri.EscapeDataString(FTP_PASSWORD ?? string.Empty);
                    }
                    return builder.Uri.AbsoluteUri;
                case AccessPointProtocol.HTTP:
                    return HTTP_ADDRESS;
                case AccessPointProtocol.SMTP:
                    return "mailto:" + MAIL_TO;
                // FILE and NULL both fall back to the directory, which may itself be null.
                default:
                    return FILE_DIRECTORY;
            }
        }

        public override string ToString()
        {
            // Without a description only the mnemocode is shown, for example AP1; with one, AP1
            // (Outbox).
            return string.IsNullOrEmpty(DESCRIPTION) ? MNEMOCODE : string.Format("{0} ({1})", MNEMOCODE, DESCRIPTION);
        }
    }
}
