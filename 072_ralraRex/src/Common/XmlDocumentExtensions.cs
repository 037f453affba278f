using System.Xml;

namespace ralraRex.Common
{
	/// <summary>
	/// Building an XML document through the document: doc.AddNode(parent, name, value) adds the
	/// element to the parent (the document itself for the root).
	/// </summary>
	public static class XmlDocumentExtensions
	{
		public static XmlNode AddNode(this XmlDocument doc, XmlNode parent, string name)
		{
			return AddNode(doc, parent, name, null);
		}

		/// <summary>
		/// A null value gives an empty element.
		/// </summary>
		public static XmlNode AddNode(this XmlDocument doc, XmlNode parent, string name, string value)
		{
			XmlElement node = doc.CreateElement(name);
			if (value != null)
				node.InnerText = value;
			parent.AppendChild(node);
			return node;
		}
	}
}
