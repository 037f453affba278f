/*
 * Checks the shape of a marking code. A box code must be 18 digits, and a product code a 14-digit
 * GTIN with a non-blank serial number. A wrong shape returns Error with a message; otherwise
 * Warning() is returned without text.
 */
using System.Linq;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Проверка структуры кода: КИЗ товара - GTIN из 14 цифр и серийный номер, короб - SSCC из 18 цифр.
    /// </summary>
    public class StructureKizItemValidation : IKizItemValidation
    {
        public KizItemValidation Validate(KizItem kizItem)
        {
            if (kizItem.IsSscc())
            {
                return IsDigits(kizItem.SSCC, 18)
                    ? KizItemValidation.Warning()
                    : KizItemValidation.Error(string.Format("Код короба \"{0}\" должен состоять из 18 цифр", kizItem.SSCC));
            }

            if (!IsDigits(kizItem.GTIN, 14) || string.IsNullOrWhiteSpace(kizItem.SGTIN))
                return KizItemValidation.Error(string.Format("Код \"{0}\" не является кодом маркировки (GTIN и серийный номер)", kizItem.GTIN_SGTIN_SSCC));

            return KizItemValidation.Warning();
        }

        public KizItemValidation Validate(KizItem kizItem, string propertyName)
        {
            // Only the GTIN_SGTIN_SSCC property is checked; any other name gives null.
            return propertyName == "GTIN_SGTIN_SSCC" ? Validate(kizItem) : null;
        }

        private static bool IsDigits(string value, int length)
        {
            // char.IsDigit accepts any Unicode decimal digit, not only 0-9; null fails.
            return value != null && value.Length == length && value.All(char.IsDigit);
        }
    }
}
