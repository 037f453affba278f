using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Расчётный счёт контрагента.
	/// </summary>
	[Serializable]
	public class CURRENT_ACCOUNT : BusinessObject, IBusinessObject
	{
		#region Private fields
		private long id_current_account;
		private long id_contractor;
		private string current_account_name;
		private string corr_account;
		private bool is_primary;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CURRENT_ACCOUNT
		/// </summary>
		[TableKeyField()]
		public long ID_CURRENT_ACCOUNT
		{
			get { return id_current_account; }
			set { id_current_account = value; }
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
		/// CURRENT_ACCOUNT_NAME
		/// </summary>
		[TableField()]
		public string CURRENT_ACCOUNT_NAME
		{
			get { return current_account_name; }
			set { current_account_name = value; }
		}

		/// <summary>
		/// CORR_ACCOUNT
		/// </summary>
		[TableField()]
		public string CORR_ACCOUNT
		{
			get { return corr_account; }
			set { corr_account = value; }
		}

		/// <summary>
		/// IS_PRIMARY
		/// </summary>
		[TableField()]
		public bool IS_PRIMARY
		{
			get { return is_primary; }
			set { is_primary = value; }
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
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_CURRENT_ACCOUNT", ID_CURRENT_ACCOUNT);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "CURRENT_ACCOUNT_NAME", CURRENT_ACCOUNT_NAME);
			Utils.AddNode(root, "CORR_ACCOUNT", CORR_ACCOUNT);
			Utils.AddNode(root, "IS_PRIMARY", IS_PRIMARY);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}

		#region IBusinessObject
		public long RowId
		{
			get { return ID_CURRENT_ACCOUNT; }
		}

		/// <summary>
		/// Глобального кода у счёта в объекте нет: строку списка находит RowId.
		/// </summary>
		public Guid RowGuid
		{
			get { return Guid.Empty; }
		}

		public string RowText
		{
			get { return CURRENT_ACCOUNT_NAME; }
		}
		#endregion
	}
}
