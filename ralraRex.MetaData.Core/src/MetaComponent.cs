/*
 * Describes a component of a plugin form: the base identity fields plus the component type in a
 * MetaNetType child element.
 */
using System;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Компонент формы плагина в метаданных: тип (IPluginComponent) и его параметры.
    /// </summary>
    [Serializable]
    public class MetaComponent : MetaBaseObject
    {
        private MetaNetType metaNetType = new MetaNetType();

        public MetaNetType MetaNetType
        {
            get { return metaNetType; }
            set { metaNetType = value ?? new MetaNetType(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            metaNetType.Serialize(Utils.AddNode(node, "MetaNetType"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Recreated before reading, so without a MetaNetType element the component ends with
            // an empty type, never the one it held before.
            metaNetType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("MetaNetType");
            if (typeNode != null)
                metaNetType.Deserialize(typeNode);
        }
    }
}
