using System;

namespace ralraRex.Kiz.Extensions.DataProcesses
{
    /// <summary>
    /// Идентификаторы документов обмена в журнале.
    /// </summary>
    public static class GuidExtensions
    {
        /// <summary>
        /// Идентификатор для журнала: пустой (не назначенный) - "-", иначе 32 цифры через дефисы.
        /// </summary>
        public static string ToStringEx(this Guid value)
        {
            return value == Guid.Empty ? "-" : value.ToString("D");
        }

        /// <summary>
        /// Идентификатор для журнала: не заданный или пустой - "-".
        /// </summary>
        public static string ToStringEx(this Guid? value)
        {
            return value.HasValue ? value.Value.ToStringEx() : "-";
        }
    }
}
