/*
 * Abstract invoice field with a name, a display description and a format spec of type T, created
 * empty in the constructor. Serialize writes a FIELD node holding NAME and the spec, and
 * Deserialize reads the spec back.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public abstract class RawField<T> where T: IField, new()
    {
        public String Name;
        public String Description;
        public T FormatSpec;
        public RawField(String name, String description)
        {
            Name = name;
            Description = description;
            this.FormatSpec = new T();
        }
        public override String ToString()
        {
            return Description;
        }

        public virtual XmlNode Serialize(XmlNode node)
        {
            XmlNode xmlNode = Utils.AddNode(node, "FIELD", "");
            Utils.AddNode(xmlNode, "NAME", Name);
            FormatSpec.Serialize(xmlNode);
            return xmlNode;
        }

        /// <summary>
        /// Only FormatSpec is restored; Name and Description keep their constructor values. A null
        /// node returns null.
        /// </summary>
        public virtual XmlNode Deserialize(XmlNode node)
        {
            if (node != null) 
            {
                XmlNode xmlNode = node.SelectSingleNode("FIELD");
                FormatSpec.Deserialize(xmlNode);
                return xmlNode;
            }
            return null;
        }
    }
}
