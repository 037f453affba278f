/*
 * Holds the import task's settings, loads them from an XML config file at construction, and writes
 * them back to the same file. ReadXml and WriteXml use the same element names, so SaveConfig
 * writes back every value that was read. That includes the last-loaded file names, which the
 * import task updates after each load.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportDiscountIBM
{
    [Serializable]
    public class ImportDiscountIBMSettings
    {
        /// <summary>
        /// Kept from the constructor so that SaveConfig overwrites the same file that was read.
        /// </summary>
        private readonly string _pathConfigFile;

        #region Properties

        public string NameSpProc { get; set; }

        public string NameDiscount { get; set; }

        public string TempPath { get; set; }

        public string Host { get; set; }

        public string HostPath { get; set; }

        public int HostPort { get; set; }

        public string HostUser { get; set; }

        public string HostPassword { get; set; }

        public string MaskNameFileCard { get; set; }

        public string MaskNameFileCardType { get; set; }

        public string PathLogFile { get; set; }

        public string PathPrivateKey { get; set; }

        public string Prefix { get; set; }

        /// <summary>
        /// Full path of the last card file loaded, compared with the newest matching file so that a
        /// repeat is skipped.
        /// </summary>
        public string NameLastFileCard { get; set; }

        public string NameLastFileCardType { get; set; }


        #endregion

        public ImportDiscountIBMSettings(string pathConfig)
        {
            _pathConfigFile = pathConfig;
            var xd = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or is not well-formed XML, so the
            // object cannot be built without a readable config.
            xd.Load(pathConfig);
            // ReadXml receives the root element whatever its name, so a file saved with the root
            // XML reads back the same way.
            XmlNode root = xd.DocumentElement;
            ReadXml(root);
        }


        public void ReadXml(XmlNode root)
        {
            TempPath = root.GetString("TempPath");
            Host = root.GetString("Host");
            HostPath = root.GetString("HostPath");
            HostPort = root.GetInt("HostPort");
            HostUser = root.GetString("HostUser");
            HostPassword = root.GetString("HostPassword");
            MaskNameFileCard = root.GetString("MaskNameFileCard");
            MaskNameFileCardType = root.GetString("MaskNameFileCardType");
            Prefix = root.GetString("Prefix");
            PathPrivateKey = root.GetString("PathPrivateKey");
            NameDiscount = root.GetString("NameDiscount");
            NameSpProc = root.GetString("NameSpProc");
            NameLastFileCard = root.GetString("NameLastFileCard");
            NameLastFileCardType = root.GetString("NameLastFileCardType");
        }

        public void WriteXml(XmlNode root)
        {
            // A null root writes nothing and does not throw.
            if (root == null) return;

            root.AddNode("TempPath", TempPath);
            root.AddNode("Host", Host);
            root.AddNode("HostPath", HostPath);
            root.AddNode("HostPort", (long)HostPort);
            root.AddNode("HostUser", HostUser);
            root.AddNode("HostPassword", HostPassword);
            root.AddNode("MaskNameFileCard", MaskNameFileCard);
            root.AddNode("MaskNameFileCardType", MaskNameFileCardType);
            root.AddNode("Prefix", Prefix);
            root.AddNode("PathPrivateKey", PathPrivateKey);
            root.AddNode("NameSpProc", NameSpProc);
            root.AddNode("NameDiscount", NameDiscount);
            root.AddNode("NameLastFileCard", NameLastFileCard);
            root.AddNode("NameLastFileCardType", NameLastFileCardType);
        }

        public void SaveConfig()
        {
            var xd = new XmlDocument();
            // A fresh document is built rather than editing the loaded one, so the saved file
            // holds only the elements WriteXml adds, under a root named XML, and replaces the
            // whole file.
            XmlNode root = xd.AddNode("XML");
            WriteXml(root);
            xd.Save(_pathConfigFile);
        }
    }
}
