/*
 * Node of the tree built by AttributeSerializer, written by XmlSerializer as a "pa" element with
 * the name in attribute n, the type tag in attribute t, nested "pa" children and the value as
 * element text.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.ARMCasher.EvleRia.Data.DataConverter
{
    [XmlType("pa")]
    public class Element : ArmData
    {
        [XmlElement("pa")]
        public List<Element> Children;

        [XmlAttribute("n")]
        public string ElementName { get; set; }

        [XmlAttribute("t")]
        public int ElementType { get; set; }

        [XmlText]
        public string ElementValue { get; set; }

        public Element()
        {
        }

        public Element(string elementName, DataType elementType)
        {
            ElementName = elementName;
            // The DataType tag is stored as its integer value so it can be written as an
            // attribute.
            ElementType = (int)elementType;
        }

        public Element(string elementName, DataType elementType, object elementValue)
            : this(elementName, elementType)
        {
            if (elementValue != null)
            {
                // A null value leaves ElementValue null, so no text is written for that node.
                ElementValue = elementValue.ToString();
            }
        }
    }
}
