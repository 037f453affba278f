/*
 * Maps one external code of a store. It has a Guid key ID_STORE_CODE_GLOBAL, the owning store
 * through ID_STORE_GLOBAL, a copy of the store's name, the external code text STORE_CODE_EXT and a
 * deletion date.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Код склада у контрагента-провайдера.
	/// </summary>
	[Serializable]
	public class STORE_CODE : BusinessObject
	{
		#region Private fields
		private Guid id_store_code_global;
		/// <summary>
		/// Holds the same Guid as STORE.ID_STORE_GLOBAL. It is not part of the key, so several
		/// codes can point at one store.
		/// </summary>
		private Guid id_store_global;
		private string store_name;
		private string store_code_ext;
		/// <summary>
		/// DateTime cannot be null, so an unset deletion date reads DateTime.MinValue.
		/// </summary>
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_STORE_CODE_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_STORE_CODE_GLOBAL
		{
			get { return id_store_code_global; }
			set { id_store_code_global = value; }
		}

		/// <summary>
		/// ID_STORE_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_STORE_GLOBAL
		{
			get { return id_store_global; }
			set { id_store_global = value; }
		}

		/// <summary>
		/// STORE_NAME
		/// </summary>
		[TableField()]
		public string STORE_NAME
		{
			get { return store_name; }
			set { store_name = value; }
		}

		/// <summary>
		/// STORE_CODE_EXT
		/// </summary>
		[TableField()]
		public string STORE_CODE_EXT
		{
			get { return store_code_ext; }
			set { store_code_ext = value; }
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
		/// Names the Guid key column as text. It has to match the TableKeyField property
		/// ID_STORE_CODE_GLOBAL.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_STORE_CODE_GLOBAL"; }
		}
	}
}
