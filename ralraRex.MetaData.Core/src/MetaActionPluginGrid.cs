/*
 * Describes a grid action of a plugin form: the action type is in NetType and the button role is
 * in ActionButton. Serialize writes the MetaAction fields, then the NetType element, then the role
 * by name, and Deserialize reads the same shape back.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Действие таблицы формы плагина: тип IPluginGridAction и роль кнопки.
    /// </summary>
    [Serializable]
    public class MetaActionPluginGrid : MetaAction
    {
        private MetaNetType netType = new MetaNetType();
        private EActionPluginGrid actionButton;

        public MetaNetType NetType
        {
            get { return netType; }
            set { netType = value ?? new MetaNetType(); }
        }

        public EActionPluginGrid ActionButton
        {
            get { return actionButton; }
            set { actionButton = value; }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            netType.Serialize(Utils.AddNode(node, "NetType"));
            Utils.AddNode(node, "ActionButton", actionButton.ToString());
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Recreated before reading, so a missing NetType element leaves an empty type.
            netType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("NetType");
            if (typeNode != null)
                netType.Deserialize(typeNode);
            EActionPluginGrid parsed;
            // Text that Enum.TryParse rejects leaves the role at None instead of stopping the
            // whole load.
            actionButton = Enum.TryParse(Utils.GetString(node, "ActionButton"), out parsed) ? parsed : EActionPluginGrid.None;
        }
    }
}
