/*
 * Abstract base for XML formats: subclasses choose whether to write the declaration and may swap
 * the encoding. Write serializes with XmlSerializer without indentation and without namespace
 * attributes; the Read overloads deserialize from a string or from bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Формат записи объектов в XML (XmlSerializer без пространств имен).
    /// </summary>
    public abstract class XmlFormat
    {
        /// <summary>Кодировка документа.</summary>
        public virtual Encoding Encoding
        {
            // No byte order mark is written, so the bytes start directly with the declaration or
            // the root element.
            get { return new UTF8Encoding(false); }
        }

        /// <summary>Писать объявление XML.</summary>
        public abstract bool Declaration { get; }

        /// <summary>Записать объект.</summary>
        public void Write(Stream stream, object value)
        {
            var settings = new XmlWriterSettings
            {
                Encoding = Encoding,
                OmitXmlDeclaration = !Declaration,
                Indent = false
            };
            var namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding the
            // xsi and xsd namespace attributes.
            namespaces.Add(string.Empty, string.Empty);
            // Disposing the writer flushes it, so the stream holds the whole document once Write
            // returns.
            using (var writer = XmlWriter.Create(stream, settings))
            {
                // The runtime type is used, so a derived object is written with its own members.
                // The value must not be null; Kz.Xml<TFormat>.AsBytes checks for null before
                // calling Write.
                new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);
            }
        }

        /// <summary>Прочитать объект.</summary>
        public object Read(string xml, Type type)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>Прочитать объект из байтов XML (кодировка - по объявлению или метке порядка байтов).</summary>
        public object Read(byte[] xml, Type type)
        {
            using (var stream = new MemoryStream(xml))
            {
                // Reading from a stream lets XmlSerializer take the encoding from the declaration
                // or the byte order mark.
                return new XmlSerializer(type).Deserialize(stream);
            }
        }
    }
}
