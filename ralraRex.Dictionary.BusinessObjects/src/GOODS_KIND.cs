using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Вид товара.
	/// </summary>
	[Serializable]
	public class GOODS_KIND : BusinessObject
	{
		#region Private fields
		private long id_goods_kind;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_KIND
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS_KIND
		{
			get { return id_goods_kind; }
			set { id_goods_kind = value; }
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
			Utils.AddNode(root, "ID_GOODS_KIND", ID_GOODS_KIND);
			Utils.AddNode(root, "NAME", NAME);
		}
	}
}
