using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ralraRex.MetaData.XmlReportConstructor
{
	/// <summary>
	/// Writes a large XML file piece by piece: open tags, whole elements and the closing tags, so
	/// that the document never has to be held in memory. Disposing closes the tags left open and
	/// the file.
	/// </summary>
	public class XmlWriterWrapper : IDisposable
	{
		private XmlWriter writer;

		/// <summary>
		/// Creates (or overwrites) the file, UTF-8, with the XML declaration.
		/// </summary>
		public void Open(string path)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;
			writer = XmlWriter.Create(path, settings);
			writer.WriteStartDocument();
		}

		public void AddOpenTagOfElement(string name)
		{
			writer.WriteStartElement(name);
		}

		public void AddOpenTagWithAttributes(string name, List<XAttribute> attributes)
		{
			writer.WriteStartElement(name);
			if (attributes == null)
				return;
			foreach (XAttribute attribute in attributes)
				writer.WriteAttributeString(attribute.Name.LocalName, attribute.Name.NamespaceName, attribute.Value);
		}

		public void AddElementToFile(XElement element)
		{
			if (element != null)
				element.WriteTo(writer);
		}

		/// <summary>
		/// Closes the innermost open tag.
		/// </summary>
		public void AddCloseTag()
		{
			writer.WriteEndElement();
		}

		public void Dispose()
		{
			if (writer == null)
				return;
			writer.WriteEndDocument();
			writer.Close();
			writer = null;
		}
	}
}
