/*
 * Holds one column of a plugin form's grid (field, caption, width, visibility and display format).
 * It stores these as child elements of an XML node, written and read right after the base object's
 * own data, so both methods see the same node layout.
 */
using System;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Колонка таблицы формы плагина: поле запроса, заголовок, ширина и формат.
    /// </summary>
    [Serializable]
    public class MetaGridColumn : MetaBaseObject
    {
        private string fieldName;
        private string caption;
        /// <summary>
        /// Columns built in code start at width 100 and visible; Deserialize overwrites both from
        /// the XML.
        /// </summary>
        private int width = 100;
        private bool visible = true;
        private string format;

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "FieldName", fieldName);
            Utils.AddNode(node, "Caption", caption);
            Utils.AddNode(node, "Width", width);
            Utils.AddNode(node, "Visible", visible);
            Utils.AddNode(node, "Format", format);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            fieldName = Utils.GetString(node, "FieldName");
            caption = Utils.GetString(node, "Caption");
            // Unlike Visible below, no fallback matching the initial 100 is passed here, so a
            // missing Width element yields whatever Utils.GetInt returns.
            width = Utils.GetInt(node, "Width");
            visible = Utils.GetBool(node, "Visible", true);
            format = Utils.GetString(node, "Format");
        }

        public override string ToString()
        {
            // Shows the caption, falling back to the field name when the caption is null or empty,
            // e.g. caption "" and field "Amount" give "Amount".
            return string.IsNullOrEmpty(caption) ? fieldName : caption;
        }
    }
}
