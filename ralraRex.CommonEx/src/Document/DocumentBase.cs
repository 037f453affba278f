using System;
using System.Xml;

namespace ralraRex.CommonEx.Document
{
	/// <summary>
	/// The base of a document business object: the kind of document it is (its table, e.g.
	/// INVENTORY_SVED) and its XML for the procedures that save it; the derived document adds its
	/// own fields to ToXml.
	/// </summary>
	[Serializable]
	public class DocumentBase
	{
		private readonly string _documentName;

		public DocumentBase(string documentName)
		{
			_documentName = documentName;
		}

		/// <summary>
		/// The kind of document (its table).
		/// </summary>
		public string DocumentName
		{
			get { return _documentName; }
		}

		/// <summary>
		/// Writes the document's fields under root (the ROW node).
		/// </summary>
		public virtual void ToXml(XmlNode root)
		{
		}
	}
}
