using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A date range. DateTime.MinValue or MaxValue on either end stands for an open end.
	/// </summary>
	[Serializable]
	public class Period
	{
		private DateTime beginDate;
		private DateTime endDate;

		public Period()
			: this(DateTime.MinValue, DateTime.MaxValue)
		{
		}

		public Period(DateTime beginDate, DateTime endDate)
		{
			this.beginDate = beginDate;
			this.endDate = endDate;
		}

		public DateTime BeginDate
		{
			get { return beginDate; }
			set { beginDate = value; }
		}

		public DateTime EndDate
		{
			get { return endDate; }
			set { endDate = value; }
		}

		public override string ToString()
		{
			return string.Format("{0:d} - {1:d}", beginDate, endDate);
		}
	}
}
