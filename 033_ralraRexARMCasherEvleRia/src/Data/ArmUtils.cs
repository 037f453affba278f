using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.ARMCasher.EvleRia.Data
{
    /// <summary>
    /// Разбор и запись данных обмена с ККТ: XML документов и значений в инвариантном формате.
    /// </summary>
    public static class ArmUtils
    {
        /// <summary>
        /// Пустая строка — null (такое свойство не пишется в документ).
        /// </summary>
        public static string NonZeroLengthString(this string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Текст без символов, недопустимых в XML документе (управляющих, кроме табуляции и
        /// перевода строки), — такой текст не прошёл бы сериализацию запроса.
        /// </summary>
        public static string CleanseString(this string value)
        {
            if (value == null)
                return null;
            var result = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (XmlConvert.IsXmlChar(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Дата в формате документа ("yyyy-MM-dd HH:mm:ss"); пустая — DateTime.MinValue.
        /// </summary>
        public static DateTime ParseDateTimeInvariant(this string value)
        {
            return string.IsNullOrWhiteSpace(value)
                ? DateTime.MinValue
                : DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Число с точкой в качестве разделителя; пустое — 0.
        /// </summary>
        public static decimal ParseDecimalInvariant(this string value)
        {
            return string.IsNullOrWhiteSpace(value)
                ? 0m
                : decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// XML документ объекта в кодировке UTF-8, без пространств имён XSD/XSI.
        /// </summary>
        public static string SerializeObject(object value, bool indent)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (UTF8StringWriter stringWriter = new UTF8StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = indent, Encoding = UTF8EncodingUpperCase.UTF8UpperCase }))
                    new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Объект из XML документа.
        /// </summary>
        public static T DeserializeObject<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (T) new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
