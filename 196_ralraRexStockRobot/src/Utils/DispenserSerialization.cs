/*
 * Converts dispenser dialogs to and from text. Serialize wraps the dialog in a List of its own
 * type, so the serializer writes it as the only child of an "xml" root. Deserialize reads the root
 * and the first child's name, looks up the type in TypesByElement, and lets the serializer read it
 * back. A type missing from DialogTypes always reads back as null.
 */
namespace ralraRex.StockRobot.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using ralraRex.StockRobot.Common.Interfaces;
    using ralraRex.StockRobot.Dispenser.Commands;
    using ralraRex.StockRobot.Dispenser.Messages;

    /// <summary>
    /// The dispenser exchange text (inside the device's STX ... ETX frame): the dialog as one
    /// element, named by its type, under an "xml" root, as ConsisSerialization.SerializeToXml
    /// writes it.
    /// </summary>
    public static class DispenserSerialization
    {
        private const string RootElement = "xml";

        private static readonly Type[] DialogTypes =
        {
            typeof(AMessageDispenser), typeof(BMessageDispenser), typeof(IMessageDispenser), typeof(PMessageDispenser),
            typeof(RMessageDispenser), typeof(SMessageDispenser),
            typeof(ACommandDispenser), typeof(ICommandDispenser), typeof(PCommandDispenser), typeof(RCommandDispenser),
            typeof(SCommandDispenser)
        };

        /// <summary>
        /// Built once at type initialization; two types with the same element name would make
        /// ToDictionary throw there and fail every use of the class.
        /// </summary>
        private static readonly Dictionary<string, Type> TypesByElement = DialogTypes.ToDictionary(ElementName, type => type);

        public static string Serialize(IDialog dialog)
        {
            return SerializeToXml(dialog);
        }

        public static string SerializeToXml(IDialog dialog)
        {
            // Each list item is written as an element named the way ElementName computes it, e.g.
            // a class Foo without an XmlType name becomes <Foo>.
            var listType = typeof(List<>).MakeGenericType(dialog.GetType());
            var list = (IList)Activator.CreateInstance(listType);
            list.Add(dialog);
            var serializer = XmlSerializerCache.Create(listType, new XmlRootAttribute(RootElement));

            using (var ms = new MemoryStream())
            {
                // No byte order mark and no declaration, so the text starts with <xml>.
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    // An empty namespace set keeps the xsi and xsd attributes off the root.
                    serializer.Serialize(writer, list, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                }

                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// The dialog of one frame's text; null when it holds no known dialog.
        /// </summary>
        public static object Deserialize(string text)
        {
            var document = new XmlDocument();
            // Malformed text makes LoadXml throw XmlException, which reaches the caller.
            document.LoadXml(text);
            if (document.DocumentElement == null || document.DocumentElement.Name != RootElement)
            {
                return null;
            }

            // OfType skips text and comment nodes, and only the first element picks the type.
            var element = document.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            Type type;
            if (element == null || !TypesByElement.TryGetValue(element.Name, out type))
            {
                return null;
            }

            var serializer = XmlSerializerCache.Create(typeof(List<>).MakeGenericType(type), new XmlRootAttribute(RootElement));
            using (var reader = new StringReader(text))
            {
                var list = (IList)serializer.Deserialize(reader);
                // Only the first item is returned, even if several of that type were read.
                return list.Count > 0 ? list[0] : null;
            }
        }

        private static string ElementName(Type type)
        {
            var xmlType = (XmlTypeAttribute)Attribute.GetCustomAttribute(type, typeof(XmlTypeAttribute));
            return xmlType != null && !string.IsNullOrEmpty(xmlType.TypeName) ? xmlType.TypeName : type.Name;
        }
    }
}
