using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// КИЗ из отсканированного кода (текст клавиатурного сканера или байты сканера COM-порта).
    /// </summary>
    public static class KizController
    {
        /// <summary>
        /// КИЗ товара или короба из текста; null - пустая строка, строка до трех символов или не код.
        /// </summary>
        public static KizItem GetItemGtinString(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;

            s = s.Trim();
            if (s.Length <= 3)
                return null;

            var result = new KizItem { KIZ = GTINUtilsEx.KizCorrect(Kz.UI, s), QUANTITY = 1 };
            return string.IsNullOrWhiteSpace(result.GTIN_SGTIN_SSCC) ? null : result;
        }

        /// <summary>
        /// КИЗ из байтов сканера; null - байтов нет или они не код.
        /// </summary>
        public static KizItem GetItemGtinBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;

            var result = new KizItem { KIZ_BYTES = bytes, QUANTITY = 1 };
            return string.IsNullOrWhiteSpace(result.GTIN_SGTIN_SSCC) ? null : result;
        }
    }
}
