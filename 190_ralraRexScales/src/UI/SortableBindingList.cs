/*
 * Sorting for a bound grid: ApplySortCore reorders the items in place by one property's values,
 * keeps the sort state the grid reads back, and raises a Reset so every row is redrawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ralraRex.Scales.UI
{
    /// <summary>
    /// Список для привязки к таблице, который сортируется щелчком по заголовку столбца.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        /// <summary>
        /// The items are copied into a new List&lt;T&gt; for the base, which is why Items can later
        /// be cast to List&lt;T&gt; and sorted in place.
        /// </summary>
        public SortableBindingList(IEnumerable<T> items)
            : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var items = (List<T>)Items;
            Comparison<T> compare = (x, y) => CompareValues(prop.GetValue(x), prop.GetValue(y));
            // Descending swaps the arguments, so nulls then come last; List.Sort is not stable, so
            // rows with equal values may change places.
            items.Sort(direction == ListSortDirection.Ascending ? compare : (x, y) => compare(y, x));

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            // Reset with index -1 tells bound controls that every position may have changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Пустые значения - первыми; значения без сравнения (IP-адрес) сравниваются как текст.
        /// </summary>
        private static int CompareValues(object a, object b)
        {
            if (a == null)
                return b == null ? 0 : -1;
            if (b == null)
                return 1;
            var comparable = a as IComparable;
            // Values of different types, e.g. 5 and "5", fall through to the text comparison,
            // which gives 0 here.
            if (comparable != null && a.GetType() == b.GetType())
                return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
