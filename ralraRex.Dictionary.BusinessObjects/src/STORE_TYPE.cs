/*
 * Maps one store type: a Guid key ID_STORE_TYPE_GLOBAL, a MNEMOCODE, a NAME and one flag,
 * REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE. STORE objects refer to a type through that same Guid.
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
	/// Тип склада.
	/// </summary>
	[Serializable]
	public class STORE_TYPE : BusinessObject
	{
		#region Private fields
		private Guid id_store_type_global;
		private string mnemocode;
		private string name;
		/// <summary>
		/// A plain bool that is false until set. No code in this class acts on it.
		/// </summary>
		private bool require_input_goscontract_on_invoice;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_STORE_TYPE_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_STORE_TYPE_GLOBAL
		{
			get { return id_store_type_global; }
			set { id_store_type_global = value; }
		}

		/// <summary>
		/// MNEMOCODE
		/// </summary>
		[TableField()]
		public string MNEMOCODE
		{
			get { return mnemocode; }
			set { mnemocode = value; }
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
		/// REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE: приходная накладная на склад этого типа требует госконтракт
		/// </summary>
		[TableField()]
		public bool REQUIRE_INPUT_GOSCONTRACT_ON_INVOICE
		{
			get { return require_input_goscontract_on_invoice; }
			set { require_input_goscontract_on_invoice = value; }
		}

		#endregion

		/// <summary>
		/// Returns the key column name as a string. It must stay equal to the name of the
		/// TableKeyField property, ID_STORE_TYPE_GLOBAL.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_STORE_TYPE_GLOBAL"; }
		}
	}
}
