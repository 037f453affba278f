using System;
using System.Text;

namespace ralraRex.Kiz.Extensions.Parsers
{
    /// <summary>
    /// Восстановление служебных символов кода маркировки, введенного с клавиатуры или вставленного из буфера:
    /// текстовые обозначения разделителя ("&lt;GS&gt;", "{GS}", "\x1D", "\u001d", "^]") заменяются символом GS (29),
    /// а потерянный разделитель перед ключом (91) и кодом проверки (92) лекарственного препарата восстанавливается.
    /// </summary>
    public static class KizSpecialSymbolsVerifier
    {
        static readonly string[] GsNames = { "<GS>", "{GS}", "[GS]", "\\x1D", "\\x1d", "\\u001D", "\\u001d", "^]" };

        /// <summary>Сообщения о выполненных исправлениях.</summary>
        public static event Action<string> OnLogMessage;

        /// <summary>
        /// Код с восстановленными разделителями; строка, не являющаяся кодом, возвращается без изменений (с заменой обозначений GS).
        /// </summary>
        public static string ProcessKiz(string code)
        {
            if (string.IsNullOrEmpty(code))
                return code;

            var result = code.Trim('\r', '\n');
            foreach (var name in GsNames)
            {
                if (result.IndexOf(name, StringComparison.Ordinal) >= 0)
                {
                    result = result.Replace(name, KizParser.GS.ToString());
                    Log(string.Format("КИЗ: обозначение разделителя \"{0}\" заменено символом GS", name));
                }
            }

            var restored = RestoreSeparators(result);
            if (restored != result)
            {
                Log("КИЗ: восстановлены разделители GS перед ключом (91) и кодом проверки (92)");
                result = restored;
            }

            return result;
        }

        /// <summary>
        /// 01 + GTIN(14) + 21 + серийный номер(13) + 91 + ключ(4) + 92 + код без разделителей:
        /// разделитель ставится после серийного номера и после ключа.
        /// </summary>
        static string RestoreSeparators(string code)
        {
            var text = code.TrimStart(KizParser.GS);
            if (text.IndexOf(KizParser.GS) >= 0 || text.Length < 2 + 14 + 2 + 13 + 2 + 4 + 2 + 1)
                return code;
            if (!text.StartsWith("01", StringComparison.Ordinal) || text.Substring(16, 2) != "21")
                return code;

            var serialEnd = 2 + 14 + 2 + 13;
            if (text.Substring(serialEnd, 2) != "91" || text.Substring(serialEnd + 6, 2) != "92")
                return code;

            var builder = new StringBuilder(text.Length + 2);
            builder.Append(text, 0, serialEnd);
            builder.Append(KizParser.GS);
            builder.Append(text, serialEnd, 6);
            builder.Append(KizParser.GS);
            builder.Append(text, serialEnd + 6, text.Length - serialEnd - 6);
            return builder.ToString();
        }

        static void Log(string message)
        {
            var handler = OnLogMessage;
            if (handler != null)
                handler(message);
        }
    }
}
