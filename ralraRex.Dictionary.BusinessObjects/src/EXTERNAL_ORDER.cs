/*
 * Maps an external order attached to an invoice. The invoice Guid is the key and is named again in
 * PrimaryKey, while ORDER_NUMBER, BUYER_FIO, BUYER_PHONE and an optional RESERV_BEFORE are plain
 * get/set columns.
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
	/// Внешний заказ покупателя, по которому создана накладная.
	/// </summary>
	[Serializable]
	public class EXTERNAL_ORDER : BusinessObject
	{
		#region Private fields
		private Guid id_invoice_global;
		private string order_number;
		private string buyer_fio;
		private string buyer_phone;
		/// <summary>
		/// Nullable, so an order may have no reserve deadline, and null stays distinct from
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? reserv_before;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_INVOICE_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_INVOICE_GLOBAL
		{
			get { return id_invoice_global; }
			set { id_invoice_global = value; }
		}

		/// <summary>
		/// ORDER_NUMBER
		/// </summary>
		[TableField()]
		public string ORDER_NUMBER
		{
			get { return order_number; }
			set { order_number = value; }
		}

		/// <summary>
		/// BUYER_FIO
		/// </summary>
		[TableField()]
		public string BUYER_FIO
		{
			get { return buyer_fio; }
			set { buyer_fio = value; }
		}

		/// <summary>
		/// BUYER_PHONE
		/// </summary>
		[TableField()]
		public string BUYER_PHONE
		{
			get { return buyer_phone; }
			set { buyer_phone = value; }
		}

		/// <summary>
		/// RESERV_BEFORE
		/// </summary>
		[TableField()]
		public DateTime? RESERV_BEFORE
		{
			get { return reserv_before; }
			set { reserv_before = value; }
		}

		#endregion

		/// <summary>
		/// Returns the key column name as text, spelled the same as the TableKeyField property
		/// ID_INVOICE_GLOBAL; the compiler does not link the two.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_INVOICE_GLOBAL"; }
		}
	}
}
