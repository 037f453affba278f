/*
 * Supplies replication settings for the exchange web service and configures a client with them.
 * Each public property passes a one-element holder array and a loader delegate to
 * ConcurrentMethods.GetOne. Most string settings come from the dictionary that LoadSettings builds
 * from the entry assembly's .config file, starting from built-in defaults and overwriting them
 * only with non-blank XML values. ConfigureWebService reads these properties to set a RepService
 * client's URL, credentials and proxy. The static constructor changes process-wide
 * ServicePointManager settings before any member of the class is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.Hosts;
using NLog;
using Logger = NLog.Logger;
using ServiceHostEs = System.String;

namespace ralraRex.UnifiedReferenceBook.EsReplication
{
    public static class EsReplicationConfiguration
    {
        /// <summary>
        /// Настройки из конфигурационного файла
        /// </summary>
        private static Dictionary<string,string> Settings
        {
            // Its loader is LoadSettings, which throws when the config file is missing, so a
            // missing file surfaces on the first read of any Settings-based property.
            get { return ConcurrentMethods.GetOne(SettingsHolder, LoadSettings); }
        }

        /// <summary>
        /// A one-element array that serves as the slot GetOne works on; every other holder below
        /// follows the same pattern.
        /// </summary>
        private static readonly Dictionary<string,string>[] SettingsHolder = new Dictionary<string,string>[1];

        private static readonly string[] ConnectionStringHolder = new string[1];
        private static readonly string[] ServiceHostEsHolder = new string[1];
        private static readonly string[] ClientVersionHolder = new string[1];
        private static readonly string[] ClientCodeHolder = new string[1];
        private static readonly string[] ConfigFileHolder = new string[1];
        private static readonly string[] WsPasswordHolder = new string[1];
        private static readonly string[] WsUserHolder = new string[1];
        private static readonly string[] LogFileHolder = new string[1];
        private static readonly string[] ProxyPasswordHolder = new string[1];
        private static readonly string[] ProxyServerHolder = new string[1];
        private static readonly string[] ProxyUserHolder = new string[1];
        private static readonly Logger[] LoggerHolder = new Logger[1];
        private static readonly int?[] ProxyPortHolder = new int?[1];
        private static readonly int?[] PacketSizeHolder = new int?[1];
        private static readonly bool?[] ProxyUseHolder = new bool?[1];

        static EsReplicationConfiguration()
        {
            // Accepts a server certificate only when there are no SSL policy errors. This is
            // process-wide and is added with +=, and for a multicast bool delegate the last
            // handler's return value wins.
            ServicePointManager.ServerCertificateValidationCallback += delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            // To avoid HTTP 417 errors
            // see http://stackoverflow.com/a/2659380
            ServicePointManager.Expect100Continue = false;
        }

        public static string ClientVersion
        {
            // The cast throws InvalidCastException if the licensed instance is not an
            // UpdateHostClient2.
            get { return ConcurrentMethods.GetOne(ClientVersionHolder, () =>  ((UpdateHostClient2)prinoTo2LicensedUpdateHostClient2.Instance).Version.VersionNumber); }
        }

        public static string ConfigFile
        {
            // Appends ".config" to the full executable path, so C:\app\x.exe becomes
            // C:\app\x.exe.config.
            get { return ConcurrentMethods.GetOne(ConfigFileHolder, () => Assembly.GetEntryAssembly().Location + ".config"); }
        }

        public static string ConnectionString
        {
            // LoadSettings seeds every key it uses, so this indexer never throws
            // KeyNotFoundException; the value may still be null when nothing is configured.
            get { return ConcurrentMethods.GetOne(ConnectionStringHolder, () => Settings["ConnectionString"] ); }
        }

        public static string ClientCode
        {
            // Comes from the business layer rather than from the config file.
            get { return ConcurrentMethods.GetOne(ClientCodeHolder, () => ES_BL.Instance.GetEsContractorSelf()); }
        }

        public static ServiceHostEs ServiceHostEs
        {
            get { return ConcurrentMethods.GetOne(ServiceHostEsHolder, () => Settings["ServiceHostEs"]); }
        }

        /// <summary>
        /// Лог-файл репликации
        /// </summary>
        public static string LogFile
        {
            // Resolved through Utils.AppDir rather than read from the config file.
            get { return ConcurrentMethods.GetOne(LogFileHolder, () => Utils.AppDir("EsWebExchange.log")); }
        }

        public static string WsPassword
        {
            get { return ConcurrentMethods.GetOne(WsPasswordHolder, () => Settings["WsPassword"]); }
        }

        public static string WsUser
        {
            get { return ConcurrentMethods.GetOne(WsUserHolder, () => Settings["WsUser"]); }
        }

        public static string ProxyPassword
        {
            get { return ConcurrentMethods.GetOne(ProxyPasswordHolder, () => Settings["ProxyPassword"]); }
        }

        public static string ProxyServer
        {
            get { return ConcurrentMethods.GetOne(ProxyServerHolder, () => Settings["ProxyServer"]); }
        }

        public static string ProxyUser
        {
            get { return ConcurrentMethods.GetOne(ProxyUserHolder, () => Settings["ProxyUser"]); }
        }

        public static int ProxyPort
        {
            // Settings already holds "3128" or a non-blank configured value here, and Utils.GetInt
            // turns that text into the port.
            get { return ConcurrentMethods.GetOne(ProxyPortHolder, () => Utils.GetInt(Settings["ProxyPort"] ?? "3128")); }
        }

        public static bool ProxyUse
        {
            // True only for "1" or "true"; LoadSettings lowercases the value, so "TRUE" also
            // qualifies, while a missing value or "yes" gives false.
            get { return ConcurrentMethods.GetOne(ProxyUseHolder, () => Settings["ProxyUse"] == "1" || Settings["ProxyUse"] == "true"); }
        }

        public static int PacketSize
        {
            // Falls back to 10000 records per packet unless the config sets another value.
            get { return ConcurrentMethods.GetOne(PacketSizeHolder, () => Utils.GetInt(Settings["PacketSize"] ?? "10000")); }
        }

        public static Logger Logger
        {
            get { return ConcurrentMethods.GetOne(LoggerHolder, LogManager.GetCurrentClassLogger); }
        }

        /// <summary>
        /// Throws before touching the client if no host is configured. It then sets, in order, the
        /// URL, then service credentials, then the proxy.
        /// </summary>
        public static void ConfigureWebService(WrClientLib.IRepService ws)
        {
            if (!IsFilled(ServiceHostEs))
            {
                throw new Exception("Не задан адрес для загрузки данных в конфиг файле");
            }
            try
            {
                ws.Url = ServiceHostEs.TrimEnd('/') + "/RepService.asmx";
            }
            catch (UriFormatException ex)
            {
                // Rethrows with the client type's name added; only the original message is carried
                // over, not the original exception as InnerException.
                throw new UriFormatException($"Не удалось создать URL для веб-службы {ws.GetType().Name}\r\n{ex.Message}");
            }

            // Checks the URL as read back from the client after assignment.
            if (!IsFilled(ws.Url)) throw new ArgumentException("Не заполнен адрес web-сервиса для обмена с единым справочником");
            // Service credentials are set only when a user is configured; the password may still
            // be null.
            if (IsFilled(WsUser))
                ws.Credentials = new NetworkCredential(WsUser, WsPassword);
            // When proxying is off, the else branch assigns an empty WebProxy, which has no
            // address and so connects directly.
            if (ProxyUse)
            { // используем прокси-сервер
                WebProxy webProxy;
                // Uses the configured host and port when a server is given, otherwise the system
                // default proxy.
                if (IsFilled(ProxyServer))
                    webProxy = new WebProxy(ProxyServer, ProxyPort);
                else
                    webProxy = WebProxy.GetDefaultProxy();
                // Uses explicit proxy credentials when a user is configured, otherwise the current
                // user's default credentials.
                if (IsFilled(ProxyUser))
                    webProxy.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
                else
                    webProxy.Credentials = CredentialCache.DefaultCredentials;
                ws.Proxy = webProxy;
            }
            else ws.Proxy = new WebProxy();
        }

        /// <summary>
        /// Загружает настройки из конфигурационного файла
        /// </summary>
        private static Dictionary<string,string> LoadSettings()
        {
            // Fails early with the resolved path in the message rather than letting
            // XmlDocument.Load raise a file error.
            if (!File.Exists(ConfigFile)) throw new Exception(string.Format("Не найден конфигурационный файл[{0}]", ConfigFile));
            var doc = new XmlDocument();
            doc.Load(ConfigFile);
            // Seeds every key, with null or a default, so the property getters can index without
            // checking. Later steps only overwrite entries.
            var settings = new Dictionary<string,string>
                               {
                                   {"ConnectionString", null},
                                   {"ServiceHostEs", "https://ws.example/ef2wr5"},
                                   {"WsUser", null},
                                   {"WsPassword", null},
                                   {"ProxyUse", null},
                                   {"ProxyServer", null},
                                   {"ProxyPort", "3128"},
                                   {"ProxyUser", null},
                                   {"ProxyPassword", null},
                                   {"PacketSize", "10000"}
                               };

            // Each block overwrites a default only when its node exists and its text passes
            // IsFilled; a blank node keeps the default.
            if (doc.SelectSingleNode(Utils.ConfigPath("ConnectionString")) != null)
            {
                var connectionString = Utils.GetString(doc, Utils.ConfigPath("ConnectionString"));
                if (IsFilled(connectionString))
                    settings["ConnectionString"] = connectionString;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ServiceHostEs")) != null)
            {
                var hostEs = Utils.GetString(doc, Utils.ConfigPath("ServiceHostEs"));
                if (IsFilled(hostEs))
                    settings["ServiceHostEs"] = hostEs;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("WsUser")) != null)
            {
                var userName = Utils.GetString(doc, Utils.ConfigPath("WsUser"));
                if (IsFilled(userName))
                    settings["WsUser"] = userName;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("WsPassword")) != null)
            {
                // Password values go through Utils.Decrypt before the blank check, so the
                // dictionary holds the decrypted text.
                var password = Utils.Decrypt(Utils.GetString(doc, Utils.ConfigPath("WsPassword")));
                if (IsFilled(password))
                    settings["WsPassword"] = password;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ProxyUse")) != null)
            {
                // Lowercased here so the ProxyUse getter only needs to compare against lowercase
                // "true".
                var proxyUse = Utils.GetString(doc, Utils.ConfigPath("ProxyUse")).ToLower();
                if (IsFilled(proxyUse))
                    settings["ProxyUse"] = proxyUse;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ProxyServer")) != null)
            {
                var proxyServer = Utils.GetString(doc, Utils.ConfigPath("ProxyServer"));
                if (IsFilled(proxyServer))
                    settings["ProxyServer"] = proxyServer;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ProxyPort")) != null)
            {
                var proxyPort = Utils.GetString(doc, Utils.ConfigPath("ProxyPort"));
                if (IsFilled(proxyPort))
                    settings["ProxyPort"] = proxyPort;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ProxyUser")) != null)
            {
                var proxyUser = Utils.GetString(doc, Utils.ConfigPath("ProxyUser"));
                if (IsFilled(proxyUser))
                    settings["ProxyUser"] = proxyUser;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("ProxyPassword")) != null)
            {
                var proxyPassword = Utils.Decrypt(Utils.GetString(doc, Utils.ConfigPath("ProxyPassword")));
                if (IsFilled(proxyPassword))
                    settings["ProxyPassword"] = proxyPassword;
            }
            if (doc.SelectSingleNode(Utils.ConfigPath("PacketSize")) != null)
            {
                var packetSize = Utils.GetString(doc, Utils.ConfigPath("PacketSize"));
                if (IsFilled(packetSize))
                    settings["PacketSize"] = packetSize;
            }
            return settings;
        }

        /// <summary>
        /// Returns false for null, for an empty string, or for one made only of spaces, tabs, CR
        /// and LF, so " \t\r\n" gives false. Other whitespace, such as a non-breaking space, counts
        /// as filled.
        /// </summary>
        public static bool IsFilled(string s)
        {
            return s != null && s.Trim(' ', '\t', '\r', '\n') != string.Empty;
        }
    }
}
