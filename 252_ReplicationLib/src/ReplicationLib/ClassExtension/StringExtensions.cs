using System;

namespace ReplicationLib.ClassExtension
{
    /// <summary>
    /// Методы расширения
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Проверка, что строка содержит подстроку с заданным методом сравнения StringComparison
        /// </summary>
        public static bool Contains(this string str, string substring, StringComparison comp)
        {
            // A null str is not checked here and fails inside IndexOf with a
            // NullReferenceException.
            if (substring == null) throw new ArgumentNullException("substring", "substring cannot be null.");
            else if (!Enum.IsDefined(typeof(StringComparison), comp)) throw new ArgumentException("comp is not a member of StringComparison", "comp");

            // An empty substring always matches, because IndexOf returns 0 for it.
            return str.IndexOf(substring, comp) >= 0;
        }
    }
}
