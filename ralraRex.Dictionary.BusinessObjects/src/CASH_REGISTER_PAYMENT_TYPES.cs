using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Вид оплаты кассы: как он называется в программе и под каким кодом (EXTERNAL_ID)
	/// его знает драйвер ККМ.
	/// </summary>
	[Serializable]
	public class CASH_REGISTER_PAYMENT_TYPES : BusinessObject
	{
		#region Private fields
		private Guid id;
		private string name;
		private string external_id;
		private string driver_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID
		/// </summary>
		[TableKeyField()]
		public Guid ID
		{
			get { return id; }
			set { id = value; }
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
		/// EXTERNAL_ID
		/// </summary>
		[TableField()]
		public string EXTERNAL_ID
		{
			get { return external_id; }
			set { external_id = value; }
		}

		/// <summary>
		/// DRIVER_NAME
		/// </summary>
		[TableField()]
		public string DRIVER_NAME
		{
			get { return driver_name; }
			set { driver_name = value; }
		}

		#endregion

		public override string PrimaryKey
		{
			get { return "ID"; }
		}
	}
}
