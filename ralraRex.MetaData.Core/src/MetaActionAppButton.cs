/*
 * Describes one application toolbar button in metadata and stores it in XML after the fields
 * MetaAction writes. Depending on ActionButton, the button either opens a plugin form or runs the
 * module named by NetType, and the remaining fields set its look and hotkey as a ToolStrip item.
 * Serialize writes every enum by name with ToString and Deserialize reads each one back through
 * Parse, so both methods must use the same element names.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Кнопка панели инструментов приложения: открывает форму плагина или запускает модуль.
    /// </summary>
    [Serializable]
    public class MetaActionAppButton : MetaAction
    {
        /// <summary>
        /// Never null: the setter swaps null for an empty MetaNetType, so Serialize can always
        /// write the NetType element.
        /// </summary>
        private MetaNetType netType = new MetaNetType();
        private EActionButtonApp actionButton;
        private EFormKind formKind;
        private EToolBarKind toolBarKind;
        /// <summary>
        /// These starting values match the fallbacks used in Deserialize, so a new button looks the
        /// same as one read from XML that lacks these elements.
        /// </summary>
        private ToolStripItemDisplayStyle displayStyle = ToolStripItemDisplayStyle.Image;
        private TextImageRelation textImageRelation = TextImageRelation.ImageBeforeText;
        private Shortcut shortKey = Shortcut.None;
        private bool autoSize = true;

        /// <summary>
        /// Тип модуля (для ActionButton = AppModule).
        /// </summary>
        public MetaNetType NetType
        {
            get { return netType; }
            set { netType = value ?? new MetaNetType(); }
        }

        public EActionButtonApp ActionButton
        {
            get { return actionButton; }
            set { actionButton = value; }
        }

        /// <summary>
        /// Как открыть форму плагина (для ActionButton = AppForm).
        /// </summary>
        public EFormKind FormKind
        {
            get { return formKind; }
            set { formKind = value; }
        }

        public EToolBarKind ToolBarKind
        {
            get { return toolBarKind; }
            set { toolBarKind = value; }
        }

        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set { displayStyle = value; }
        }

        public TextImageRelation TextImageRelation
        {
            get { return textImageRelation; }
            set { textImageRelation = value; }
        }

        public Shortcut ShortKey
        {
            get { return shortKey; }
            set { shortKey = value; }
        }

        public bool AutoSize
        {
            get { return autoSize; }
            set { autoSize = value; }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            netType.Serialize(Utils.AddNode(node, "NetType"));
            Utils.AddNode(node, "ActionButton", actionButton.ToString());
            Utils.AddNode(node, "FormKind", formKind.ToString());
            Utils.AddNode(node, "ToolBarKind", toolBarKind.ToString());
            Utils.AddNode(node, "DisplayStyle", displayStyle.ToString());
            Utils.AddNode(node, "TextImageRelation", textImageRelation.ToString());
            Utils.AddNode(node, "ShortKey", shortKey.ToString());
            Utils.AddNode(node, "AutoSize", autoSize);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // A fresh type is made even when the element is absent, so reading into a reused
            // object never keeps the module type it held before.
            netType = new MetaNetType();
            XmlNode typeNode = node.SelectSingleNode("NetType");
            if (typeNode != null)
                netType.Deserialize(typeNode);
            // Each enum gets a fixed fallback when its element text is not accepted, so XML
            // without these elements still loads.
            actionButton = Parse(node, "ActionButton", EActionButtonApp.AppForm);
            formKind = Parse(node, "FormKind", EFormKind.List);
            toolBarKind = Parse(node, "ToolBarKind", EToolBarKind.Normal);
            displayStyle = Parse(node, "DisplayStyle", ToolStripItemDisplayStyle.Image);
            textImageRelation = Parse(node, "TextImageRelation", TextImageRelation.ImageBeforeText);
            shortKey = Parse(node, "ShortKey", Shortcut.None);
            autoSize = Utils.GetBool(node, "AutoSize", true);
        }

        /// <summary>
        /// Turns the element's text into an enum value with Enum.TryParse. It accepts the names
        /// ToString wrote and also numeric text; any other text gives defaultValue. For example,
        /// ShortKey written as "CtrlS" reads back as Shortcut.CtrlS, while "Ctrl+S" gives
        /// Shortcut.None.
        /// </summary>
        private static T Parse<T>(XmlNode node, string name, T defaultValue) where T : struct
        {
            T value;
            return Enum.TryParse(Utils.GetString(node, name), out value) ? value : defaultValue;
        }
    }
}
