using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Объект в XML стандартным XmlSerializer и обратно, в том виде, в каком XML передаётся
    /// процедурам сервера: без объявления XML и без пространств имён.
    /// </summary>
    public static class XmlExtensions
    {
        public static string SerializeAsStoredProcParameter(this object value)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (StringWriter text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text, settings))
                {
                    new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);
                }
                return text.ToString();
            }
        }

        public static T Deserialize<T>(this string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
