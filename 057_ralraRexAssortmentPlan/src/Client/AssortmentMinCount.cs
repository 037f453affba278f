using ralraRex.AssortmentPlan.BusinessObjects;
using System.Collections.Generic;

namespace ralraRex.AssortmentPlan.Client
{
    /// <summary>
    /// список , что чуть выше последней выделенной строки грида
    /// используется когда выполняется привязка к грида Плана или Проекта ;
    /// </summary>
    public static class AssortmentMinCount
    {
        /// <summary>
        /// Shared by the whole process and starts as an empty list, so GetItem never returns null
        /// unless SetItem was given null.
        /// </summary>
        private static List<BASE_ASSORTMENT_PLAN> _item = new List<BASE_ASSORTMENT_PLAN>();

        public static List<BASE_ASSORTMENT_PLAN> GetItem()
        {
            return _item;
        }

        internal static void SetItem(List<BASE_ASSORTMENT_PLAN> item)
        {
            // Stores the caller's list itself, not a copy. Later changes to that list are seen by
            // every GetItem caller.
            _item = item;
        }
    }
}
