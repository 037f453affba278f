/*
 * A masked text box for a day-month-year date whose Value is kept in step with the text in both
 * directions. Setting Value writes the digits into the text with the updating flag raised, so
 * OnTextChanged does not parse them back. Typing goes the other way, through OnTextChanged into
 * ParseText. ParseText accepts exactly eight digits that form a real date and otherwise stores
 * DateTime.MinValue, which stands for "no date". Both paths recolour the box and raise
 * ValueChanged only when the stored date actually changes. MinDate and MaxDate only colour the
 * field; they never reject or clamp a value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ralraRex.MetaData.Controls
{
    /// <summary>
    /// Поле ввода даты по маске (дд.мм.гггг). Неполная или неверная дата, дата вне MinDate..MaxDate
    /// подсвечиваются цветом ErrorColor.
    /// </summary>
    public class DateControl : MaskedTextBox
    {
        /// <summary>
        /// Always a bare date with no time part; DateTime.MinValue means the field is empty.
        /// </summary>
        private DateTime value = DateTime.MinValue;
        private bool updating;

        public DateControl()
        {
            // The separators in the mask play no part in reading the date, because ParseText keeps
            // only the digits.
            Mask = "00/00/0000";
            InsertKeyMode = InsertKeyMode.Overwrite;
            ErrorColor = Color.MistyRose;
            NormalColor = SystemColors.Window;
            DateTime today = DateTime.Today;
            // The defaults are today's date at construction time. They are used only when Checked
            // is switched on while the field is empty.
            DefaultDay = today.Day;
            DefaultMonth = today.Month;
            DefaultYear = today.Year;
        }

        /// <summary>Значение при первом показе, если Value не задано.</summary>
        public int DefaultDay { get; set; }

        public int DefaultMonth { get; set; }

        public int DefaultYear { get; set; }

        public Color ErrorColor { get; set; }

        public Color NormalColor { get; set; }

        /// <summary>Наименьшая дата; DateTime.MinValue (или 0) - без ограничения.</summary>
        public DateTime MinDate { get; set; }

        /// <summary>Наибольшая дата; DateTime.MinValue (или 0) - без ограничения.</summary>
        public DateTime MaxDate { get; set; }

        /// <summary>Дата введена (false - поле пустое, Value = DateTime.MinValue).</summary>
        [DefaultValue(true)]
        public bool Checked
        {
            get { return value != DateTime.MinValue; }
            set
            {
                // Inside this setter, value is the bool argument and this.value is the date field.
                // False clears the date. True sets DefaultDate only when no date is entered and
                // keeps an existing date.
                if (!value)
                    Value = DateTime.MinValue;
                else if (this.value == DateTime.MinValue)
                    Value = DefaultDate();
            }
        }

        /// <summary>Введённая дата; DateTime.MinValue - дата не введена.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Value
        {
            get { return value; }
            set
            {
                // Times are dropped, so setting a time on the current day is not treated as a
                // change.
                DateTime date = value.Date;
                bool changed = date != this.value;
                this.value = date;
                updating = true;
                try
                {
                    // Writes day, month and year digits in that order, and the mask adds the
                    // separators. MinValue clears the text.
                    Text = date == DateTime.MinValue ? string.Empty : date.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                }
                finally
                {
                    // The finally block resets the flag even if setting Text throws, so later
                    // typing is still parsed.
                    updating = false;
                }
                UpdateColor();
                // Text and colour are refreshed on every set, but the event fires only for a
                // different date.
                if (changed)
                    OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>Дата изменилась.</summary>
        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = ValueChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Перечитывает дату из текста поля.</summary>
        public void RefreshData()
        {
            ParseText();
        }

        private DateTime DefaultDate()
        {
            try
            {
                // Defaults that do not form a real date, such as day 31 with month 2, fall back to
                // today.
                return new DateTime(DefaultYear, DefaultMonth, DefaultDay);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.Today;
            }
        }

        /// <summary>Дата в допустимых пределах.</summary>
        public bool IsValid(DateTime date)
        {
            // A bound equal to DateTime.MinValue disables that side. The comparison uses the
            // bound's date only, so a date equal to the bound is valid.
            if (MinDate > DateTime.MinValue && date < MinDate.Date)
                return false;
            if (MaxDate > DateTime.MinValue && date > MaxDate.Date)
                return false;
            return true;
        }

        private void UpdateColor()
        {
            // Read-only fields keep whatever colour they have.
            if (ReadOnly)
                return;
            string digits = new string(Array.FindAll(Text.ToCharArray(), char.IsDigit));
            // An error is shown when some digits are typed but they do not form a full valid date,
            // or when the date is out of range. A completely empty field is normal. For example, a
            // partial entry with digits "120" leaves value at MinValue and shows ErrorColor.
            bool error = digits.Length > 0 && (value == DateTime.MinValue || !IsValid(value));
            BackColor = error ? ErrorColor : NormalColor;
        }

        private void ParseText()
        {
            string digits = new string(Array.FindAll(Text.ToCharArray(), char.IsDigit));
            DateTime parsed;
            // All eight digits are needed, so a partly filled mask gives DateTime.MinValue.
            DateTime date = digits.Length == 8 && DateTime.TryParseExact(digits, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                ? parsed.Date
                : DateTime.MinValue;
            bool changed = date != value;
            value = date;
            UpdateColor();
            if (changed)
                OnValueChanged(EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Skips parsing while the Value setter writes the text itself.
            if (!updating)
                ParseText();
        }
    }
}
