/*
 * Serializes any object to an XML string with XmlSerializer under the caller's writer settings. A
 * StringWriter reports UTF-16 by default; EncodedStringWriter reports the settings' encoding
 * instead, so XmlWriter names that encoding in the declaration. The result itself is still an
 * ordinary .NET string.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Объект в XML стандартным XmlSerializer с заданными настройками записи; объявление XML
    /// называет кодировку из настроек (выгрузки обмена с сайтом).
    /// </summary>
    public static class XmlSerializeExtensions
    {
        public static string Serialize(this object value, XmlWriterSettings settings)
        {
            using (var text = new EncodedStringWriter(settings.Encoding))
            {
                // The XML writer is disposed before ToString is called, so all buffered output has
                // been flushed into the text.
                using (XmlWriter writer = XmlWriter.Create(text, settings))
                {
                    new XmlSerializer(value.GetType()).Serialize(writer, value);
                }
                return text.ToString();
            }
        }

        private sealed class EncodedStringWriter : StringWriter
        {
            private readonly Encoding _encoding;

            public EncodedStringWriter(Encoding encoding)
            {
                // With no encoding set, UTF-8 is reported.
                _encoding = encoding ?? Encoding.UTF8;
            }

            public override Encoding Encoding
            {
                get { return _encoding; }
            }
        }
    }
}
