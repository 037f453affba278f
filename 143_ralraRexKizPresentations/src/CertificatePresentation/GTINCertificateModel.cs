/*
 * Holds the GTIN connection and certificate settings as appSettings entries in the application
 * configuration file, each stored under a key made of "GTIN" plus the property name. The static
 * ConfigHolder, NodesHolder and RootHolder arrays are passed to GTINUtils.Get with factories for
 * the XML document, a key-to-element index and the appSettings element, and every instance shares
 * them. The constructor reads each value through ReadNode, and the property setters push changed
 * values back into the XML through WriteNode. Only Save writes the document to disk, so changes
 * made through setters are lost unless Save is called afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Presentations.CertificatePresentation
{
    public class GTINCertificateModel
    {
        /// <summary>
        /// The application domain's configuration file, so every host process reads and writes its
        /// own file (under Mono the process's main module is the mono runtime).
        /// </summary>
        private static readonly string ConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        private static readonly XmlNode[] RootHolder = new XmlNode[1];
        private static readonly XmlDocument[] ConfigHolder = new XmlDocument[1];
        private static readonly Dictionary<string, XmlNode>[] NodesHolder = new Dictionary<string, XmlNode>[1];

        private string _serviceHost;
        private string _clientSecret;
        private string _clientId;
        private string _userId;
        private string _password;
        private string _certId;
        private string _certPsw;
        private string _efHost;
        private int _efPort;
        private bool _efUse;

        /// <summary>
        /// Reads every setting at construction. A key absent from the file makes ReadNode return
        /// null; with the built-in default document this happens for EfHost, EfPort, EfUse and
        /// CertPsw. Password and CertPsw are stored encrypted, so their fields hold the result of
        /// GTINCertificate.Decrypt rather than the stored text.
        /// </summary>
        public GTINCertificateModel()
        {
            this._serviceHost = ReadNode<string>("ServiceHost");
            this._clientSecret = ReadNode<string>("ClientSecret");
            this._clientId = ReadNode<string>("ClientId");
            this._userId = ReadNode<string>("UserId");
            this._password = GTINCertificate.Decrypt(Kz.Cert, ReadNode<string>("Password"));
            this._certId = ReadNode<string>("CertId");
            this._certPsw = GTINCertificate.Decrypt(Kz.Cert, ReadNode<string>("CertPsw"));
            this._efHost = ReadNode<string>("EfHost");
            // The file stores only text, so EfPort and EfUse are converted from the read string by
            // GTINUtils.As.
            this._efPort = GTINUtils.As<int>(ReadNode<string>("EfPort"));
            this._efUse = GTINUtils.As<bool>(ReadNode<string>("EfUse"));
        }

        public string ServiceHost
        {
            get { return this._serviceHost; }
            set { this.SetValue(nameof(ServiceHost), value, ref this._serviceHost); }
        }

        public string ClientSecret
        {
            get { return this._clientSecret; }
            set { this.SetValue(nameof(ClientSecret), value, ref this._clientSecret); }
        }

        public string ClientId
        {
            get { return this._clientId; }
            set { this.SetValue(nameof(ClientId), value, ref this._clientId); }
        }

        public string UserId
        {
            get { return this._userId; }
            set { this.SetValue(nameof(UserId), value, ref this._userId); }
        }

        public string Password
        {
            get { return this._password; }
            // Keeps the plain value in the field but writes the result of GTINCertificate.Encrypt
            // to the node. This mirrors the Decrypt call in the constructor, so a saved password
            // is decrypted again on the next load.
            set { this.SetValueEncrypt(nameof(Password), value, ref this._password); }
        }

        public string CertId
        {
            get { return this._certId; }
            set { this.SetValue(nameof(CertId), value, ref this._certId); }
        }

        public string EfHost
        {
            get { return this._efHost; }
            set { this.SetValue(nameof(EfHost), value, ref this._efHost); }
        }

        public int EfPort
        {
            get { return this._efPort; }
            set { this.SetValue(nameof(EfPort), value, ref this._efPort); }
        }

        public bool EfUse
        {
            get { return this._efUse; }
            set { this.SetValue(nameof(EfUse), value, ref this._efUse); }
        }

        /// <summary>
        /// Returns early when the value is unchanged, leaving the document untouched. Otherwise it
        /// updates the field and the element keyed "GTIN" + propertyName; for example, EfPort =
        /// 8080 sets the value attribute of GTINEfPort to "8080". Equals is called on source, so
        /// assigning null to a string property throws NullReferenceException.
        /// </summary>
        private void SetValue<T>(string propertyName, T source, ref T target)
        {
            if (source.Equals(target))
            {
                return;
            }

            target = source;
            WriteNode($"GTIN{propertyName}", target);
        }

        /// <summary>
        /// Uses the same change check as SetValue, but the node receives the encrypted text of
        /// target.ToString() while the field keeps the plain value.
        /// </summary>
        private void SetValueEncrypt<T>(string propertyName, T source, ref T target)
        {
            if (source.Equals(target))
            {
                return;
            }

            target = source;
            WriteNode($"GTIN{propertyName}", GTINCertificate.Encrypt(Kz.Cert, target.ToString()));
        }

        /// <summary>
        /// This is the only call that writes the document to ConfigFile; the setters change it in
        /// memory only.
        /// </summary>
        public void Save()
        {
            WriteConfig();
        }

        private static XmlNode Root
        {
            get { return GTINUtils.Get<XmlNode>(Kz.One, RootHolder, () => Config.SelectSingleNode("//appSettings")); }
        }

        private static XmlDocument Config
        {
            get { return GTINUtils.Get<XmlDocument>(Kz.One, ConfigHolder, () => ReadConfig()); }
        }

        private static Dictionary<string, XmlNode> Nodes
        {
            get { return GTINUtils.Get<Dictionary<string, XmlNode>>(Kz.One, NodesHolder, () => ReadNodes()); }
        }

        /// <summary>
        /// For an unknown key, creates an add element with a key attribute and registers it both
        /// under Root and in the Nodes index, so later lookups find it. It then sets the element's
        /// value attribute to value.ToString(), creating the attribute first if needed.
        /// </summary>
        private static void WriteNode(string key, object value)
        {
            lock (Nodes)
            {
                if (!Nodes.ContainsKey(key))
                {
                    // The element and its attributes are created from Config so they belong to the
                    // same document as Root; XmlNode.AppendChild rejects nodes owned by another
                    // document.
                    var newNode = Config.CreateNode(XmlNodeType.Element, "add", null);
                    var keyAttribute = Config.CreateAttribute("key");
                    keyAttribute.InnerText = key;
                    GTINUtils.With<XmlAttributeCollection, XmlAttribute>(newNode.Attributes, x => x.Append(keyAttribute));
                    Root.AppendChild(newNode);
                    Nodes.Add(key, newNode);
                }

                var node = Nodes[key];
                var valueAttribute = GTINUtils.With<XmlAttributeCollection, XmlAttribute>(node.Attributes, x => x["value"]);
                // An existing add element may lack a value attribute, so one is created rather
                // than assumed.
                if (valueAttribute == null)
                {
                    valueAttribute = Config.CreateAttribute("value");
                    GTINUtils.With<XmlAttributeCollection, XmlAttribute>(node.Attributes, x => x.Append(valueAttribute));
                }

                valueAttribute.InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Returns default(T) for a missing key. The final (T)(object) cast succeeds only when T is
        /// string or object, which is why every caller asks for string and converts afterwards.
        /// </summary>
        private static T ReadNode<T>(string propertyName)
        {
            var key = $"GTIN{propertyName}";
            if (!Nodes.ContainsKey(key))
            {
                return default(T);
            }

            var attributes = GTINUtils.With<XmlNode, XmlAttributeCollection>(Nodes[key], x => x.Attributes);
            var valueAttribute = GTINUtils.With<XmlAttributeCollection, XmlAttribute>(attributes, x => x["value"]);
            return (T)(object)GTINUtils.With<XmlAttribute, string>(valueAttribute, x => x.InnerText);
        }

        /// <summary>
        /// Indexes every add element under any appSettings element by its key attribute.
        /// Dictionary.Add throws ArgumentException on a repeated key, so two entries with the same
        /// key stop the index from being built.
        /// </summary>
        private static Dictionary<string, XmlNode> ReadNodes()
        {
            var nodes = new Dictionary<string, XmlNode>();
            var list = Config.SelectNodes("//appSettings/add");
            if (list == null)
            {
                return nodes;
            }

            foreach (XmlNode node in list)
            {
                var current = node;
                var attributes = GTINUtils.With<XmlNode, XmlAttributeCollection>(current, x => x.Attributes);
                var keyAttribute = GTINUtils.With<XmlAttributeCollection, XmlAttribute>(attributes, x => x["key"]);
                GTINUtils.With<XmlAttribute>(keyAttribute, x => nodes.Add(x.Value, current));
            }

            return nodes;
        }

        private void WriteConfig()
        {
            lock (ConfigHolder)
            {
                Config.Save(ConfigFile);
            }
        }

        /// <summary>
        /// Loads ConfigFile if it exists, otherwise parses a built-in default configuration. That
        /// default reaches disk only when Save runs.
        /// </summary>
        private static XmlDocument ReadConfig()
        {
            // Setting XmlResolver to null stops the parser from fetching external DTDs or entities
            // while loading the file.
            var document = new XmlDocument { XmlResolver = null };
            if (File.Exists(ConfigFile))
            {
                document.Load(ConfigFile);
            }
            else
            {
                document.LoadXml(
                    "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n" +
                    "<configuration>\r\n" +
                    "  <appSettings>\r\n" +
                    "    <add key=\"GTINServiceHost\" value=\"https://dev-api.markirovka.nalog.ru/api/v1\"></add>\r\n" +
                    "    <add key=\"GTINClientSecret\" value=\"YOUR_CLIENT_SECRET\"></add>\r\n" +
                    "    <add key=\"GTINClientId\" value=\"YOUR_CLIENT_ID\"></add>\r\n" +
                    "    <add key=\"GTINUserId2\" value=\"demo_user\"></add>\r\n" +
                    "    <add key=\"GTINUserId\" value=\"demo_user2\"></add>\r\n" +
                    "    <add key=\"GTINPassword\" value=\"YOUR_PASSWORD\"></add>\r\n" +
                    "    <add key=\"GTINCertId\" value=\"YOUR_CERT_THUMBPRINT\"></add>\r\n" +
                    "  </appSettings>\r\n" +
                    "  <system.diagnostics>\r\n" +
                    "    <trace>\r\n" +
                    "      <listeners>\r\n" +
                    "        <add name=\"TraceLogger\" type=\"NLog.NLogTraceListener, NLog\" />\r\n" +
                    "      </listeners>\r\n" +
                    "    </trace>\r\n" +
                    "  </system.diagnostics>\r\n" +
                    "  <startup> \r\n" +
                    "    <supportedRuntime version=\"v4.0\" sku=\".NETFramework,Version=v4.5.2\" />\r\n" +
                    "  </startup>\r\n" +
                    "  <runtime>\r\n" +
                    "    <assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\">\r\n" +
                    "      <dependentAssembly>\r\n" +
                    "        <assemblyIdentity name=\"NLog\" publicKeyToken=\"5120e14c03d0593c\" culture=\"neutral\" />\r\n" +
                    "        <bindingRedirect oldVersion=\"0.0.0.0-4.0.0.0\" newVersion=\"4.0.0.0\" />\r\n" +
                    "      </dependentAssembly>\r\n" +
                    "    </assemblyBinding>\r\n" +
                    "  </runtime>\r\n" +
                    "</configuration>");
            }

            return document;
        }
    }
}
