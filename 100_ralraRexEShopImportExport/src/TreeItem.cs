/*
 * Builds a tree from a flat list in which each item names its parent's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.EShop.ImportExport
{
    public class TreeItem<T>
    {
        public T Item { get; set; }
        public IEnumerable<TreeItem<T>> Children { get; set; }
    }

    internal static class TreeItemExtensions
    {
        /// <summary>
        /// Roots are the items whose parent key equals rootId, which defaults to default(TKey), for
        /// example null for string or int?. With items (1,null), (2,1) and (3,1), this gives one
        /// root 1 whose children are 2 and 3.
        /// </summary>
        public static IEnumerable<TreeItem<T>> GenerateTree<T, TKey>(
        this IEnumerable<T> collection,
        Func<T, TKey> idSelector,
        Func<T, TKey> parentIdSelector,
        TKey rootId = default(TKey))
        {
            // This materializes the source once, so it is not enumerated again per level. An
            // existing IList is reused as is, and its later changes show up when the lazy result
            // is enumerated.
            var enumerable = collection as IList<T> ?? collection.ToList();
            // Each level scans the whole list, so a full walk costs O(n²). A parent cycle recurses
            // without end.
            return enumerable.Where(element => EqualityComparer<TKey>.Default.Equals(parentIdSelector(element), rootId)).Select(c => new TreeItem<T>()
            {
                Item = c, Children = enumerable.GenerateTree(idSelector, parentIdSelector, idSelector(c))
            });
        }
    }
}
