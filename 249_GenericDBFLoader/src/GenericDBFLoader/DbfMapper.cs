/*
 * Holds a map from invoice field names to DBF field names, plus an encoding, a provider choice and
 * per-provider connection-string templates, and round-trips them through an XML document. Save
 * writes the settings under an XML root, and Load reads the same element names back, replacing the
 * map and returning the stored last file path. Every method that reads Provider first turns an
 * empty value into ODBC, so Save, Load and the connection-string methods share that default.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GenericDBFLoader
{
    using ralraRex.CommonEx.DataAccess;
    using ralraRex.MetaData.Core;

    public class DbfMapper
    {
        private readonly Dictionary<string, string> _map = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by provider name; the ODBC and OLEDB templates hold a {0} path placeholder, and
        /// Load or SetConnectionString can overwrite any entry.
        /// </summary>
        private readonly Dictionary<string, string> _providerMap = new Dictionary<string, string>();
        private EncodingEnum _enc;

        public DbfMapper()
        {
            _providerMap.Add("ODBC", "Provider=MSDASQL.1;Driver={{Microsoft dBASE Driver (*.dbf)}};DriverID=277;Dbq={0}");
            _providerMap.Add("OLEDB", "Provider=VFPOLEDB.1;Data Source={0}");
            _providerMap.Add("Excel", DBFUtils.FormatConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\""));
        }

        public EncodingEnum Encoding
        {
            get { return _enc; }
            set { _enc = value; }
        }

        public string Provider { get; set; }

        public string ImportantSymbol { get; set; }

        public string GetValue(string key)
        {
            if (!_map.ContainsKey(key)) return null;
            return _map[key];
        }

        public void SetValue(string key, string value)
        {
            _map[key] = value;
        }

        public XmlDocument Save(string fileName)
        {
            var doc = new XmlDocument();
            var root = doc.AddNode("XML", "");
            root.AddNode("ENCODING", _enc.ToString());
            root.AddNode("LAST_FILE", fileName);
            // This default is written back to the Provider property, so saving also changes later
            // connection-string calls.
            if (string.IsNullOrEmpty(Provider)) Provider = "ODBC";
            root.AddNode("PROVIDER", Provider);
            // Throws KeyNotFoundException when Provider names no template, e.g. a provider other
            // than ODBC, OLEDB or Excel that never got a connection string.
            root.AddNode("CONNECTION_STRING", _providerMap[Provider]);
            var map = root.AddNode("MAP");
            foreach (var pair in _map)
            {
                var item = map.AddNode("MAP_ITEM", "");
                item.AddNode("INVOICE_FIELD", pair.Key);
                item.AddNode("DBF_FIELD", pair.Value);
            }
            root.AddNode("IMPORTANT_SYMBOL", ImportantSymbol);
            return doc;
        }

        public string Load(XmlDocument doc)
        {
            if (doc == null) return string.Empty;
            // The map is emptied before parsing, so entries set earlier are lost even when the
            // document has no MAP_ITEM nodes.
            _map.Clear();
            var strEnc = doc.SelectSingleNode("/XML").GetString("ENCODING");
            switch (strEnc)
            {
                case "Win":
                    _enc = EncodingEnum.Win;
                    break;
                case "DOS":
                    _enc = EncodingEnum.DOS;
                    break;
                // Any ENCODING text other than Win or DOS falls back to Default.
                default:
                    _enc = EncodingEnum.Default;
                    break;
            }
            var nodes = doc.SelectNodes("/XML/MAP/MAP_ITEM");
            Provider = doc.SelectSingleNode("/XML").GetString("PROVIDER");
            if (string.IsNullOrEmpty(Provider)) Provider = "ODBC";
            var connStr = doc.SelectSingleNode("/XML").GetString("CONNECTION_STRING");
            // A stored string replaces the template for this provider only; e.g. PROVIDER OLEDB
            // with an empty CONNECTION_STRING keeps the VFPOLEDB template.
            if (!string.IsNullOrEmpty(connStr)) _providerMap[Provider] = connStr;
            foreach (XmlNode node in nodes)
            {
                var ikey = node.GetString("INVOICE_FIELD");
                var dkey = node.GetString("DBF_FIELD");
                // Add throws ArgumentException when two MAP_ITEM nodes share an INVOICE_FIELD,
                // leaving the items read before it in the map.
                _map.Add(ikey, dkey);
            }
            ImportantSymbol = doc.SelectSingleNode("/XML").GetString("IMPORTANT_SYMBOL");
            // Returns LAST_FILE, which Save wrote from its fileName argument.
            return doc.SelectSingleNode("/XML").GetString("LAST_FILE", string.Empty);
        }

        public string GetConnectionString()
        {
            if (string.IsNullOrEmpty(Provider)) Provider = "ODBC";
            // Returns the template unformatted, so {0} is still in place.
            return _providerMap[Provider];
        }

        public string GetConnectionString(string filePath)
        {
            if (string.IsNullOrEmpty(Provider)) Provider = "ODBC";
            // The template gets the file's folder, not the file, so {0} is the directory holding
            // the tables, except for Excel, where {0} is the workbook file itself; "{{" in the ODBC
            // template is an escaped brace that becomes "{" here.
            return string.Format(_providerMap[Provider], Provider == "Excel" ? filePath : Path.GetDirectoryName(filePath));
        }

        public void SetConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(Provider)) Provider = "ODBC";
            // GetConnectionString(string) later passes this string to string.Format, so any
            // literal braces in it must be doubled.
            _providerMap[Provider] = connectionString;
        }
    }
}
