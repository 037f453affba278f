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
            Utils.AddNode(node, "FIELD_NAME", fieldName);
            Utils.AddNode(node, "CAPTION", caption);
            Utils.AddNode(node, "WIDTH", width);
            Utils.AddNode(node, "VISIBLE", visible);
            Utils.AddNode(node, "FORMAT", format);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            fieldName = Utils.GetString(node, "FIELD_NAME");
            caption = Utils.GetString(node, "CAPTION");
            width = Utils.GetInt(node, "WIDTH");
            visible = Utils.GetBool(node, "VISIBLE", true);
            format = Utils.GetString(node, "FORMAT");
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(caption) ? fieldName : caption;
        }
    }
}
