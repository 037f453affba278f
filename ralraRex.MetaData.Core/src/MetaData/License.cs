using System;
using System.Xml;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Лицензия программы в том виде, в каком она записана в файле лицензии (*.lic): текст XML.
    /// Класс только хранит и передаёт её (сервер обновлений раздаёт лицензию клиентам); проверку
    /// лицензии он не делает.
    /// </summary>
    [Serializable]
    public partial class License
    {
        private readonly string xml;

        /// <summary>
        /// Текст, который не является XML, - исключение XmlException.
        /// </summary>
        public License(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            this.xml = xml;
        }

        public string ToXmlString()
        {
            return xml;
        }
    }
}
