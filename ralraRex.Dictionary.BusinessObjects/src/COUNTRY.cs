using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Страна.
	/// </summary>
	[Serializable]
	public class COUNTRY : BusinessObject
	{
		#region Private fields
		private long id_country;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_COUNTRY
		/// </summary>
		[TableKeyField()]
		public long ID_COUNTRY
		{
			get { return id_country; }
			set { id_country = value; }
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
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_COUNTRY", ID_COUNTRY);
			Utils.AddNode(root, "NAME", NAME);
		}
	}
}
