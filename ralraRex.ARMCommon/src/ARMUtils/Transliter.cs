using System.Text;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Транслитерация кириллицы латиницей для устройств без русских знакогенераторов (дисплей
    /// покупателя).
    /// </summary>
    public static class Transliter
    {
        private static readonly string[] Latin =
        {
            "A", "B", "V", "G", "D", "E", "Zh", "Z", "I", "Y", "K", "L", "M", "N", "O", "P",
            "R", "S", "T", "U", "F", "Kh", "Ts", "Ch", "Sh", "Shch", "", "Y", "", "E", "Yu", "Ya"
        };

        /// <summary>
        /// Текст латиницей; при maxLength больше нуля результат обрезается до maxLength символов.
        /// </summary>
        public static string Cyrillic(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == 'Ё' || c == 'ё')
                    result.Append(c == 'Ё' ? "E" : "e");
                else if (c >= 'А' && c <= 'Я')
                    result.Append(Latin[c - 'А']);
                else if (c >= 'а' && c <= 'я')
                    result.Append(Latin[c - 'а'].ToLowerInvariant());
                else
                    result.Append(c);
            }
            string latin = result.ToString();
            return maxLength > 0 && latin.Length > maxLength ? latin.Substring(0, maxLength) : latin;
        }
    }
}
