/*
 * Describes a user interface as a menu and a toolbar, each an ordered list of actions, stored
 * after the base typed object's data in MenuItems and ToolBarButtons elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Интерфейс пользователя: меню и панель инструментов, которые получает роль пользователя.
    /// </summary>
    [Serializable]
    public class MetaUserInterface : MetaTypedObject
    {
        /// <summary>
        /// Both lists are never null: they start empty, and their setters turn null into a new
        /// empty list.
        /// </summary>
        private List<MetaAction> menuItems = new List<MetaAction>();
        private List<MetaActionAppButton> toolBarButtons = new List<MetaActionAppButton>();

        /// <summary>
        /// Every user interface starts as kind MetaUserInterface.
        /// </summary>
        public MetaUserInterface()
            : base(EMetaType.MetaUserInterface)
        {
        }

        /// <summary>
        /// Команды меню в порядке показа.
        /// </summary>
        public List<MetaAction> MenuItems
        {
            get { return menuItems; }
            set { menuItems = value ?? new List<MetaAction>(); }
        }

        /// <summary>
        /// Кнопки панели инструментов в порядке показа.
        /// </summary>
        public List<MetaActionAppButton> ToolBarButtons
        {
            get { return toolBarButtons; }
            set { toolBarButtons = value ?? new List<MetaActionAppButton>(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            SerializeList(node, "MenuItems", "MetaAction", menuItems);
            SerializeList(node, "ToolBarButtons", "MetaActionAppButton", toolBarButtons);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Element names and item types mirror Serialize above and must be changed together
            // with it.
            DeserializeList(node, "MenuItems", "MetaAction", menuItems, typeof(MetaAction));
            DeserializeList(node, "ToolBarButtons", "MetaActionAppButton", toolBarButtons, typeof(MetaActionAppButton));
        }
    }
}
