/*
 * A date range condition on the column FieldName, built from two DateTimePickers whose check boxes
 * decide whether each bound is used. WhereSection turns the checked dates into SQL comparisons
 * with yyyyMMdd literals. ToXML and FromXML keep the range as "from|to" text. A change of either
 * picker raises DoFilterChanged. A new filter starts at the current month up to today.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Условие по дате колонки FieldName: с даты и (или) по дату включительно.
    /// </summary>
    public class DateFilter : Filter
    {
        private readonly DateTimePicker dateFrom;
        private readonly DateTimePicker dateTo;

        public DateFilter(string caption, string fieldName)
        {
            Caption = caption;
            FieldName = fieldName;
            // With the check box, a bound can be switched off; an unchecked bound reads as null.
            dateFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Width = 110 };
            dateTo = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Width = 110 };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "с", AutoSize = true }, dateFrom, new Label { Text = "по", AutoSize = true }, dateTo });
            Controls.Add(panel);
            Height = 28;
            dateFrom.ValueChanged += delegate { DoFilterChanged(); };
            dateTo.ValueChanged += delegate { DoFilterChanged(); };
            // Reset sets both pickers, which can already raise ValueChanged during construction.
            Reset();
        }

        public string FieldName { get; set; }

        /// <summary>Начало периода; null - без начала.</summary>
        public DateTime? From
        {
            // The time of day is dropped, so the bound is midnight of the chosen date.
            get { return dateFrom.Checked ? dateFrom.Value.Date : (DateTime?)null; }
            set
            {
                // With null, the picker is only unchecked and keeps its previous date.
                dateFrom.Checked = value.HasValue;
                if (value.HasValue)
                    dateFrom.Value = value.Value.Date;
            }
        }

        /// <summary>Конец периода (включительно); null - без конца.</summary>
        public DateTime? To
        {
            get { return dateTo.Checked ? dateTo.Value.Date : (DateTime?)null; }
            set
            {
                dateTo.Checked = value.HasValue;
                if (value.HasValue)
                    dateTo.Value = value.Value.Date;
            }
        }

        public override string WhereSection
        {
            get
            {
                string result = null;
                // The lower bound is inclusive; FieldName is placed into the text as is.
                if (From.HasValue)
                    result = string.Format("{0} >= '{1}'", FieldName, From.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                if (To.HasValue)
                {
                    // The upper bound is the next day, exclusive, so all times on the To date
                    // match: To on the 31st of a month gives "< the 1st" of the next month.
                    string to = string.Format("{0} < '{1}'", FieldName, To.Value.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    result = result == null ? to : result + " AND " + to;
                }
                // Null when neither bound is checked.
                return result;
            }
        }

        /// <summary>Текущий месяц по сегодня.</summary>
        public override void Reset()
        {
            // From the first day of the current month through today.
            From = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            To = DateTime.Today;
        }

        public override string ToXML()
        {
            // An unchecked bound leaves its side empty: only To set gives "|" followed by its
            // yyyyMMdd date.
            return string.Format("{0}|{1}", From.HasValue ? From.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : string.Empty,
                To.HasValue ? To.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : string.Empty);
        }

        public override void FromXML(string xml)
        {
            // Null input becomes one empty part, which clears both bounds; text without "|" sets
            // From and clears To.
            string[] parts = (xml ?? string.Empty).Split('|');
            From = Parse(parts[0]);
            To = parts.Length > 1 ? Parse(parts[1]) : null;
        }

        private static DateTime? Parse(string text)
        {
            DateTime date;
            // Only the exact yyyyMMdd form is read; any other text unchecks the bound.
            return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }
    }
}
