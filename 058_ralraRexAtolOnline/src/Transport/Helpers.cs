using System;
using System.Text;

namespace ralraRex.AtolOnline.Transport
{
    /// <summary>
    /// Запись запросов и ответов в журнал.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Текст (UTF-8) в Base64; пустая строка для null.
        /// </summary>
        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }
    }
}
