using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Условие хранения.
	/// </summary>
	[Serializable]
	public class STORAGE_CONDITION : BusinessObject
	{
		#region Private fields
		private long id_storage_condition;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_STORAGE_CONDITION
		/// </summary>
		[TableKeyField()]
		public long ID_STORAGE_CONDITION
		{
			get { return id_storage_condition; }
			set { id_storage_condition = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		#endregion

		/// <summary>
		/// The element STORAGE_CONDITION with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("STORAGE_CONDITION",
				new XElement("ID_STORAGE_CONDITION", ID_STORAGE_CONDITION),
				new XElement("NAME", NAME));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the STORAGE_CONDITION element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
