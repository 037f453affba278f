/*
 * Holds one price row with its date, deletion date and validity range, each property bound to a
 * data field through DataProperty.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.SupplierDataCheck
{
	public class RegisterPrice
	{
		private DateTime _dateFrom;
		private DateTime _dateTo;
		/// <summary>
		/// Both range setters store any date not strictly later than this one as DateTime.MinValue,
		/// including 1900-01-01 itself; 1900-01-02 is kept unchanged.
		/// </summary>
		private static readonly DateTime DateMin = new DateTime(1900, 1, 1);

		[DataProperty("price")]
		public decimal Price { get; set; }

		[DataProperty("date")]
		public DateTime Date { get; set; }

		[DataProperty("deleted")]
		public DateTime Deleted { get; set; }

		[DataProperty("date_from")]
		public DateTime DateFrom
		{
			get { return _dateFrom; }
			set { _dateFrom = value > DateMin ? value : DateTime.MinValue; }
		}

		[DataProperty("date_to")]
		public DateTime DateTo
		{
			get { return _dateTo; }
			set { _dateTo = value > DateMin ? value : DateTime.MinValue; }
		}
	}
}
