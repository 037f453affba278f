/*
 * Holds the XPath expressions that map an XML input onto the invoice layout: one type for a single
 * field value, one for the node a block reads from, and one for a collection's repeated elements.
 * Each type writes its XPath under a wrapper element with an XPATH child, and reads it back from
 * that same shape.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class XmlField : IField
    {

        /// <summary>
        /// Empty by default; XmlMapper treats an empty field XPath as having no source and writes
        /// the field as an empty element.
        /// </summary>
        string xPath = string.Empty;
        public string XPath
        {
            get { return xPath; }
            set { xPath = value; }
        }

        public override string ToString()
        {
            return ToStringHelper.ToString(this);
        }

        public void Serialize(XmlNode node)
        {
			// Deserialize looks up the same FIELD_SPEC and XPATH names, so both methods must
			// change together.
			var field = Utils.AddNode(node, "FIELD_SPEC", "");
			Utils.AddNode(field, "XPATH", XPath);
        }

        public void Deserialize(XmlNode node)
        {
            // XPATH is read from the FIELD_SPEC child of node, which is the shape Serialize
            // writes.
            var field = node.SelectSingleNode("FIELD_SPEC");
            XPath = Utils.GetString(field, "XPATH");
        }
    }

    public class XmlBlock : IBlockField
    {
        string xPath = string.Empty;
        public string XPath
        {
            get { return xPath; }
            set { xPath = value; }
        }

        public override string ToString()
        {
            return ToStringHelper.ToString(this);
        }

        public void Serialize(XmlNode node)
        {
			// XmlMapper uses this XPath to find the single input node that a block reads from.
			var block = Utils.AddNode(node, "BLOCK_SPEC", "");
			Utils.AddNode(block, "XPATH", XPath);
        }

        public void Deserialize(XmlNode node)
        {
            var block = node.SelectSingleNode("BLOCK_SPEC");
            XPath = Utils.GetString(block, "XPATH");
        }
    }

    public class XmlCollection : ICollectionField
    {
        string xPath = string.Empty;
        public string XPath
        {
            get { return xPath; }
            set { xPath = value; }
        }

        public override string ToString()
        {
            return ToStringHelper.ToString(this);
        }

        public void Serialize(XmlNode node)
        {
			// The collection XPath may match many nodes, and XmlMapper emits one output element
			// for each match.
			var block = Utils.AddNode(node, "COLLECTION_SPEC", "");
			Utils.AddNode(block, "XPATH", XPath);
		}

        public void Deserialize(XmlNode node)
        {
            var block = node.SelectSingleNode("COLLECTION_SPEC");
            XPath = Utils.GetString(block, "XPATH");
        }
    }
}
