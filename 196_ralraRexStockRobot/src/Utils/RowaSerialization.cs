/*
 * Converts WaWi dialogs to and from text. Serialize writes the dialog as the only item of a List
 * of its runtime type under the WaWi root. Deserialize picks the type from the first child
 * element's name, reads the whole text as a List of that type and returns its first item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Rowa.Commands;
using ralraRex.StockRobot.Rowa.Messages;

namespace ralraRex.StockRobot.Utils
{
    /// <summary>
    /// The Rowa exchange text: each dialog goes as one element (its XmlType name) inside a WaWi
    /// root, e.g. &lt;WaWi&gt;&lt;SCmd RequesterNumber="1" /&gt;&lt;/WaWi&gt;, preceded by the XML
    /// declaration.
    /// </summary>
    public static class RowaSerialization
    {
        /// <summary>
        /// The same name roots the written text and is checked first in Deserialize.
        /// </summary>
        public const string RootElement = "WaWi";

        private static readonly Type[] DialogTypes =
        {
            typeof(AMessage), typeof(BMessage), typeof(VMessage), typeof(IMessage), typeof(PMessage), typeof(SMessage),
            typeof(ACommand), typeof(BCommand), typeof(VCommand), typeof(ICommand), typeof(PCommand), typeof(SCommand)
        };

        private static readonly Dictionary<string, Type> TypesByElement =
            DialogTypes.ToDictionary(ElementName, type => type);

        public static string Serialize(IDialog dialog)
        {
            var listType = typeof(List<>).MakeGenericType(dialog.GetType());
            var list = (IList)Activator.CreateInstance(listType);
            list.Add(dialog);
            var serializer = XmlSerializerCache.Create(listType, new XmlRootAttribute(RootElement));

            using (var ms = new MemoryStream())
            {
                // A UTF-8 encoding without a byte order mark puts encoding="utf-8" into the
                // declaration, and the decoded text starts with that declaration rather than with
                // a mark.
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    // no xsi/xsd declarations: the root is written as a bare <WaWi>
                    serializer.Serialize(writer, list, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                }

                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Reads one &lt;WaWi&gt; text; null when it holds no known dialog.
        /// </summary>
        public static object Deserialize(string text)
        {
            var document = new XmlDocument();
            document.LoadXml(text);
            // A different root, e.g. the dispenser's <xml>, gives null.
            if (document.DocumentElement == null || document.DocumentElement.Name != RootElement)
            {
                return null;
            }

            var element = document.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            Type type;
            // Element names not produced by DialogTypes also give null, so a new dialog type must
            // be listed there.
            if (element == null || !TypesByElement.TryGetValue(element.Name, out type))
            {
                return null;
            }

            var listType = typeof(List<>).MakeGenericType(type);
            var serializer = XmlSerializerCache.Create(listType, new XmlRootAttribute(RootElement));
            using (var reader = new StringReader(text))
            {
                // A text that does not fit the chosen type's layout makes the serializer throw
                // InvalidOperationException.
                var list = (IList)serializer.Deserialize(reader);
                return list.Count > 0 ? list[0] : null;
            }
        }

        private static string ElementName(Type type)
        {
            var xmlType = (XmlTypeAttribute)Attribute.GetCustomAttribute(type, typeof(XmlTypeAttribute));
            // Mirrors how the serializer names list items: the XmlType name when one is set,
            // otherwise the class name.
            return xmlType != null && !string.IsNullOrEmpty(xmlType.TypeName) ? xmlType.TypeName : type.Name;
        }
    }
}
