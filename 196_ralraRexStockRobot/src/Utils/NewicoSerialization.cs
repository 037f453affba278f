namespace ralraRex.StockRobot.Utils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using ralraRex.StockRobot.Common.Interfaces;
    using ralraRex.StockRobot.Newico.Messages;

    /// <summary>
    /// The Newico exchange text: one Fixuapi document a dialog; its "method" attribute names the
    /// dialog (each message class sets its method in its constructor).
    /// </summary>
    public static class NewicoSerialization
    {
        private const string RootElement = "Fixuapi";

        private static readonly Type[] MessageTypes =
        {
            typeof(AMessage), typeof(DMessage), typeof(EMessage), typeof(LMessage), typeof(PMessage),
            typeof(SMessage), typeof(XMessage), typeof(AAMessage), typeof(ZMessage)
        };

        private static readonly Dictionary<string, Type> TypesByMethod =
            MessageTypes.ToDictionary(type => ((BaseMessageNewico)Activator.CreateInstance(type)).Method, type => type);

        public static string Serialize(IDialog dialog)
        {
            return Serialize(dialog, false);
        }

        /// <summary>
        /// omitXmlDeclaration: the text goes to the database as NText, where a declaration naming
        /// utf-8 can't be read.
        /// </summary>
        public static string Serialize(IDialog dialog, bool omitXmlDeclaration)
        {
            var serializer = XmlSerializerCache.Create(dialog.GetType(), new XmlRootAttribute(RootElement));
            using (var ms = new MemoryStream())
            {
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = omitXmlDeclaration };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    serializer.Serialize(writer, dialog, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                }

                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// The message of a Fixuapi text; null when its method names no known message.
        /// </summary>
        public static object Deserialize(string content)
        {
            var document = new XmlDocument();
            document.LoadXml(content);
            var root = document.DocumentElement;
            Type type;
            if (root == null || root.Name != RootElement || !TypesByMethod.TryGetValue(root.GetAttribute("method"), out type))
            {
                return null;
            }

            var serializer = XmlSerializerCache.Create(type, new XmlRootAttribute(RootElement));
            using (var reader = new StringReader(content))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
