/*
 * Groups button images as an object of kind ButtonGroup and stores them as a MetaButtons list of
 * MetaButton elements. Each element is tagged with its runtime type, so derived button classes
 * survive a save and reload.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Набор картинок кнопок.
    /// </summary>
    [Serializable]
    public class MetaButtonGroup : MetaTypedObject
    {
        private List<MetaButton> metaButtons = new List<MetaButton>();

        public MetaButtonGroup()
            : base(EMetaType.ButtonGroup)
        {
        }

        public List<MetaButton> MetaButtons
        {
            get { return metaButtons; }
            // Null becomes an empty list, so both serialize methods can always use it.
            set { metaButtons = value ?? new List<MetaButton>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            SerializeList(node, "MetaButtons", "MetaButton", metaButtons);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            DeserializeList(node, "MetaButtons", "MetaButton", metaButtons, typeof(MetaButton));
        }
    }
}
