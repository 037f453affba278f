using System;

namespace ralraRex.ARMCasher.EvleRia.Data.DataConverter
{
    /// <summary>
    /// Аттрибут определения кода и типа данных свойства для Xml документа
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class XmlExraDataAttribute : System.Attribute
    {
        /// <summary>
        /// propertyName is the key written to the XML. It is either a numeric fiscal tag, such as
        /// 1059, or a plain name, such as Footer or ItemDiscounts. The same code can mark both a
        /// container class and the property holding it, for example 1084 on UserExtraRequisite and
        /// on the receipt's UserExtraRequisite property. Both the name and the type are stored as
        /// given, with no validation.
        /// </summary>
        public XmlExraDataAttribute(string propertyName, DataType type)
        {
            this.Name = propertyName;
            this.Type = type;
        }

        /// <summary>
        /// Код свойства
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Тип данных свойства
        /// </summary>
        public DataType Type { get; set; }
    }

}
