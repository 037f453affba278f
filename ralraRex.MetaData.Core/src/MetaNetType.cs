/*
 * Describes a .NET type by assembly name and type name plus an XML parameter string, and writes
 * these as three child elements. CreateInstance turns the description into an object through
 * Utils.CreateInstance, choosing the overload by whether an assembly name is given.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Ссылка на тип .NET в метаданных: сборка, имя типа и параметры в XML, которые получает
    /// созданный объект.
    /// </summary>
    [Serializable]
    public class MetaNetType
    {
        private string assemblyName;
        private string typeName;
        private string xmlParameter;

        [Description("Имя сборки")]
        public string AssemblyName
        {
            get { return assemblyName; }
            set { assemblyName = value; }
        }

        [Description("Полное имя типа")]
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }

        [Description("Параметры объекта в XML")]
        public string XmlParameter
        {
            get { return xmlParameter; }
            set { xmlParameter = value; }
        }

        /// <summary>
        /// Создаёт объект описанного типа; null, если тип не задан.
        /// </summary>
        public static object CreateInstance(MetaNetType netType)
        {
            // A null reference or an empty type name yields null without calling Utils at all.
            if (netType == null || string.IsNullOrEmpty(netType.TypeName))
                return null;
            if (string.IsNullOrEmpty(netType.AssemblyName))
                return Utils.CreateInstance(netType.TypeName);
            return Utils.CreateInstance(netType.AssemblyName, netType.TypeName);
        }

        public void Serialize(XmlNode node)
        {
            Utils.AddNode(node, "AssemblyName", assemblyName);
            Utils.AddNode(node, "TypeName", typeName);
            Utils.AddNode(node, "XmlParameter", xmlParameter);
        }

        /// <summary>
        /// Every field is overwritten, so a value missing from the node replaces what was held
        /// before with whatever Utils.GetString returns.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            assemblyName = Utils.GetString(node, "AssemblyName");
            typeName = Utils.GetString(node, "TypeName");
            xmlParameter = Utils.GetString(node, "XmlParameter");
        }

        public override string ToString()
        {
            // Example: type "A.Grid" in assembly "A" gives "A.Grid, A"; with no assembly the text
            // ends in ", ".
            return string.Format("{0}, {1}", typeName, assemblyName);
        }
    }
}
