/*
 * Turns raw values into Russian display text: ages with the matching word for years, recipe type
 * names, a labelled error/warning/info block, and form-and-dosage and quantity strings. The
 * methods are independent static helpers with no shared state. Only the NotInfoValue placeholder
 * is shared, and the form-and-dosage builder uses it when both of its parts are empty.
 */
using System;
using ralraRex.SyvoVex.Interfaces.Enums;

namespace ralraRex.SyvoVex.Interfaces
{
    public static class SyvoVexInterfacesUtils
    {
        public const string NotInfoValue = "Нет информации";

        /// <summary>
        /// Picks the Russian noun form from the last digit, and 10 to 19 always take the plural.
        /// For example, 21 gives "21 год", 23 gives "23 года", and 15 and 30 give "лет". Negative
        /// ages throw.
        /// </summary>
        public static string GetAgeView(int age)
        {
            if (age < 0) throw new ArgumentOutOfRangeException("age");
            string ageName;
            if (age >= 10 && age <= 19)
            {
                ageName = "лет";
            }
            else
            {
                var lastDigit = age % 10;
                if (lastDigit == 1)
                    ageName = "год";
                else if (lastDigit == 0 || (lastDigit >= 5))
                    ageName = "лет";
                else
                    ageName = "года";
            }
            return string.Format("{0} {1}", age, ageName);
        }

        /// <summary>
        /// Null yields null. Negatives are clamped to 0, giving "0 лет", so this overload never
        /// triggers the int overload's exception.
        /// </summary>
        public static string GetAgeView(int? age)
        {
            if (age.HasValue)
            {
                int ageValue = age.Value;
                if (ageValue < 0)
                    ageValue = 0;
                return GetAgeView(ageValue);
            }
            return null;
        }

        /// <summary>
        /// Only lgota and commercial have labels; any other value, including an undefined integer
        /// cast to the enum, throws.
        /// </summary>
        public static string GetRecipeTypeView(ERecipeType recipeType)
        {
            switch (recipeType)
            {
                case ERecipeType.lgota:
                    return "Льготный";
                case ERecipeType.commercial:
                    return "Коммерческий";
                default:
                    throw new ArgumentOutOfRangeException("recipeType", recipeType, null);
            }
        }

        /// <summary>
        /// Each non-blank part gets its label, and blank parts simply drop out. Error and warning
        /// sections end with a newline and info does not, so only a warning gives its labelled text
        /// plus one trailing newline.
        /// </summary>
        public static string GetInfoMessageView(string errorMessage, string warningMessage, string infoMessage)
        {
            var errorMessagePref = !string.IsNullOrWhiteSpace(errorMessage) ? string.Format("Ошибки: {0}\n", errorMessage) : string.Empty;
            var warningMessagePref = !string.IsNullOrWhiteSpace(warningMessage) ? string.Format("Предупреждения: {0}\n", warningMessage) : string.Empty;
            var infoMessagePref = !string.IsNullOrWhiteSpace(infoMessage) ? string.Format("Инфо: {0}", infoMessage) : string.Empty;
            return string.Format("{0}{1}{2}", errorMessagePref, warningMessagePref, infoMessagePref);
        }

        /// <summary>
        /// Null or empty parts leave ", ", which is trimmed to ",", and that maps to the
        /// placeholder. If only one part is missing, the result is still something like "Tablets,".
        /// </summary>
        public static string GetCureFormAndDosage(string cureFormName, string dosage)
        {
            var ret = string.Format("{0}, {1}", cureFormName, dosage).Trim();
            return ret == "," ? NotInfoValue : ret;
        }

        /// <summary>
        /// A null quantity shows as "?", and Trim drops the trailing space when the unit is empty,
        /// so (null, null) gives "?".
        /// </summary>
        public static string GetQuantityAtomView(int? quantityAtom, string unit)
        {
            var quantityAtomValue = quantityAtom != null ? quantityAtom.Value.ToString() : "?";
            var ret = string.Format("{0} {1}", quantityAtomValue, unit).Trim();
            return string.IsNullOrEmpty(ret) ? NotInfoValue : ret;
        }
    }
}
