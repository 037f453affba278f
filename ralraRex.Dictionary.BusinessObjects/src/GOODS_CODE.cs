using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Код товара у поставщика.
	/// </summary>
	[Serializable]
	public class GOODS_CODE : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long id_goods_code;
		private long id_goods;
		private long id_contractor;
		private string code;
		private string goods_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_CODE
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS_CODE
		{
			get { return id_goods_code; }
			set { id_goods_code = value; }
		}

		/// <summary>
		/// ID_GOODS
		/// </summary>
		[TableField()]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// CODE
		/// </summary>
		[TableField()]
		public string CODE
		{
			get { return code; }
			set { code = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_GOODS_CODE", ID_GOODS_CODE);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "CODE", CODE);
		}

		#region IBusinessObjectMembers, IMasterItemMember
		/// <summary>
		/// The code's id, as its edit form saves and reloads it.
		/// </summary>
		public long BusinessObjectId
		{
			get { return ID_GOODS_CODE; }
			set { ID_GOODS_CODE = value; }
		}

		public string BusinessObjectName
		{
			get { return CODE; }
		}

		/// <summary>
		/// The goods the code belongs to; its name is shown only, not stored with the code.
		/// </summary>
		public long ID_MASTER_ITEM
		{
			get { return ID_GOODS; }
			set { ID_GOODS = value; }
		}

		public string MASTER_ITEM_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}
		#endregion
	}
}
