using System;
using System.ComponentModel;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Параметр запроса таблицы: имя, тип, значение в тексте (Value) и значение, которое
    /// передаётся в запрос как есть (Value2).
    /// </summary>
    [Serializable]
    public class MetaParameter
    {
        private string name;
        private EDbType type;
        private string value;
        private object value2;

        [Description("Имя параметра, например @DATE_FROM")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public EDbType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Значение в виде текста; "null" означает NULL.
        /// </summary>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Значение для запроса как объект (задаётся фильтром).
        /// </summary>
        [Browsable(false)]
        public object Value2
        {
            get { return value2; }
            set { value2 = value; }
        }

        /// <summary>
        /// Значение для команды SQL: Value2, а без него - Value, приведённое к типу параметра.
        /// </summary>
        public object GetDbValue()
        {
            if (value2 != null)
                return value2;
            if (value == null || value == "null")
                return DBNull.Value;
            switch (type)
            {
                case EDbType.Integer:
                    return Utils.GetLong(value);
                case EDbType.Guid:
                    return Utils.GetGuid(value);
                case EDbType.Boolean:
                    return Utils.GetBool(value);
                default:
                    return value;
            }
        }

        public void Serialize(XmlNode node)
        {
            Utils.AddNode(node, "Name", name);
            Utils.AddNode(node, "Type", type.ToString());
            Utils.AddNode(node, "Value", value);
        }

        public void Deserialize(XmlNode node)
        {
            name = Utils.GetString(node, "Name");
            EDbType parsed;
            if (Enum.TryParse(Utils.GetString(node, "Type"), out parsed))
                type = parsed;
            value = Utils.GetString(node, "Value");
        }

        public override string ToString()
        {
            return name;
        }
    }
}
