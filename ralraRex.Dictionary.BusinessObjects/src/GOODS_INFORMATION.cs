using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Справочная информация о товаре от контрагента (аннотация, описание).
	/// </summary>
	[Serializable]
	public class GOODS_INFORMATION : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long id_goods_information;
		private long id_goods;
		private long id_contractor;
		private long code;
		private ralraRex.Common.Enumeration.EGoodsInformationContentType content_type;
		private string description;
		private string contractor_name;
		private string goods_name;
		private DateTime date_created;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_INFORMATION
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS_INFORMATION
		{
			get { return id_goods_information; }
			set { id_goods_information = value; }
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
		public long CODE
		{
			get { return code; }
			set { code = value; }
		}

		/// <summary>
		/// CONTENT_TYPE
		/// </summary>
		[TableField()]
		public ralraRex.Common.Enumeration.EGoodsInformationContentType CONTENT_TYPE
		{
			get { return content_type; }
			set { content_type = value; }
		}

		/// <summary>
		/// DESCRIPTION
		/// </summary>
		[TableField()]
		public string DESCRIPTION
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// CONTRACTOR_NAME
		/// </summary>
		[TableField()]
		public string CONTRACTOR_NAME
		{
			get { return contractor_name; }
			set { contractor_name = value; }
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

		/// <summary>
		/// DATE_CREATED
		/// </summary>
		[TableField()]
		public DateTime DATE_CREATED
		{
			get { return date_created; }
			set { date_created = value; }
		}

		/// <summary>
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		#endregion


		private GOODS_INFORMATION_CONTENT information = new GOODS_INFORMATION_CONTENT();

		/// <summary>
		/// Сама информация; её вид задаёт CONTENT_TYPE.
		/// </summary>
		public GOODS_INFORMATION_CONTENT INFORMATION
		{
			get { return information; }
		}

		/// <summary>
		/// Writes every stored field as a child node of root, the content type by its description
		/// (the form the list procedure returns) and the information as its text.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_GOODS_INFORMATION", ID_GOODS_INFORMATION);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "CONTENT_TYPE", ralraRex.Common.EnumConverters.EnumDescription.EnumToString(typeof(ralraRex.Common.Enumeration.EGoodsInformationContentType), CONTENT_TYPE));
			Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
			Utils.AddNode(root, "INFORMATION", information.ObjectToString());
			Utils.AddNode(root, "DATE_CREATED", DATE_CREATED);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}

		#region IBusinessObjectMembers, IMasterItemMember
		public long BusinessObjectId
		{
			get { return ID_GOODS_INFORMATION; }
			set { ID_GOODS_INFORMATION = value; }
		}

		public string BusinessObjectName
		{
			get { return DESCRIPTION; }
		}

		/// <summary>
		/// The goods the information belongs to.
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
