/*
 * Adds a metadata kind and a free-text description to the base object. Subclasses fix their kind
 * through the protected constructor. The kind is written as its enum name and read back leniently.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Самостоятельный объект хранилища метаданных (интерфейс, плагин, набор кнопок, таблица
    /// редактора) с его видом и описанием.
    /// </summary>
    [Serializable]
    public class MetaTypedObject : MetaBaseObject
    {
        private EMetaType type;
        private string description;

        /// <summary>
        /// Leaves the kind at the enum's default value until it is set or read from XML.
        /// </summary>
        public MetaTypedObject()
        {
        }

        protected MetaTypedObject(EMetaType type)
        {
            this.type = type;
        }

        [Category("Общие"), Description("Вид объекта метаданных")]
        public EMetaType Type
        {
            get { return type; }
            set { type = value; }
        }

        [Category("Общие"), Description("Описание")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "Type", type.ToString());
            Utils.AddNode(node, "Description", description);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            string typeName = Utils.GetString(node, "Type");
            EMetaType parsed;
            // An empty or unknown name leaves the kind unchanged, e.g. a plugin keeps MetaPlugin
            // from its constructor; Enum.TryParse also accepts a numeric string.
            if (!string.IsNullOrEmpty(typeName) && Enum.TryParse(typeName, out parsed))
                type = parsed;
            description = Utils.GetString(node, "Description");
        }
    }
}
