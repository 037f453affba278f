/*
 * Reads the start and end states of an EKizGo transition from the KizGoAttribute on its enum
 * field. Reflection runs once per value, and later calls read the static cache.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Разбор переходов <see cref="EKizGo"/>.
    /// </summary>
    public static class _EKizGo
    {
        static readonly ConcurrentDictionary<EKizGo, KizGoAttribute> Cache = new ConcurrentDictionary<EKizGo, KizGoAttribute>();

        /// <summary>
        /// Исходное состояние перехода.
        /// </summary>
        public static EKizStateOuter From(EKizGo go)
        {
            return Get(go).From;
        }

        /// <summary>
        /// Конечное состояние перехода.
        /// </summary>
        public static EKizStateOuter To(EKizGo go)
        {
            return Get(go).To;
        }

        static KizGoAttribute Get(EKizGo go)
        {
            return Cache.GetOrAdd(go, x =>
            {
                // ToString gives the member name for a defined value. An undefined value prints as
                // a number, finds no field, and ends in the exception below.
                var field = typeof(EKizGo).GetField(x.ToString(), BindingFlags.Public | BindingFlags.Static);
                var attribute = field == null ? null : field.GetCustomAttribute<KizGoAttribute>();
                if (attribute == null)
                    throw new ArgumentOutOfRangeException(nameof(go), go, "Для перехода не заданы состояния");
                return attribute;
            });
        }
    }
}
