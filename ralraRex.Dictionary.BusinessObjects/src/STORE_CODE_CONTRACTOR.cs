using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Коды складов аптеки у поставщика (провайдера).
	/// </summary>
	[Serializable]
	public class STORE_CODE_CONTRACTOR : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		private long id_store_code_contractor;
		private long id_contractor;
		private long id_contractor_provider;
		private IList<STORE_CODE> store_code_list = new List<STORE_CODE>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_STORE_CODE_CONTRACTOR
		/// </summary>
		[TableKeyField()]
		public long ID_STORE_CODE_CONTRACTOR
		{
			get { return id_store_code_contractor; }
			set { id_store_code_contractor = value; }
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
		/// STORE_CODE_LIST
		/// </summary>
		public IList<STORE_CODE> STORE_CODE_LIST
		{
			get { return store_code_list; }
			set { store_code_list = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_STORE_CODE_CONTRACTOR", ID_STORE_CODE_CONTRACTOR);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "ID_CONTRACTOR_PROVIDER", ID_CONTRACTOR_PROVIDER);
		}

		/// <summary>
		/// CONTRACTOR_NAME
		/// </summary>
		public string CONTRACTOR_NAME { get; set; }

		/// <summary>
		/// CONTRACTOR_PROVIDER_NAME
		/// </summary>
		public string CONTRACTOR_PROVIDER_NAME { get; set; }

		/// <summary>
		/// ID_STORE_CODE_CONTRACTOR_GLOBAL
		/// </summary>
		public Guid ID_STORE_CODE_CONTRACTOR_GLOBAL { get; set; }

		#region IBusinessObjectMembers, IMasterItemMember
		public long BusinessObjectId
		{
			get { return ID_STORE_CODE_CONTRACTOR; }
			set { ID_STORE_CODE_CONTRACTOR = value; }
		}

		public string BusinessObjectName
		{
			get { return CONTRACTOR_PROVIDER_NAME; }
		}

		/// <summary>
		/// The contractor whose store codes these are.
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
