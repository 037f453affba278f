using System.Text.RegularExpressions;

namespace ralraRex.Communication
{
    public static class StringExtensions
    {
        /// <summary>
        /// Выполняет замену шаблона в строке
        /// </summary>
        /// <returns>Строка с заменами найденного шаблона</returns>
        public static string RegexReplace(this string str, string pattern, string replacement)
        {
            // The pattern is a regular expression, not literal text, so special characters in it
            // must be escaped.
            return Regex.Replace(str, pattern, replacement);
        }
    }
}
