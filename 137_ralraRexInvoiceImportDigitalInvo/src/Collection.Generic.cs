/*
 * Keeps an ordered list of keys beside a dictionary from each key to its value, and reports
 * changes through ListChanged as a binding list does. Entries enter only through Add(key, value),
 * which fills both stores. Remove, RemoveAt and Clear take entries out of both, and the indexer
 * setter swaps a list slot for a key already mapped. The non-generic IList members cast to TKey
 * and forward to the generic ones. Keys that implement INotifyPropertyChanged are subscribed on
 * Add, so their property changes surface as ItemChanged at their current index.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public class Collection<TKey, TValue> : IList<TKey>, IList
    {
        public int Count
        {
            get
            {
                return _files.Count;
            }
        }
        public object SyncRoot
        {
            get
            {
                return _syncRoot;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (TKey)value;
            }
        }

        public TKey this[int index]
        {
            get
            {
                return _files[index];
            }
            set
            {
                // Only a key already held in the mapping may be placed; any other key throws
                // IndexOutOfRangeException before the slot changes. The mapping itself is not
                // touched.
                if (!_mapping.ContainsKey(value))
                {
                    throw new System.IndexOutOfRangeException();
                }
                _files[index] = value;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }
        public event ListChangedEventHandler ListChanged;
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (ListChanged != null)
            {
                ListChanged(this, e);
            }
        }
        public TValue GetValue(TKey file)
        {
            return _mapping[file];
        }
        public void Add(TKey key, TValue value)
        {
            var notify = key as INotifyPropertyChanged;
            if (notify != null)
            {
                notify.PropertyChanged += OnItemChanged;
            }
            // Dictionary.Add throws ArgumentException for a duplicate key before the list grows.
            _mapping.Add(key, value);
            // The index is read before adding, so the first entry reports ItemAdded at 0 and the
            // third at 2.
            var index = _files.Count;
            _files.Add(key);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }
        private void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The index is looked up when the event fires, so it follows earlier removals; a
            // sender no longer listed gives -1.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, IndexOf((TKey)sender)));
        }
        #region IList Члены
        /// <summary>
        /// Adding a key without a value is refused; only Add(key, value) can insert.
        /// </summary>
        public int Add(object value)
        {
            throw new System.NotSupportedException();
        }
        public bool Contains(object value)
        {
            return Contains((TKey)value);
        }
        public int IndexOf(object value)
        {
            return IndexOf((TKey)value);
        }
        public void Insert(int index, object value)
        {
            Insert(index, (TKey)value);
        }
        public void Remove(object value)
        {
            Remove((TKey)value);
        }
        public void CopyTo(System.Array array, int index)
        {
            // The array must really be a TKey[]; any other array type throws InvalidCastException.
            CopyTo((TKey[])array, index);
        }
        #endregion
        #region IList<TKey> Члены
        public IEnumerator<TKey> GetEnumerator()
        {
            return _files.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public void Add(TKey item)
        {
            throw new System.NotSupportedException();
        }
        public void Clear()
        {
            _mapping.Clear();
            _files.Clear();
            // Reset with index -1 tells listeners to reload the whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        public bool Contains(TKey item)
        {
            return _files.Contains(item);
        }
        public void CopyTo(TKey[] array, int arrayIndex)
        {
            _files.CopyTo(array, arrayIndex);
        }
        public bool Remove(TKey item)
        {
            // The index is taken before removal so ItemDeleted can name the slot the key held. A
            // key not present gives -1, both removals return false, and no event is raised.
            var index = IndexOf(item);
            _mapping.Remove(item);
            var result = _files.Remove(item);
            if (result)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index, -1));
            }
            return result;
        }
        public int IndexOf(TKey item)
        {
            return _files.IndexOf(item);
        }
        public void Insert(int index, TKey item)
        {
            throw new System.NotSupportedException();
        }
        public void RemoveAt(int index)
        {
            // An out-of-range index throws ArgumentOutOfRangeException from the list before
            // anything is removed.
            var item = _files[index];
            Remove(item);
        }
        #endregion
        private readonly List<TKey> _files = new List<TKey>();
        private readonly Dictionary<TKey, TValue> _mapping = new Dictionary<TKey, TValue>();
        private readonly object _syncRoot = new object();
    }
}
