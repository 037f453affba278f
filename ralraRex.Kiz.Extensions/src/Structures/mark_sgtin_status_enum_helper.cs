using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Преобразования набора статусов SGTIN: в строку для сравнения со статусами реестра и в число для передачи.
    /// </summary>
    public static class mark_sgtin_status_enum_helper
    {
        /// <summary>
        /// Имена статусов через запятую, например "sending,sent"; пустой набор дает пустую строку.
        /// </summary>
        public static string to_string(mark_sgtin_status_enum[] statuses)
        {
            if (statuses == null || statuses.Length == 0)
                return string.Empty;

            var names = new List<string>();
            foreach (var status in statuses)
                names.Add(status.ToString());
            return string.Join(",", names);
        }

        /// <summary>
        /// Набор статусов одним числом (объединение битов).
        /// </summary>
        public static int to_int(mark_sgtin_status_enum[] statuses)
        {
            var result = 0;
            if (statuses != null)
            {
                foreach (var status in statuses)
                    result |= (int)status;
            }
            return result;
        }

        /// <summary>
        /// Набор статусов из числа, полученного <see cref="to_int"/>.
        /// </summary>
        public static mark_sgtin_status_enum[] to_enums(int value)
        {
            var result = new List<mark_sgtin_status_enum>();
            foreach (mark_sgtin_status_enum status in Enum.GetValues(typeof(mark_sgtin_status_enum)))
            {
                if ((value & (int)status) != 0)
                    result.Add(status);
            }
            return result.ToArray();
        }
    }
}
