using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Настройки обмена с внешней системой для контрагента: папка, из которой
	/// загружаются накладные.
	/// </summary>
	[Serializable]
	public class OPTIONS_EXTERNAL_EXCHANGE_DATA : BusinessObject
	{
		#region Private fields
		private long id_contractor;
		private string folder_invoice_import;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableKeyField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// FOLDER_INVOICE_IMPORT
		/// </summary>
		[TableField()]
		public string FOLDER_INVOICE_IMPORT
		{
			get { return folder_invoice_import; }
			set { folder_invoice_import = value; }
		}

		#endregion

		public override string PrimaryKey
		{
			get { return "ID_CONTRACTOR"; }
		}
	}
}
