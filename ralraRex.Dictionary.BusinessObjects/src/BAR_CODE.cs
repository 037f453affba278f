using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Штрих-код товара.
	/// </summary>
	[Serializable]
	public class BAR_CODE : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long id_bar_code;
		private long id_goods;
		private long id_contractor;
		private string code;
		private string bar_code_type;
		private string goods_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_BAR_CODE
		/// </summary>
		[TableKeyField()]
		public long ID_BAR_CODE
		{
			get { return id_bar_code; }
			set { id_bar_code = value; }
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

		/// <summary>
		/// BAR_CODE_TYPE
		/// </summary>
		[TableField()]
		public string BAR_CODE_TYPE
		{
			get { return bar_code_type; }
			set { bar_code_type = value; }
		}

		/// <summary>
		/// GOODS_NAME
		/// </summary>
		[TableField()]
		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_BAR_CODE", ID_BAR_CODE);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "BAR_CODE_TYPE", BAR_CODE_TYPE);
			Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
		}


		#region IBusinessObjectMembers, IMasterItemMember
		/// <summary>
		/// The barcode's id, as its edit form saves and reloads it.
		/// </summary>
		public long BusinessObjectId
		{
			get { return ID_BAR_CODE; }
			set { ID_BAR_CODE = value; }
		}

		public string BusinessObjectName
		{
			get { return CODE; }
		}

		/// <summary>
		/// The goods the barcode belongs to.
		/// </summary>
		public long ID_MASTER_ITEM
		{
			get { return ID_GOODS; }
			set { ID_GOODS = value; }
		}

		public string MASTER_ITEM_NAME
		{
			get { return GOODS_NAME; }
			set { GOODS_NAME = value; }
		}
		#endregion
	}
}
