using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Работа со списком КИЗ позиции документа (<see cref="ISimpleKizEntity.Kiz"/>).
    /// </summary>
    public static class KizItemListExtensions
    {
        /// <summary>
        /// Добавить КИЗ в список позиции.
        /// </summary>
        public static void AddRange(this IList<KizItem> kiz, IEnumerable<KizItem> items)
        {
            if (kiz == null)
                throw new ArgumentNullException(nameof(kiz));
            if (items == null)
                return;

            // Копия: добавляемые КИЗ могут браться из того же списка.
            foreach (var item in new List<KizItem>(items))
                kiz.Add(item);
        }
    }
}
