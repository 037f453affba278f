/*
 * Turns an XML input file into a new XmlDocument laid out by the invoice mapping in XmlInvoice,
 * and saves or loads that mapping. Process loads the file and walks the mapping recursively. A
 * block selects one input node, its collection selects repeated elements under that node, and each
 * field copies the inner text of its XPath match into an element named after the field. Every
 * XPath is evaluated relative to the node handed down by the enclosing level. An XPathException
 * stops only the level where it is raised, so the rest of the file is still processed.
 */
using System.Xml;
using System.Xml.XPath;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class XmlMapper : BaseMapper
    {
        /// <summary>
        /// Root of the mapping: Process starts from here, and Serialize and Deserialize store it
        /// under MAPPING.
        /// </summary>
        public RawFieldBlock<XmlField, XmlBlock, XmlCollection> XmlInvoice = RawInvoice.Invoice<XmlField, XmlBlock, XmlCollection>();

        public override XmlDocument Process(string fileName)
        {
            var doc = new XmlDocument();
			doc.Load(fileName);

			var transformed = new XmlDocument();
			// The static type of XmlInvoice selects the block overload directly, so the root is
			// always handled as a block.
			process(doc, XmlInvoice, transformed);

			return transformed;
		}

        /// <summary>
        /// Dispatches on runtime type: a block goes to the block overload, and a plain field
        /// becomes one output element.
        /// </summary>
        private void process(XmlNode node, RawField<XmlField> field, XmlNode outNode)
		{
		    try
		    {
                if (field is RawFieldCollection<XmlField, XmlCollection>)
                {
                }
                else if (field is RawFieldBlock<XmlField, XmlBlock, XmlCollection>)
                {
                    process(node, (RawFieldBlock<XmlField, XmlBlock, XmlCollection>)field, outNode);
                }
                else
                {
                    var s = string.Empty;
				    
                    // An empty XPath means the field has no source, but its element is still
                    // written, with empty text.
                    if (field.FormatSpec.XPath != string.Empty)
                    {
                        var n = node.SelectSingleNode(field.FormatSpec.XPath);
                        // If the XPath matches nothing, n is null and the field is written with
                        // empty text.
                        s = n != null ? n.InnerText : string.Empty;
                    }
				
                    // The element is added only after the select, so an XPathException leaves no
                    // element for this field.
                    Utils.AddNode(outNode, field.Name, s);
                }
		    }
		    catch (XPathException) { }
			
		}

        private void process(XmlNode node, RawFieldCollection<XmlField, XmlCollection> collection, XmlNode outNode)
        {
		    try
		    {
		        // Every field uses the same collection element as its context, so field XPaths are
		        // relative to that element.
		        foreach (var field in collection.Fields)
		        {
		            process(node, field, outNode);
		        }
		    }
		    catch (XPathException) { }
		}

        private void process(XmlNode node, RawFieldBlock<XmlField, XmlBlock, XmlCollection> block, XmlNode outNode)
        {
		    try
		    {
		        // The block XPath is relative to the caller's node; if it matches nothing, the
		        // block writes no output at all.
		        var xmlBlock = node.SelectSingleNode(block.BlockFormatSpec.XPath);
		        if (xmlBlock == null)
		            return;

		        // Evaluated under the matched block node, and it may return many elements.
		        var xmlCollectionElements =
		            xmlBlock.SelectNodes(block.Collection.CollectionFormatSpec.XPath);

		        var xmlBlockCollection = Utils.AddNode(outNode, block.Name, "");

		        // Example: a block XPath of Invoice/Lines that holds three Line elements, with a
		        // collection XPath of Line, gives one block element containing three collection
		        // children, and each child holds one element per field.
		        foreach (XmlNode xmlCollectionElement in xmlCollectionElements)
		        {
		            var xmlCollection = Utils.AddNode(xmlBlockCollection, block.Collection.Name, "");
		            process(xmlCollectionElement, block.Collection, xmlCollection);
		        }
		    }
		    catch (XPathException) { }
		}


        /// <summary>
        /// Exposes XmlInvoice through the untyped property of the base class.
        /// </summary>
        public override object Invoice
        {
            get { return XmlInvoice; }
        }


        public override XmlNode Deserialize(XmlNode node)
        {
            // The base part is read first and supplies the root under which MAPPING is looked up.
            var root = base.Deserialize(node);

            var mapping = root.SelectSingleNode("MAPPING");
            XmlInvoice.Deserialize(mapping);

            return root;
        }

        public override XmlNode Serialize(XmlNode node)
        {
            // The base writes first and returns the root that MAPPING is added under, which
            // matches the layout Deserialize reads.
            var root = base.Serialize(node);

            var mapping = Utils.AddNode(root, "MAPPING");
            XmlInvoice.Serialize(mapping);

            return mapping;
        }

    }

}
