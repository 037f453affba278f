/*
 * Holds one price record for a register row: producer price, currency, converted price, issue
 * number and load and deletion dates. It carries no logic beyond a check for whether the record is
 * current.
 */
using System;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;

namespace ralraRex.RegReestr.BusinessObjects
{
	#region REG_REESTR_PRICE
	public class REG_REESTR_PRICE : ITableEditorItem
	{
		Guid id_reg_reestr;
		decimal price_c;
		string currency;
		decimal price;
		string issue_num;
		DateTime date_load;
		DateTime date_deleted;

		public Guid ID_REG_REESTR
		{
			get { return this.id_reg_reestr; }
			set { this.id_reg_reestr = value; }
		}

		public decimal PRICE_C
		{
			get { return this.price_c; }
			set { this.price_c = value; }
		}

		public string CURRENCY
		{
			get { return this.currency; }
			set { this.currency = value; }
		}

		public decimal PRICE
		{
			get { return this.price; }
			set { this.price = value; }
		}

		public string ISSUE_NUM
		{
			get { return this.issue_num; }
			set { this.issue_num = value; }
		}

		public DateTime DATE_LOAD
		{
			get { return this.date_load; }
			set { this.date_load = value; }
		}

		public DateTime DATE_DELETED
		{
			get { return this.date_deleted; }
			set { this.date_deleted = value; }
		}

		/// <summary>
		/// A record counts as current while DATE_DELETED keeps its default DateTime.MinValue; any
		/// real deletion date makes it inactive.
		/// </summary>
		public bool IsActual
		{
			get
			{
				return DATE_DELETED == DateTime.MinValue;
			}
		}
	}
	#endregion
}
