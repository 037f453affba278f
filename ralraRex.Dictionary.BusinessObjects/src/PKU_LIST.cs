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
	/// Список ПКУ (предметно-количественного учёта).
	/// </summary>
	[Serializable]
	public class PKU_LIST : BusinessObject
	{
		#region Private fields
		private long id_pku_list;
		private Guid id_pku_list_global;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_PKU_LIST
		/// </summary>
		[TableKeyField()]
		public long ID_PKU_LIST
		{
			get { return id_pku_list; }
			set { id_pku_list = value; }
		}

		/// <summary>
		/// ID_PKU_LIST_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_PKU_LIST_GLOBAL
		{
			get { return id_pku_list_global; }
			set { id_pku_list_global = value; }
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
		/// The element PKU_LIST with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("PKU_LIST",
				new XElement("ID_PKU_LIST", ID_PKU_LIST),
				new XElement("ID_PKU_LIST_GLOBAL", ID_PKU_LIST_GLOBAL),
				new XElement("NAME", NAME ?? string.Empty));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the PKU_LIST element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
