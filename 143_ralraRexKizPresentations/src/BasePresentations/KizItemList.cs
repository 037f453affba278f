/*
 * Keeps a position's marking codes in step with a KizBoxList. Every change to the list is mirrored
 * by AddBox or RemoveBox on the box list for the owning entity, so box views follow the codes
 * without a separate pass. Reads go straight to the inner list.
 */
using System.Collections;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// КИЗ позиции, связанные со списком коробов <see cref="KizBoxList{T}"/>: добавленный или
    /// удаленный код короба сразу добавляется в представления коробов списка или удаляется из них.
    /// </summary>
    public class KizItemList<T> : IList<KizItem> where T : class, IValidatableItem, IKizEntity, IKizItems
    {
        private readonly T _entity;
        private readonly List<KizItem> _items;
        private readonly KizBoxList<T> _boxList;

        public KizItemList(T entity, IEnumerable<KizItem> items, KizBoxList<T> boxList)
        {
            _entity = entity;
            // Starting items are copied without calling AddBox, so they are taken as already
            // present in the box list; a null sequence gives an empty list.
            _items = items == null ? new List<KizItem>() : new List<KizItem>(items);
            _boxList = boxList;
        }

        /// <summary>Список относится к этой позиции и этому списку коробов.</summary>
        public bool IsEquals(T entity, KizBoxList<T> boxList)
        {
            // Compares by reference, so an equal copy of the entity or box list does not count.
            return ReferenceEquals(_entity, entity) && ReferenceEquals(_boxList, boxList);
        }

        public KizItem this[int index]
        {
            get { return _items[index]; }
            set
            {
                // The old item's box is removed before the new one is added; a bad index throws on
                // this read, before the box list is touched.
                _boxList.RemoveBox(_entity, _items[index]);
                _items[index] = value;
                _boxList.AddBox(_entity, value);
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
            _items.Add(item);
            _boxList.AddBox(_entity, item);
        }

        public void Insert(int index, KizItem item)
        {
            _items.Insert(index, item);
            _boxList.AddBox(_entity, item);
        }

        public bool Remove(KizItem item)
        {
            // RemoveBox is called only when an item was really removed.
            if (!_items.Remove(item))
                return false;
            _boxList.RemoveBox(_entity, item);
            return true;
        }

        public void RemoveAt(int index)
        {
            KizItem item = _items[index];
            _items.RemoveAt(index);
            _boxList.RemoveBox(_entity, item);
        }

        public void Clear()
        {
            // Boxes are removed for every item before the list is emptied, while the items can
            // still be read.
            foreach (KizItem item in _items)
                _boxList.RemoveBox(_entity, item);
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
