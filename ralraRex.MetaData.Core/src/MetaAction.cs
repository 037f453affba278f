/*
 * Metadata for a menu command or button: display text, tooltip, picture code, plugin form code and
 * a visibility flag, on top of the common MetaBaseObject fields. Serialize and Deserialize extend
 * the base XML handling with one child node per field. ToString shows the text in lists.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Команда меню или кнопка: текст, картинка (ButtonCode), форма плагина (PluginCode) и
    /// видимость.
    /// </summary>
    [Serializable]
    public class MetaAction : MetaBaseObject
    {
        private string text;
        private string toolTip;
        private string buttonCode;
        private string pluginCode;
        /// <summary>
        /// Starts true, so a new command is shown until something hides it.
        /// </summary>
        private bool visible = true;

        [Category("Команда"), Description("Текст команды")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        [Category("Команда"), Description("Подсказка")]
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        [Category("Команда"), Description("Код картинки из набора кнопок")]
        public string ButtonCode
        {
            get { return buttonCode; }
            set { buttonCode = value; }
        }

        [Category("Команда"), Description("Код формы плагина, которую открывает команда")]
        public string PluginCode
        {
            get { return pluginCode; }
            set { pluginCode = value; }
        }

        /// <summary>
        /// Скрытая команда не показывается (её скрывают по лицензии и правам пользователя).
        /// </summary>
        [Category("Команда")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public override void Serialize(XmlNode node)
        {
            // Base fields are written first, then one child node per field here. Deserialize reads
            // the same node names, so a renamed node would not be read back.
            base.Serialize(node);
            Utils.AddNode(node, "Text", text);
            Utils.AddNode(node, "ToolTip", toolTip);
            Utils.AddNode(node, "ButtonCode", buttonCode);
            Utils.AddNode(node, "PluginCode", pluginCode);
            Utils.AddNode(node, "Visible", visible);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            text = Utils.GetString(node, "Text");
            toolTip = Utils.GetString(node, "ToolTip");
            buttonCode = Utils.GetString(node, "ButtonCode");
            pluginCode = Utils.GetString(node, "PluginCode");
            // true is passed to GetBool, the same value the field starts with.
            visible = Utils.GetBool(node, "Visible", true);
        }

        public override string ToString()
        {
            // Falls back to the base text when Text is null or empty.
            return string.IsNullOrEmpty(text) ? base.ToString() : text;
        }
    }
}
