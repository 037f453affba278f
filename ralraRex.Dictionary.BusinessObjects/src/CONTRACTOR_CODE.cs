using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Код контрагента у поставщика (провайдера): под этим кодом контрагент приходит
	/// в электронных накладных.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_CODE : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long id_contractor_code;
		private long id_contractor;
		private long id_contractor_provider;
		private string code;
		private string code_type;
		private string contractor_name;
		private string contractor_out_name;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR_CODE
		/// </summary>
		[TableKeyField()]
		public long ID_CONTRACTOR_CODE
		{
			get { return id_contractor_code; }
			set { id_contractor_code = value; }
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
		/// ID_CONTRACTOR_PROVIDER
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_PROVIDER
		{
			get { return id_contractor_provider; }
			set { id_contractor_provider = value; }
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
		/// CODE_TYPE
		/// </summary>
		[TableField()]
		public string CODE_TYPE
		{
			get { return code_type; }
			set { code_type = value; }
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
		/// CONTRACTOR_OUT_NAME
		/// </summary>
		[TableField()]
		public string CONTRACTOR_OUT_NAME
		{
			get { return contractor_out_name; }
			set { contractor_out_name = value; }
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

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_CONTRACTOR_CODE", ID_CONTRACTOR_CODE);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "ID_CONTRACTOR_PROVIDER", ID_CONTRACTOR_PROVIDER);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "CODE_TYPE", CODE_TYPE);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}

		#region IBusinessObjectMembers, IMasterItemMember
		public long BusinessObjectId
		{
			get { return ID_CONTRACTOR_CODE; }
			set { ID_CONTRACTOR_CODE = value; }
		}

		public string BusinessObjectName
		{
			get { return CODE; }
		}

		/// <summary>
		/// The contractor the code belongs to.
		/// </summary>
		public long ID_MASTER_ITEM
		{
			get { return ID_CONTRACTOR; }
			set { ID_CONTRACTOR = value; }
		}

		public string MASTER_ITEM_NAME
		{
			get { return CONTRACTOR_NAME; }
			set { CONTRACTOR_NAME = value; }
		}
		#endregion
	}
}
