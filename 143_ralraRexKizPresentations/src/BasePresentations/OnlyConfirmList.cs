/*
 * Holds a document's codes that may only be confirmed: _expected keeps the codes from the
 * document, _items the confirmed ones. Every add or set goes through Confirm, which finds the
 * document code with the same identifier and stores that instance instead of the scanned one. A
 * code outside the document throws, and one already present is ignored. Removal and Clear touch
 * only _items, never _expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// КИЗ позиции, которые можно только подтвердить: список знает коды, пришедшие с документом,
    /// и принимает из них лишь эти коды (отсканированный код заменяется кодом документа со всеми
    /// его идентификаторами). Повторный код не добавляется, чужой код отвергается.
    /// Очистка и удаление снимают подтверждение, ожидаемые коды остаются.
    /// </summary>
    public class OnlyConfirmList : IList<KizItem>
    {
        private readonly List<KizItem> _expected;
        private readonly List<KizItem> _items;

        public OnlyConfirmList(IEnumerable<KizItem> items)
        {
            _expected = items == null ? new List<KizItem>() : new List<KizItem>(items);
            // All expected codes start out confirmed.
            _items = new List<KizItem>(_expected);
        }

        /// <summary>Код документа, соответствующий отсканированному коду; чужой код - ошибка.</summary>
        private KizItem Confirm(KizItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            string id = item.GetIdentifier();
            // The first document code whose GetIdentifier matches, ignoring case, is taken.
            KizItem expected = _expected.Find(x => string.Equals(x.GetIdentifier(), id, StringComparison.OrdinalIgnoreCase));
            if (expected == null)
                throw new InvalidOperationException(string.Format("Код маркировки {0} не входит в документ: можно только подтвердить коды документа.", id));
            return expected;
        }

        public KizItem this[int index]
        {
            get { return _items[index]; }
            set
            {
                KizItem expected = Confirm(value);
                int at = _items.IndexOf(expected);
                // If that code already sits at another index, the assignment is dropped: with [A,
                // B], setting [0] to a scan of B leaves [A, B].
                if (at >= 0 && at != index)
                    return;
                _items[index] = expected;
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(KizItem item)
        {
            // Appending is an insert at the end, so it gets the same check and duplicate rule.
            Insert(_items.Count, item);
        }

        public void Insert(int index, KizItem item)
        {
            KizItem expected = Confirm(item);
            // Confirm always returns the stored document instance, so Contains finds it and a
            // second scan of the same code changes nothing.
            if (_items.Contains(expected))
                return;
            _items.Insert(index, expected);
        }

        public bool Remove(KizItem item)
        {
            // The exact item is tried first; failing that, the first item with the same
            // identifier, ignoring case, is removed, so a fresh scan of a confirmed code can
            // remove it.
            if (_items.Remove(item))
                return true;
            if (item == null)
                return false;
            string id = item.GetIdentifier();
            int index = _items.FindIndex(x => string.Equals(x.GetIdentifier(), id, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return false;
            _items.RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // Removing by position needs no identifier check: it only drops a confirmation.
            _items.RemoveAt(index);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(KizItem item)
        {
            return _items.Contains(item);
        }

        public int IndexOf(KizItem item)
        {
            return _items.IndexOf(item);
        }

        public void CopyTo(KizItem[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KizItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
