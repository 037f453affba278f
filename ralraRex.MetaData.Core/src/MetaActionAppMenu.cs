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
            netType.Serialize(Utils.AddNode(node, "NET_TYPE"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            netType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("NET_TYPE");
            if (typeNode != null)
                netType.Deserialize(typeNode);
        }
    }
}
