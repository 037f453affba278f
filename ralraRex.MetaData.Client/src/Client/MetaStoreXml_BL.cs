/*
 * Keeps metadata objects in one XML file, with a METADATA root and one OBJECT element per object.
 * The path comes from the MetaDataFile app setting or defaults to MetaData.xml, and relative paths
 * go through Utils.AppDir. Every Write or Remove reloads the whole file, changes one OBJECT
 * element and saves the file back, so no state is held between calls except the path.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Хранилище метаданных в файле XML (корень METADATA, по узлу OBJECT на объект). Файл задаёт
    /// параметр MetaDataFile конфигурации; без него - MetaData.xml в папке программы.
    /// </summary>
    public class MetaStoreXml_BL : MetaStoreBase
    {
        public const string ConfigKey = "MetaDataFile";
        private const string DefaultFile = "MetaData.xml";

        private readonly string configFile;

        public MetaStoreXml_BL()
            : this(DefaultConfigFile())
        {
        }

        public MetaStoreXml_BL(string configFile)
        {
            this.configFile = configFile;
        }

        /// <summary>Файл хранилища.</summary>
        public string ConfigFile
        {
            get { return configFile; }
        }

        private static string DefaultConfigFile()
        {
            string file = ConfigurationManager.AppSettings[ConfigKey];
            if (string.IsNullOrEmpty(file))
                file = DefaultFile;
            // A rooted path is used as it stands; a relative one, such as the default
            // MetaData.xml, is passed to Utils.AppDir.
            return Path.IsPathRooted(file) ? file : Utils.AppDir(file);
        }

        protected override List<MetaTypedObject> ReadAll()
        {
            List<MetaTypedObject> list = new List<MetaTypedObject>();
            // A missing file means an empty store, not an error.
            if (!File.Exists(configFile))
                return list;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(configFile);
            // Only OBJECT elements directly under the root are read.
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("OBJECT"))
                list.Add(FromXml(node));
            return list;
        }

        protected override void Write(MetaTypedObject metaObject)
        {
            XmlDocument doc = Open();
            // An existing element is replaced in place, so the object keeps its position in the
            // file; a new object is appended at the end.
            XmlNode old = Find(doc, metaObject.Id);
            XmlNode node = doc.CreateElement("OBJECT");
            ToXml(node, metaObject);
            if (old != null)
                doc.DocumentElement.ReplaceChild(node, old);
            else
                doc.DocumentElement.AppendChild(node);
            // The whole document is rewritten on every write.
            doc.Save(configFile);
        }

        protected override void Remove(string id)
        {
            XmlDocument doc = Open();
            XmlNode old = Find(doc, id);
            // For an unknown id nothing is saved and the file is left untouched.
            if (old == null)
                return;
            doc.DocumentElement.RemoveChild(old);
            doc.Save(configFile);
        }

        private XmlDocument Open()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (File.Exists(configFile))
                doc.Load(configFile);
            else
                doc.AppendChild(doc.CreateElement("METADATA"));
            return doc;
        }

        private static XmlNode Find(XmlDocument doc, string id)
        {
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("OBJECT"))
            {
                // Ids are matched ignoring case, and the first matching element is returned.
                if (string.Equals(node.GetString("Id"), id, System.StringComparison.OrdinalIgnoreCase))
                    return node;
            }
            return null;
        }
    }
}
