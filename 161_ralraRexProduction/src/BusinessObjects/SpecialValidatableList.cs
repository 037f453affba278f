/*
 * Keeps a list of IValidatableItem values in an inner List<T> and raises ListChanged for each
 * change made through it. Items entering through Add, Insert or the indexer setter receive the
 * handler given to the constructor. If they implement INotifyPropertyChanged, they also get a
 * subscription that turns their property changes into ItemChanged events. Items leaving through
 * Remove, Clear or replacement lose that subscription. Insert and Remove follow their added or
 * deleted event with one ItemMoved per shifted element, and the non-generic IList and ICollection
 * members cast and delegate to the generic ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Production.BusinessObjects
{
    [Serializable]
    public class SpecialValidatableList<T> : IList<T>, IList
        where T : IValidatableItem
    {
        /// <summary>
        /// Iterates the inner List&lt;T&gt; directly, so adding or removing items inside the action
        /// throws InvalidOperationException.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            foreach (var item in _innerList)
            {
                action(item);
            }
        }

        #region Constructor

        public SpecialValidatableList(ValidationHandler handler)
        {
            _handler = handler;
            // The property descriptors of T are looked up once here and reused to name the changed
            // property in OnPropertyChanged.
            _propertyCollection = TypeDescriptor.GetProperties(typeof(T));
        }

        #endregion

        #region Validation

        private void InitItem(T item)
        {
            // Overwrites any handler the item already had, so an item held in two lists reports to
            // the list that added it last.
            item.ValidationHandler = _handler;

            // Если добавили, то подписываемся на внутренние
            // события. Вдруг кто-то захочет хэндлить изменение из вне
            if (item is INotifyPropertyChanged)
                ((INotifyPropertyChanged)item).PropertyChanged += OnPropertyChanged;
        }

        private void ReleaseItem(T item)
        {
            if (item is INotifyPropertyChanged)
                ((INotifyPropertyChanged)item).PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An unknown property name yields a null descriptor, and the event is still raised.
            var propDescr = _propertyCollection[e.PropertyName];
            // IndexOf reports the first equal entry, so an item held twice is always reported at
            // its first position.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, IndexOf((T)sender), propDescr));
        }

        #endregion

        #region Events

        /// <summary>
        /// Not serialized, so a deserialized list starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event ListChangedEventHandler ListChanged;

        private void OnListChanged(ListChangedEventArgs e)
        {
            // Copying the delegate first keeps the null check and the call on the same subscriber
            // set, even if one unsubscribes in between.
            var handler = ListChanged;

            if (handler != null) handler(this, e);
        }

        #endregion

        #region Methods for IList

        public void AddRange(IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                Add(item);
            }
        }
        /// <summary>
        /// Both Add entry points share IList.Add, so items are wired and announced the same way.
        /// </summary>
        public void Add(T item)
        {
            ((IList)this).Add(item);
        }

        int IList.Add(object value)
        {
            // A value that is not a T fails here with InvalidCastException before the list
            // changes. Wiring the item first means ItemAdded subscribers see a ready item.
            InitItem((T)value);

            var index = ((IList)_innerList).Add(value);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            return index;

        }

        /// <summary>
        /// Items removed by Clear are unsubscribed from PropertyChanged, and only a single Reset event
        /// is raised.
        /// </summary>
        public void Clear()
        {
            foreach (var item in _innerList)
                ReleaseItem(item);
            _innerList.Clear();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        void IList.Clear()
        {
            Clear();
        }

        #endregion

        #region Methods for IEnumerable

        public IEnumerator<T> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion


        #region Methods for ICollection

        public bool Contains(T item)
        {
            return _innerList.Contains(item);
        }

        bool IList.Contains(object value)
        {
            return Contains((T)value);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            CopyTo((T[])array, index);
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        int ICollection.Count
        {
            get { return Count; }
        }

        #endregion

        #region Methods for IList

        public int IndexOf(T item)
        {
            return _innerList.IndexOf(item);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        /// <summary>
        /// Announces the new item, then raises one ItemMoved for every element pushed down. With
        /// four items, inserting at 1 raises ItemAdded at 1, then moves 1 to 2, 2 to 3 and 3 to 4.
        /// </summary>
        public void Insert(int index, T item)
        {
            InitItem(item);
            _innerList.Insert(index, item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));

            for (var i = index + 1; i < _innerList.Count; i++)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, i, i - 1));
            }
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        /// <summary>
        /// The index is taken before removal so the events can name where the item was. Nothing is
        /// raised when the item is absent. With five items, removing index 1 raises ItemDeleted at
        /// 1, then moves 2 to 1, 3 to 2 and 4 to 3.
        /// </summary>
        public bool Remove(T item)
        {
            var oldIndex = IndexOf(item);
            var removed = _innerList.Remove(item);
            if (removed)
            {
                ReleaseItem(item);
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, oldIndex));
                for (var i = oldIndex; i < _innerList.Count; i++)
                {
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, i, i + 1));
                }
            }
            return removed;
        }

        void IList.Remove(object value)
        {
            Remove((T)value);
        }

        public void RemoveAt(int index)
        {
            // An out-of-range index throws from the inner list before anything changes.
            var item = _innerList[index];
            Remove(item);
        }

        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return _innerList[index];
            }
            // The replaced item is unsubscribed, and the new one is initialised before it is
            // stored.
            set
            {
                ReleaseItem(_innerList[index]);
                InitItem(value);
                _innerList[index] = value;
                // Unlike property-driven ItemChanged events, this one carries no property
                // descriptor.
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return _syncRoot; }
        }

        bool ICollection.IsSynchronized
        {
            get { return true; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        #endregion


        #region Fields

        private readonly ValidationHandler _handler;
        /// <summary>
        /// The only storage; every member reads or writes through it.
        /// </summary>
        private readonly List<T> _innerList = new List<T>();
        private readonly object _syncRoot = new object();
        private readonly PropertyDescriptorCollection _propertyCollection;

        #endregion
    }
}
