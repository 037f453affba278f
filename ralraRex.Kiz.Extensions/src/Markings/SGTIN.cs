using System;
using System.Globalization;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// SGTIN из электронной накладной или отсканированный к приходной накладной.
    /// </summary>
    [Serializable]
    public class SGTIN : ISGTIN
    {
        public Guid ID_SGTIN_GLOBAL { get; set; }

        public Guid? ID_INVOICE_GLOBAL { get; set; }

        public Guid? ID_INVOICE_ITEM_GLOBAL { get; set; }

        /// <summary>SGTIN: GTIN и серийный номер.</summary>
        public string SGTIN_IDENTIFIER { get; set; }

        /// <summary>Код проверки SGTIN.</summary>
        public string SGTIN_CRC_IDENTIFIER { get; set; }

        public int NUMBER { get; set; }

        public string GTIN { get; set; }

        public string SERIES_NUMBER { get; set; }

        /// <summary>Срок годности в том виде, в каком получен (ГГММДД, дд.ММ.гггг или ISO).</summary>
        public string EXPIRATION_DATE_RAW { get; set; }

        /// <summary>SGTIN отсканирован (не только получен из накладной).</summary>
        public bool SCANNED { get; set; }

        /// <summary>
        /// Срок годности: разбирается из <see cref="EXPIRATION_DATE_RAW"/> (ГГММДД - последний день месяца
        /// при дне "00"; дд.ММ.гггг; гггг-ММ-дд); null - не задан или не разобран.
        /// </summary>
        public DateTime? GetExpirationDate()
        {
            var raw = (EXPIRATION_DATE_RAW ?? string.Empty).Trim();
            if (raw.Length == 0)
                return null;

            if (raw.Length == 6 && IsDigits(raw))
            {
                var year = 2000 + int.Parse(raw.Substring(0, 2), CultureInfo.InvariantCulture);
                var month = int.Parse(raw.Substring(2, 2), CultureInfo.InvariantCulture);
                var day = int.Parse(raw.Substring(4, 2), CultureInfo.InvariantCulture);
                if (month < 1 || month > 12)
                    return null;
                if (day == 0)
                    day = DateTime.DaysInMonth(year, month);
                if (day > DateTime.DaysInMonth(year, month))
                    return null;
                return new DateTime(year, month, day);
            }

            DateTime date;
            if (DateTime.TryParseExact(raw, new[] { "dd.MM.yyyy", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fffzzz", "yyyy-MM-ddTHH:mm:sszzz" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date.Date;

            return null;
        }

        static bool IsDigits(string value)
        {
            foreach (var c in value)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        public override string ToString()
        {
            return SGTIN_IDENTIFIER;
        }
    }
}
