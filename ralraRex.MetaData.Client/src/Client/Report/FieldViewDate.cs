/*
 * Formats date values for a report column, dropping the time part when it is exactly midnight, and
 * asks for the column to be centred.
 */
using System;

namespace ralraRex.MetaData.Client.Report
{
    /// <summary>Поле даты: показывается как дд.мм.гггг (со временем, если оно есть).</summary>
    public class FieldViewDate : FieldView
    {
        public FieldViewDate()
        {
        }

        public FieldViewDate(string fieldName)
            : base(fieldName)
        {
        }

        public override string FormatValue(object value)
        {
            // Null and non-DateTime values fall back to the base formatting unchanged.
            if (!(value is DateTime))
                return base.FormatValue(value);
            DateTime date = (DateTime)value;
            // Only an exact midnight gives the short form; a value 30 seconds after midnight
            // prints with the time as 00:00, because seconds are never shown.
            return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "dd.MM.yyyy" : "dd.MM.yyyy HH:mm");
        }

        public override string GetStyle()
        {
            return "align=center";
        }
    }
}
