/*
 * Recovers XML that fails to parse because of bare ampersands. It reads the encoding named in the
 * XML declaration, re-encodes the text with stray ampersands escaped into a new in-memory stream,
 * and passes that stream to a caller-supplied read delegate. FixAndRead calls
 * TryReadXmlTagEncoding and then FixXml in that order. Both rewind the source first, so the stream
 * must be seekable. Failures surface as InvalidOperationException carrying the file path.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;

    using ralraRex.Common.DigitalInvoice.Interfaces;

    public static class ImportExtensions
    {
        /// <summary>
        /// Reads only the first node. If it has an encoding attribute, that named encoding is
        /// returned; otherwise UTF-8. Any exception, such as an unknown encoding name passed to
        /// GetEncoding, turns into a false result.
        /// </summary>
        public static bool TryReadXmlTagEncoding(this Stream stream, out Encoding encoding)
        {
            encoding = null;

            try
            {
                stream.Seek(0, SeekOrigin.Begin);

                using (var reader = XmlReader.Create(stream))
                {
                    if (reader.Read())
                    {
                        var encodingProperty = reader.GetAttribute("encoding");
                        encoding = encodingProperty != null ? Encoding.GetEncoding(encodingProperty) : Encoding.UTF8;
                    }
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Decodes the whole stream and re-encodes it with the same encoding, so the declaration
        /// still matches the bytes. Disposing the StreamReader also closes the source stream. For
        /// example, "A &amp; B &amp;amp; C" becomes "A &amp;amp; B &amp;amp; C".
        /// </summary>
        public static Stream FixXml(this Stream stream, Encoding encoding)
        {
            stream.Seek(0, SeekOrigin.Begin);

            using (var streamReader = new StreamReader(stream, encoding))
            {
                // Escapes every ampersand not starting one of the five predefined entities or a
                // numeric character reference.
                var xml = Regex.Replace(streamReader.ReadToEnd(), @"&(?!amp;|quot;|apos;|lt;|gt;|#[0-9]+;|#x[0-9a-fA-F]+;)", @"&amp;");
                var nstream = new MemoryStream(encoding.GetBytes(xml));
                nstream.Seek(0, SeekOrigin.Begin);

                return nstream;
            }
        }

        /// <summary>
        /// XmlException from the delegate is wrapped with the path and the original message; other
        /// exceptions pass through unchanged. The repaired stream is disposed here once the
        /// delegate returns.
        /// </summary>
        public static IList<IDigitalInvoice> FixAndRead(this Stream stream, ParentContextData parentContextData, string filePath, Func<Stream, ParentContextData, IList<IDigitalInvoice>> read)
        {
            Encoding encoding;

            if (!stream.TryReadXmlTagEncoding(out encoding))
            {
                throw new InvalidOperationException(
                    string.Format(
                        "Файл '{0}' не является валидным XML документом, определить кодировку файла и исправить ошибки не удалось",
                            filePath));
            }

            using (var nstream = stream.FixXml(encoding))
            {
                try
                {
                    return read.Invoke(nstream, parentContextData);
                }
                catch (XmlException ex)
                {
                    throw new InvalidOperationException(
                        string.Format("Файл '{0}' не является валидным XML документом, оригинальное сообщение об ошибке '{1}'", filePath, ex.Message));
                }
            }
        }
    }
}
