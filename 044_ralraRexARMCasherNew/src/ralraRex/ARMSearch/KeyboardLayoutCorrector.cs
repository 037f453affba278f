using System.Text;

namespace ralraRex.ARMSearch
{
    /// <summary>
    /// Исправление текста, набранного не в той раскладке: "fcgbhby" -> "аспирин". Клавиши латинской
    /// раскладки заменяются буквами русской на тех же клавишах; прочие символы не меняются.
    /// </summary>
    public static class KeyboardLayoutCorrector
    {
        private const string LatinKeys = "qwertyuiop[]asdfghjkl;'zxcvbnm,.`QWERTYUIOP{}ASDFGHJKL:\"ZXCVBNM<>~";
        private const string CyrillicKeys = "йцукенгшщзхъфывапролджэячсмитьбюёЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮЁ";

        public static string Correct(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var result = new StringBuilder(text.Length);
            foreach (char ch in text)
            {
                int index = LatinKeys.IndexOf(ch);
                result.Append(index >= 0 ? CyrillicKeys[index] : ch);
            }
            return result.ToString();
        }
    }
}
