/*
 * Holds three date periods, each in its own UCPeriod editor, and keeps each From/To pair
 * consistent as the user edits. The constructor subscribes one handler to every From and To
 * editor. Period 1 always falls back to today's date, while periods 2 and 3 can be cleared to the
 * DateTime extremes. Object2Control and Control2Object move the six dates between the editors and
 * a PeriodsParams, and ValidateDate checks that period 1 has been filled in.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Request.Calculation.Client.Controls
{
	public partial class DateIntervalControl : UserControl
	{
		// ============================================================
		public static readonly DateTime MAX_DATE = new DateTime(2100, 1, 1);
		public static readonly DateTime MIN_DATE = new DateTime(1753, 1, 1);

		/// <summary>
		/// These six fields are written only by the change handlers, so they keep the last value a
		/// handler forced and are not refreshed by Object2Control or by ordinary edits.
		/// </summary>
		private DateTime dateFr1, dateFr2, dateFr3;
		private DateTime dateTo1, dateTo2, dateTo3;

		// ============================================================
		public DateIntervalControl()
		{
			InitializeComponent();

			ucPeriod1.DateFromControl.ValueChanged += new EventHandler(DateFrom_ValueChanged);
			ucPeriod2.DateFromControl.ValueChanged += new EventHandler(DateFrom2_ValueChanged);
			ucPeriod3.DateFromControl.ValueChanged += new EventHandler(DateFrom3_ValueChanged);

			ucPeriod1.DateToControl.ValueChanged += new EventHandler(DateTo_ValueChanged);
			ucPeriod2.DateToControl.ValueChanged += new EventHandler(DateTo2_ValueChanged);
			ucPeriod3.DateToControl.ValueChanged += new EventHandler(DateTo3_ValueChanged);
		}

		// ============================================================
		public DateTime DateFr1
		{
			get { return dateFr1; }
			set { dateFr1 = value; }
		}

		public DateTime DateFr2
		{
			get { return dateFr2; }
			set { dateFr2 = value; }
		}

		public DateTime DateFr3
		{
			get { return dateFr3; }
			set { dateFr3 = value; }
		}

		public DateTime DateTo1
		{
			get { return dateTo1; }
			set { dateTo1 = value; }
		}

		public DateTime DateTo2
		{
			get { return dateTo2; }
			set { dateTo2 = value; }
		}

		public DateTime DateTo3
		{
			get { return dateTo3; }
			set { dateTo3 = value; }
		}

		// ============================================================
		private void DateFrom_ValueChanged(object sender, EventArgs e)
		{
			// A From at or below MIN_DATE becomes today. To is kept unless it is at or past
			// MAX_DATE, in which case it also becomes today, giving a one-day period.
			if (ucPeriod1.DateFrom <= MIN_DATE)
			{
				DateFr1 = DateTime.Now.Date;
				ucPeriod1.DateFrom = DateFr1;

				DateTo1 = ucPeriod1.DateTo >= MAX_DATE ? DateFr1 : ucPeriod1.DateTo;
				ucPeriod1.DateTo = DateTo1;
			}
			else if (ucPeriod1.DateTo.Date == MAX_DATE || ucPeriod1.DateTo < ucPeriod1.DateFrom)
			{
				if (ucPeriod1.DateFrom.Date > MIN_DATE)
				{
					DateTo1 = ucPeriod1.DateFrom.AddDays(1);
					ucPeriod1.DateTo = DateTo1;
				}
			}
		}

		private void DateFrom2_ValueChanged(object sender, EventArgs e)
		{
			// Unlike period 1, period 2 treats a From below MIN_DATE as "not set". It writes
			// DateTime.MinValue and widens To to DateTime.MaxValue only if the editor reports
			// MinValue back.
			if (ucPeriod2.DateFrom < MIN_DATE)
			{
				DateFr2 = DateTime.MinValue;
				ucPeriod2.DateFrom = DateFr2;

				if (ucPeriod2.DateFrom == DateTime.MinValue)
				{
					DateTo2 = DateTime.MaxValue;
					ucPeriod2.DateTo = DateTo2;
				}
			}
			else if (ucPeriod2.DateTo.Date == MAX_DATE || ucPeriod2.DateTo < ucPeriod2.DateFrom)
			{
				if (ucPeriod2.DateFrom.Date > MIN_DATE)
				{
					DateTo2 = ucPeriod2.DateFrom.AddDays(1);
					ucPeriod2.DateTo = DateTo2;
				}
			}
		}

		private void DateFrom3_ValueChanged(object sender, EventArgs e)
		{
			// This follows the same rules as period 2, applied to the third editor.
			if (ucPeriod3.DateFrom < MIN_DATE)
			{
				DateFr3 = DateTime.MinValue;
				ucPeriod3.DateFrom = DateFr3;

				if (ucPeriod3.DateFrom == DateTime.MinValue)
				{
					DateTo3 = DateTime.MaxValue;
					ucPeriod3.DateTo = DateTo3;
				}
			}
			else if (ucPeriod3.DateTo.Date == MAX_DATE || ucPeriod3.DateTo < ucPeriod3.DateFrom)
			{
				if (ucPeriod3.DateFrom.Date > MIN_DATE)
				{
					DateTo3 = ucPeriod3.DateFrom.AddDays(1);
					ucPeriod3.DateTo = DateTo3;
				}
			}
		}

		private void DateTo_ValueChanged(object sender, EventArgs e)
		{
			// This mirrors DateFrom_ValueChanged. A To at or past MAX_DATE becomes today, and From
			// becomes today too only if it was at or below MIN_DATE.
			if (ucPeriod1.DateTo >= MAX_DATE)
			{
				DateTo1 = DateTime.Now.Date;
				ucPeriod1.DateTo = DateTo1;

				DateFr1 = ucPeriod1.DateFrom <= MIN_DATE ? DateTo1 : ucPeriod1.DateFrom;
				ucPeriod1.DateFrom = DateFr1;
			}
			else if (ucPeriod1.DateFrom.Date <= MIN_DATE || ucPeriod1.DateFrom > ucPeriod1.DateTo)
			{
				if (ucPeriod1.DateTo.Date < MAX_DATE)
				{
					DateFr1 = ucPeriod1.DateTo.AddDays(-1);
					ucPeriod1.DateFrom = DateFr1;
				}
			}
		}

		private void DateTo2_ValueChanged(object sender, EventArgs e)
		{
			// Only a To of exactly DateTime.MinValue clears From as well; no other To value
			// changes period 2.
			if (ucPeriod2.DateTo == DateTime.MinValue)
				ucPeriod2.DateFrom = DateTime.MinValue;
		}

		private void DateTo3_ValueChanged(object sender, EventArgs e)
		{
			if (ucPeriod3.DateTo == DateTime.MinValue)
				ucPeriod3.DateFrom = DateTime.MinValue;
		}

		// ============================================================
		public void Object2Control(IRequestParam p)
		{
			// Any argument that is not a PeriodsParams makes the cast throw InvalidCastException.
			// The time part is dropped with .Date, and all From values are written before any To
			// value.
			ucPeriod1.DateFrom = ((PeriodsParams)p).DateFrom1.Date;
			ucPeriod2.DateFrom = ((PeriodsParams)p).DateFrom2.Date;
			ucPeriod3.DateFrom = ((PeriodsParams)p).DateFrom3.Date;

			ucPeriod1.DateTo = ((PeriodsParams)p).DateTo1.Date;
			ucPeriod2.DateTo = ((PeriodsParams)p).DateTo2.Date;
			ucPeriod3.DateTo = ((PeriodsParams)p).DateTo3.Date;
		}

		/// <summary>
		/// The editor values are copied back as they are, without .Date truncation and without any
		/// check.
		/// </summary>
		public void Control2Object(IRequestParam p)
		{
			((PeriodsParams)p).DateFrom1 = ucPeriod1.DateFrom;
			((PeriodsParams)p).DateFrom2 = ucPeriod2.DateFrom;
			((PeriodsParams)p).DateFrom3 = ucPeriod3.DateFrom;

			((PeriodsParams)p).DateTo1 = ucPeriod1.DateTo;
			((PeriodsParams)p).DateTo2 = ucPeriod2.DateTo;
			((PeriodsParams)p).DateTo3 = ucPeriod3.DateTo;
		}

		// ============================================================
		internal bool ValidateDate()
		{
			// Only period 1 is required; this reads the editors, not the cached fields.
			if (ucPeriod1.DateFrom <= MIN_DATE || ucPeriod1.DateTo >= MAX_DATE)
				return false;

			return true;
		}
	}
}
