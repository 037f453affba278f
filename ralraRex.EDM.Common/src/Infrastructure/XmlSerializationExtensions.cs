using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.EDM.Common.Infrastructure
{
    /// <summary>
    ///     Чтение и запись документов обменных форматов (XML)
    /// </summary>
    public static class XmlSerializationExtensions
    {
        /// <summary>
        ///     Читает документ из файла; кодировку (обычно windows-1251) берёт из заголовка XML
        /// </summary>
        public static T Deserialize<T>(this string filePath)
        {
            using (var stream = File.OpenRead(filePath))
            {
                return Deserialize<T>(stream);
            }
        }

        /// <summary>
        ///     Читает документ из содержимого файла
        /// </summary>
        public static T Deserialize<T>(this byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return Deserialize<T>(stream);
            }
        }

        /// <summary>
        ///     Записывает объект в XML (windows-1251, как обменные форматы ФНС)
        /// </summary>
        public static byte[] SerializeToXml<T>(this T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);

            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = Encoding.GetEncoding(1251), Indent = true }))
                {
                    serializer.Serialize(writer, obj, namespaces);
                }

                return stream.ToArray();
            }
        }

        private static T Deserialize<T>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(T));

            using (var reader = XmlReader.Create(stream))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
