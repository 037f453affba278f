using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Группа товаров (дерево групп).
	/// </summary>
	[Serializable]
	public class GOODS_GROUP : BusinessObject
	{
		#region Private fields
		private long id_goods_group;
		private long id_parent_group;
		private string name;
		private string comment;
		private int rating_reverse;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_GROUP
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS_GROUP
		{
			get { return id_goods_group; }
			set { id_goods_group = value; }
		}

		/// <summary>
		/// ID_PARENT_GROUP
		/// </summary>
		[TableField()]
		public long ID_PARENT_GROUP
		{
			get { return id_parent_group; }
			set { id_parent_group = value; }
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

		/// <summary>
		/// COMMENT
		/// </summary>
		[TableField()]
		public string COMMENT
		{
			get { return comment; }
			set { comment = value; }
		}

		/// <summary>
		/// RATING_REVERSE
		/// </summary>
		[TableField()]
		public int RATING_REVERSE
		{
			get { return rating_reverse; }
			set { rating_reverse = value; }
		}

		/// <summary>
		/// ID_GOODS_GROUP_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_GOODS_GROUP_GLOBAL { get; set; }

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_GOODS_GROUP", ID_GOODS_GROUP);
			Utils.AddNode(root, "ID_PARENT_GROUP", ID_PARENT_GROUP);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "COMMENT", COMMENT);
			Utils.AddNode(root, "RATING_REVERSE", RATING_REVERSE);
		}
	}
}
