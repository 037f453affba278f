using System;
using System.Globalization;
using System.Text;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Разбор, ограничение и показ числа по правилам NumericBehaviorSettings: какие знаки можно
    /// ввести в текущий текст, какое число из текста получается и как число показывается.
    /// </summary>
    public class NumericBehavior
    {
        private NumericBehaviorSettings settings;

        public NumericBehavior()
            : this(new NumericBehaviorSettings())
        {
        }

        public NumericBehavior(NumericBehaviorSettings settings)
        {
            this.settings = (settings ?? new NumericBehaviorSettings()).Clone();
        }

        /// <summary>
        /// Правила ввода; присваивается копия, так что общие наборы (N0, Weight) не меняются.
        /// </summary>
        public NumericBehaviorSettings Settings
        {
            get { return settings; }
            set
            {
                settings = (value ?? new NumericBehaviorSettings()).Clone();
                OnSettingsChanged();
            }
        }

        public event EventHandler SettingsChanged;

        public void OnSettingsChanged()
        {
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        private bool IsSeparator(char c)
        {
            return c == settings.DecimalSeparator || settings.AlternativeSeparators.IndexOf(c) >= 0;
        }

        /// <summary>
        /// Текст, который получится, если знак c заменит выделение (start, length); null, если
        /// такой знак ввести нельзя.
        /// </summary>
        public string Insert(string text, int start, int length, char c)
        {
            text = text ?? string.Empty;
            start = Math.Max(0, Math.Min(start, text.Length));
            length = Math.Max(0, Math.Min(length, text.Length - start));
            string rest = text.Remove(start, length);
            string result;
            if (char.IsDigit(c))
                result = rest.Insert(start, c.ToString());
            else if (IsSeparator(c))
            {
                if (settings.DecimalPlaces == 0 || rest.IndexOf(settings.DecimalSeparator) >= 0)
                    return null;
                result = rest.Insert(start, settings.DecimalSeparator.ToString());
            }
            else if (c == '-')
            {
                if (!settings.AllowNegative || start != 0 || rest.StartsWith("-"))
                    return null;
                result = "-" + rest;
            }
            else
                return null;

            decimal value;
            string number = Strip(result);
            int sep = number.IndexOf('.');
            if (sep >= 0 && number.Length - sep - 1 > settings.DecimalPlaces)
                return null;
            if (number.Length > 0 && number != "-" && number != "." && number != "-." &&
                (!TryParseNumber(number, out value) || Math.Abs(value) > settings.MaxValue))
                return null;
            return result;
        }

        /// <summary>
        /// Число из текста, ограниченное правилами; false, если в тексте не число (пустой текст
        /// даёт 0).
        /// </summary>
        public bool TryParse(string text, out decimal value)
        {
            string number = Strip(text);
            if (number.Length == 0 || number == "-")
            {
                value = 0m;
                return true;
            }
            if (!TryParseNumber(number, out value))
                return false;
            value = Bound(value);
            return true;
        }

        public decimal Parse(string text)
        {
            decimal value;
            return TryParse(text, out value) ? value : 0m;
        }

        /// <summary>
        /// Число в пределах правил: без знака, если отрицательные нельзя, не больше наибольшего
        /// по модулю, округлённое до числа знаков после запятой.
        /// </summary>
        public decimal Bound(decimal value)
        {
            if (!settings.AllowNegative && value < 0)
                value = 0;
            if (value > settings.MaxValue)
                value = settings.MaxValue;
            if (value < -(decimal)settings.MaxValue)
                value = -(decimal)settings.MaxValue;
            return Math.Round(value, settings.DecimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Показ числа: с разделителями правил и ровно с DecimalPlaces знаками после запятой.
        /// </summary>
        public string Format(decimal value)
        {
            value = Bound(value);
            NumberFormatInfo nfi = new NumberFormatInfo
            {
                NumberDecimalSeparator = settings.DecimalSeparator.ToString(),
                NumberGroupSeparator = settings.ThousandSeparator == '\0' ? string.Empty : settings.ThousandSeparator.ToString(),
                NumberGroupSizes = new[] { 3 },
                NegativeSign = "-"
            };
            return value.ToString("N" + settings.DecimalPlaces, nfi);
        }

        /// <summary>
        /// Текст без разделителей групп и пробелов, с точкой вместо разделителя дробной части.
        /// </summary>
        private string Strip(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (char.IsDigit(c) || c == '-')
                    sb.Append(c);
                else if (c == settings.ThousandSeparator)
                    continue;
                else if (IsSeparator(c))
                    sb.Append('.');
            }
            return sb.ToString();
        }

        private static bool TryParseNumber(string number, out decimal value)
        {
            return decimal.TryParse(number, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out value);
        }
    }
}
