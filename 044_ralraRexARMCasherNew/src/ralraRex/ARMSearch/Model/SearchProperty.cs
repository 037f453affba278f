/*
 * Wraps a typed selector as an ISearchProperty, whose GetText takes an object. An item that is not
 * a T gives null, as does a selector result of null. A scorer reading GetText then treats the
 * field as empty.
 */
using System;
using ralraRex.ARMSearch.Interfaces;

namespace ralraRex.ARMSearch.Model
{
    /// <summary>
    /// Поле объекта T (например, s => s.GOODS_NAME) для поиска.
    /// </summary>
    public class SearchProperty<T, TProperty> : ISearchProperty
    {
        private readonly Func<T, TProperty> _selector;

        public SearchProperty(Func<T, TProperty> selector, SearchType searchType)
        {
            // The selector is checked here, so GetText never has to test it.
            if (selector == null)
                throw new ArgumentNullException("selector");
            _selector = selector;
            SearchType = searchType;
        }

        public SearchType SearchType { get; private set; }

        public string GetText(object item)
        {
            // The is check is false for null, so a null item returns null without calling the
            // selector.
            if (!(item is T))
                return null;
            var value = _selector((T)item);
            return value == null ? null : value.ToString();
        }
    }
}
