using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.StockRobot.Utils
{
    /// <summary>
    /// One XmlSerializer per type and root element. A serializer made with an XmlRootAttribute is
    /// compiled into a new assembly each time, so they are built once and kept.
    /// </summary>
    public static class XmlSerializerCache
    {
        private static readonly Dictionary<string, XmlSerializer> Cache = new Dictionary<string, XmlSerializer>();

        public static XmlSerializer Create(Type type, XmlRootAttribute root)
        {
            var key = type.AssemblyQualifiedName + "|" + root.Namespace + "|" + root.ElementName;
            lock (Cache)
            {
                XmlSerializer serializer;
                if (!Cache.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, root);
                    Cache.Add(key, serializer);
                }

                return serializer;
            }
        }
    }
}
