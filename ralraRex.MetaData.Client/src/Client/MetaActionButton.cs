/*
 * A plugin grid action button that also records which toolbar it belongs to, stored as a
 * ToolBarKind child node after the base fields.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Кнопка таблицы формы плагина на основной панели или на панели фильтра.
    /// </summary>
    [Serializable]
    public class MetaActionButton : MetaActionPluginGrid
    {
        public EToolBarKind ToolBarKind { get; set; }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "ToolBarKind", ToolBarKind.ToString());
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            EToolBarKind kind;
            // A missing or unrecognized ToolBarKind value reads back as Normal.
            ToolBarKind = Enum.TryParse(Utils.GetString(node, "ToolBarKind"), out kind) ? kind : EToolBarKind.Normal;
        }
    }
}
