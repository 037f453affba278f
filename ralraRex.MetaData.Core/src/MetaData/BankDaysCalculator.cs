using System;
using System.Collections.Generic;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Счёт банковских (рабочих) дней: без списка нерабочих дней нерабочими считаются суббота и
    /// воскресенье; со списком (праздники и выходные из настроек) - только даты списка.
    /// </summary>
    public class BankDaysCalculator
    {
        private readonly HashSet<DateTime> daysOff;

        public BankDaysCalculator()
        {
        }

        public BankDaysCalculator(IEnumerable<DateTime> daysOff)
        {
            if (daysOff == null)
                throw new ArgumentNullException("daysOff");
            this.daysOff = new HashSet<DateTime>();
            foreach (DateTime day in daysOff)
                this.daysOff.Add(day.Date);
        }

        public bool IsBankDay(DateTime date)
        {
            if (daysOff != null)
                return !daysOff.Contains(date.Date);
            return date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;
        }

        /// <summary>
        /// Дата, отстоящая от start на days банковских дней вперёд (start не считается);
        /// days &lt;= 0 - сама start.
        /// </summary>
        public DateTime AddBankDays(DateTime start, int days)
        {
            DateTime date = start;
            for (int counted = 0; counted < days; )
            {
                date = date.AddDays(1);
                if (IsBankDay(date))
                    counted++;
            }
            return date;
        }
    }
}
