/*
 * Describes a main-menu command that runs the module given by NetType; in XML it is the MetaAction
 * fields followed by a NetType element.
 */
using System;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Команда главного меню, которая запускает модуль (IPluginModule) типа NetType.
    /// </summary>
    [Serializable]
    public class MetaActionAppMenu : MetaAction
    {
        private MetaNetType netType = new MetaNetType();

        public MetaNetType NetType
        {
            get { return netType; }
            set { netType = value ?? new MetaNetType(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            netType.Serialize(Utils.AddNode(node, "NetType"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Recreated before reading, so a missing NetType element leaves an empty type rather
            // than the previous one.
            netType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("NetType");
            if (typeNode != null)
                netType.Deserialize(typeNode);
        }
    }
}
