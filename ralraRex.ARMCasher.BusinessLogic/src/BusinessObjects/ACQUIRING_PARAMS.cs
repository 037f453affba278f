/*
 * Converts acquiring transaction details to and from a semicolon-separated "NAME=value;" string.
 * ToString writes all five fields in a fixed order, and FromString reads such a string back part
 * by part. A value written by ToString reads back to the same fields as long as no text field
 * contains ';'.
 */
using System.Globalization;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Реквизиты операции эквайринга. Хранятся строкой "RRN=..;AUTHCODE=..;REF_NUMBER=..;PAN=..;PROVIDER=..;"
    /// (тот же формат, что у серверного чека).
    /// </summary>
    public class ACQUIRING_PARAMS
    {
        /// <summary>Провайдер.</summary>
        public int PROVIDER { get; set; }

        /// <summary>Идентификатор транзакции.</summary>
        public string RRN { get; set; }

        /// <summary>Код авторизации.</summary>
        public string AUTHCODE { get; set; }

        /// <summary>RRN для возвратов.</summary>
        public string REF_NUMBER { get; set; }

        /// <summary>Маскированный номер карты.</summary>
        public string PAN { get; set; }

        public override string ToString()
        {
            // A null text field is written with an empty value, such as "RRN=;". FromString skips
            // such a part, so the field reads back as null; PROVIDER is always written as a
            // number.
            return string.Format("RRN={0};AUTHCODE={1};REF_NUMBER={2};PAN={3};PROVIDER={4};", RRN, AUTHCODE, REF_NUMBER, PAN, PROVIDER);
        }

        /// <summary>
        /// Разбор строки реквизитов; неизвестные и пустые поля пропускаются.
        /// </summary>
        public static ACQUIRING_PARAMS FromString(string value)
        {
            ACQUIRING_PARAMS result = new ACQUIRING_PARAMS();
            // A null input is read as an empty string and gives an object with all default values.
            // A trailing ';' produces an empty last part, which is skipped.
            foreach (string part in (value ?? string.Empty).Split(';'))
            {
                int separator = part.IndexOf('=');
                // Skips parts with no '=', with '=' first (empty name) or with '=' last (empty
                // value). Only the first '=' splits, so "PAN=12=34" gives the name PAN and the
                // value "12=34".
                if (separator <= 0 || separator == part.Length - 1)
                    continue;
                string name = part.Substring(0, separator);
                string val = part.Substring(separator + 1);
                // Names are matched case-sensitively, and unknown names are ignored. If a name
                // repeats, the last value wins.
                switch (name)
                {
                    case "RRN": result.RRN = val; break;
                    case "AUTHCODE": result.AUTHCODE = val; break;
                    case "REF_NUMBER": result.REF_NUMBER = val; break;
                    case "PAN": result.PAN = val; break;
                    // A non-numeric or out-of-range PROVIDER makes int.Parse throw, which aborts
                    // the whole parse.
                    case "PROVIDER": result.PROVIDER = int.Parse(val, CultureInfo.InvariantCulture); break;
                }
            }
            return result;
        }
    }
}
