/*
 * Checks a taxpayer number and reports failure by throwing InvalidInnException, never by a return
 * value. Validate first checks the shape of the string, then recomputes the control digits with
 * CheckDigit and compares them to the last digits.
 */
using System.Linq;
using ralraRex.EDM.Common.Exceptions;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Проверяет ИНН: 10 цифр (юридическое лицо) или 12 цифр (физическое лицо) с верными контрольными цифрами
    /// </summary>
    public class InnValidator
    {
        private static readonly int[] Weights10 = { 2, 4, 10, 3, 5, 9, 4, 6, 8 };
        private static readonly int[] Weights11 = { 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };
        private static readonly int[] Weights12 = { 3, 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };

        public void Validate(string inn)
        {
            if (inn == null || (inn.Length != 10 && inn.Length != 12) || !inn.All(char.IsDigit))
            {
                throw new InvalidInnException(string.Format("Строка '{0}' не соответствует формату ИНН (10 или 12 цифр)", inn));
            }

            var digits = inn.Select(c => c - '0').ToArray();
            // A 10-digit number has one control digit at index 9. A 12-digit number has two: index
            // 10, from weights over the first 10 digits, and index 11, from weights over the first
            // 11. Both must match.
            var isValid = inn.Length == 10
                ? CheckDigit(digits, Weights10) == digits[9]
                : CheckDigit(digits, Weights11) == digits[10] && CheckDigit(digits, Weights12) == digits[11];

            if (!isValid)
            {
                throw new InvalidInnException(string.Format("Неверные контрольные цифры ИНН '{0}'", inn));
            }
        }

        private static int CheckDigit(int[] digits, int[] weights)
        {
            var sum = 0;
            for (var i = 0; i < weights.Length; i++)
            {
                sum += digits[i] * weights[i];
            }

            // Takes the weighted sum mod 11, then mod 10, so a remainder of 10 becomes 0. Example:
            // for 123456789 the sum is 279, and 279 % 11 = 4, so 1234567894 passes.
            return sum % 11 % 10;
        }
    }
}
