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
		/// The document's global id.
		/// </summary>
		public Guid ID_DOCUMENT_GLOBAL { get; set; }

		/// <summary>
		/// The document's number.
		/// </summary>
		public string DOC_NUM { get; set; }

		/// <summary>
		/// Writes the document's fields under root (the ROW node): here the common ones, its global
		/// id and number.
		/// </summary>
		public virtual void ToXml(XmlNode root)
		{
			XmlDocument doc = root.OwnerDocument;
			root.AppendChild(doc.CreateElement("ID_DOCUMENT_GLOBAL")).InnerText = ID_DOCUMENT_GLOBAL.ToString();
			if (DOC_NUM != null)
				root.AppendChild(doc.CreateElement("DOC_NUM")).InnerText = DOC_NUM;
		}
	}
}
