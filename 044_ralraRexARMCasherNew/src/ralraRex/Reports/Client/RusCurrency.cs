/*
 * Writes a money amount in Russian words. The major unit is spelled out, and the minor unit is
 * given as two digits. Str rounds the amount and splits it into major and minor parts.
 * NumberInWords builds the major part from groups of three digits, using Triad for the words and
 * Case for the noun form. Currencies live in a case-insensitive dictionary filled by Register, and
 * the static constructor adds RUR first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ralraRex.Reports.Client
{
    /// <summary>
    /// Сумма прописью: целая часть словами с названием старшей единицы валюты, дробная — двумя
    /// цифрами с названием младшей ("Сто двадцать три рубля 45 копеек"). Валюты регистрирует
    /// раздел конфигурации (RusCurrencySectionHandler); рубль (RUR) есть всегда.
    /// </summary>
    public static class RusCurrency
    {
        private const string DefaultCode = "RUR";

        /// <summary>
        /// Codes are matched ignoring case. Registering a code again replaces its entry.
        /// </summary>
        private static readonly Dictionary<string, CurrencyInfo> Currencies = new Dictionary<string, CurrencyInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each table is indexed by a single digit, and each word carries its own trailing space.
        /// </summary>
        private static readonly string[] HundredsWords = { "", "сто ", "двести ", "триста ", "четыреста ", "пятьсот ", "шестьсот ", "семьсот ", "восемьсот ", "девятьсот " };
        private static readonly string[] TensWords = { "", "десять ", "двадцать ", "тридцать ", "сорок ", "пятьдесят ", "шестьдесят ", "семьдесят ", "восемьдесят ", "девяносто " };
        /// <summary>
        /// This table is indexed by rest - 10, so index 0 is 10 and index 9 is 19.
        /// </summary>
        private static readonly string[] TeensWords = { "десять ", "одиннадцать ", "двенадцать ", "тринадцать ", "четырнадцать ", "пятнадцать ", "шестнадцать ", "семнадцать ", "восемнадцать ", "девятнадцать " };
        private static readonly string[] UnitsMale = { "", "один ", "два ", "три ", "четыре ", "пять ", "шесть ", "семь ", "восемь ", "девять " };
        /// <summary>
        /// The feminine forms differ only for 1 and 2. They are used for thousands and for feminine
        /// currencies.
        /// </summary>
        private static readonly string[] UnitsFemale = { "", "одна ", "две ", "три ", "четыре ", "пять ", "шесть ", "семь ", "восемь ", "девять " };

        static RusCurrency()
        {
            // This runs before any Register or Str call, so Str(val) always finds RUR. A later
            // Register("RUR", ...) overrides it.
            Register(DefaultCode, true, "рубль", "рубля", "рублей", "копейка", "копейки", "копеек");
        }

        /// <summary>
        /// Регистрирует валюту code: род старшей единицы и формы единиц для 1, 2 и 5.
        /// </summary>
        public static void Register(string code, bool male, string seniorOne, string seniorTwo, string seniorFive,
            string juniorOne, string juniorTwo, string juniorFive)
        {
            Currencies[code] = new CurrencyInfo
            {
                male = male,
                seniorOne = seniorOne,
                seniorTwo = seniorTwo,
                seniorFive = seniorFive,
                juniorOne = juniorOne,
                juniorTwo = juniorTwo,
                juniorFive = juniorFive
            };
        }

        /// <summary>Сумма val прописью в рублях.</summary>
        public static string Str(double val)
        {
            return Str(val, DefaultCode);
        }

        /// <summary>Сумма val прописью в валюте currencyCode.</summary>
        public static string Str(double val, string currencyCode)
        {
            CurrencyInfo info;
            // An unregistered code throws instead of falling back to rubles.
            if (!Currencies.TryGetValue(currencyCode, out info))
                throw new ArgumentOutOfRangeException("currencyCode", string.Format("Валюта {0} не зарегистрирована", currencyCode));

            bool minus = val < 0;
            // The absolute value is rounded to two places, away from zero. For example, 123.456
            // becomes 123.46. The cast to decimal throws OverflowException for NaN, infinities, or
            // values outside the decimal range.
            decimal amount = Math.Round((decimal)Math.Abs(val), 2, MidpointRounding.AwayFromZero);
            // Continuing the example, senior is 123 and junior is (123.46 - 123) * 100 = 46.
            long senior = (long)Math.Truncate(amount);
            int junior = (int)((amount - senior) * 100m);

            StringBuilder text = new StringBuilder();
            if (minus)
                text.Append("минус ");
            // Zero gets the word "ноль". Case(0) then picks the form for five, giving "ноль
            // рублей".
            text.Append(senior == 0 ? "ноль " : NumberInWords(senior, info.male));
            text.Append(Case(senior, info.seniorOne, info.seniorTwo, info.seniorFive));
            // The minor part is always two digits, so 5 kopecks prints as "05".
            text.Append(' ').Append(junior.ToString("00")).Append(' ');
            text.Append(Case(junior, info.juniorOne, info.juniorTwo, info.juniorFive));

            string result = text.ToString();
            // The text always contains at least a unit name, so result[0] exists. Only the first
            // letter is raised.
            return char.ToUpper(result[0]) + result.Substring(1);
        }

        private static string NumberInWords(long value, bool male)
        {
            StringBuilder text = new StringBuilder();
            // Each group lists the forms for 1, 2 and 5, in the order Case expects.
            string[][] groups =
            {
                new[] { "миллиард", "миллиарда", "миллиардов" },
                new[] { "миллион", "миллиона", "миллионов" },
                new[] { "тысяча", "тысячи", "тысяч" }
            };
            long[] divisors = { 1000000000L, 1000000L, 1000L };
            for (int i = 0; i < divisors.Length; i++)
            {
                // The group is the three digits at that position. For example, 2 001 000 gives 0
                // billions, 2 millions and 1 thousand.
                int group = (int)(value / divisors[i] % 1000);
                if (group == 0)
                    continue;
                // Thousands are feminine and billions and millions masculine. So 2 001 000 reads
                // "два миллиона одна тысяча".
                text.Append(Triad(group, i == 2 ? false : true));
                text.Append(Case(group, groups[i][0], groups[i][1], groups[i][2])).Append(' ');
            }
            // The last three digits take the currency's gender. When they are 0, Triad adds
            // nothing.
            text.Append(Triad((int)(value % 1000), male));
            return text.ToString();
        }

        /// <summary>
        /// Expects a value from 0 to 999. Hundreds come first, then either a teen word or tens and
        /// units. For example, 215 becomes "двести пятнадцать" and 342 becomes "триста сорок два".
        /// </summary>
        private static string Triad(int value, bool male)
        {
            StringBuilder text = new StringBuilder();
            text.Append(HundredsWords[value / 100]);
            int rest = value % 100;
            if (rest >= 10 && rest < 20)
                return text.Append(TeensWords[rest - 10]).ToString();
            text.Append(TensWords[rest / 10]);
            text.Append((male ? UnitsMale : UnitsFemale)[rest % 10]);
            return text.ToString();
        }

        private static string Case(long value, string one, string two, string five)
        {
            // Only the last two digits matter. 11 to 19 always take the form for five, so 112
            // gives "рублей" but 21 gives "рубль".
            long rest = value % 100;
            if (rest >= 11 && rest <= 19)
                return five;
            // A last digit of 1 takes the form for one. 2 to 4 take the form for two, and 0 or 5
            // to 9 take the form for five. For example, 3 gives "рубля" and 25 gives "рублей".
            switch (rest % 10)
            {
                case 1:
                    return one;
                case 2:
                case 3:
                case 4:
                    return two;
                default:
                    return five;
            }
        }
    }
}
