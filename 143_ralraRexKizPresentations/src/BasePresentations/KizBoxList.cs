/*
 * Shows the lines of an unpack document through three lists of row entries that are kept in step.
 * The first list has one row per line. The second has one row per SSCC code of a line. The third
 * combines them, and Add and Insert place a line's SSCC rows right after it. The Mode property
 * chooses which list backs the indexer, Count, enumeration and IndexOf. Views made with the
 * copying constructor share all the lists. Adding, inserting and removing update the three lists
 * together with the shared KizBox collection, and a code's box contents are loaded from a stored
 * procedure the first time that code is seen. Changes are reported through ListChanged, including
 * property changes of items hooked up by InitItem.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;


namespace ralraRex.Kiz.Presentations.BasePresentations
{
	public class KizBoxList<T> : IList<T>, IList where T: class, IValidatableItem, IKizEntity, IKizItems
	{
        /// <summary>
        /// Property descriptors of T, used to name the changed property in
        /// PropertyDescriptorChanged notifications.
        /// </summary>
        private readonly PropertyDescriptorCollection _propertyCollection;
        /// <summary>
        /// Handed to every item by InitItem, and shared by copied views.
        /// </summary>
        private readonly ValidationHandler _validationHandler;
		private ListChangedEventHandler _listChanged;
		private readonly IKizUnpackDocument _document;
		private readonly IList<KizBoxItem> _items;
		private readonly IList<KizBoxItem> _boxes;
		private readonly IList<KizBoxItem> _all;
		/// <summary>
		/// Box-content rows matched to an SSCC code by ID_DOCUMENT_KIZ equal to the code's
		/// ID_KIZ_GLOBAL. The list may be the caller's own, which is held by reference, so Clear
		/// and removals change it too.
		/// </summary>
		private readonly List<KizBox> _kizBoxes;
		/// <summary>
		/// The list that currently backs the IList members. Mode identifies it by reference
		/// comparison.
		/// </summary>
		private IList<KizBoxItem> _current;

		public event ListChangedEventHandler ListChanged
		{
			add { _listChanged += value; }
			remove { _listChanged -= value; }
		}

		/// <summary>
		/// Starts empty in Items mode.
		/// </summary>
		public KizBoxList(IKizUnpackDocument doc, ValidationHandler validationHandler)
		{
            _propertyCollection = TypeDescriptor.GetProperties(typeof(T));
            _validationHandler = validationHandler;
			_items = new List<KizBoxItem>();
			_boxes = new List<KizBoxItem>();
			_all = new List<KizBoxItem>();
			_kizBoxes = new List<KizBox>();
			_current = _items;
			_document = doc;
		}


		/// <summary>
		/// If emptyList is given, it supplies the descriptors and the validation handler; without
		/// it the handler is null.
		/// </summary>
		public KizBoxList(IKizUnpackDocument doc, IEnumerable<T> items, List<KizBox> kizBoxes, KizBoxList<T> emptyList)
		{
            _propertyCollection = emptyList != null ? emptyList._propertyCollection : TypeDescriptor.GetProperties(typeof(T));
            _validationHandler = emptyList != null ? emptyList._validationHandler : null;
			_items = new List<KizBoxItem>();
			_boxes = new List<KizBoxItem>();
			_all = new List<KizBoxItem>();
			_kizBoxes = kizBoxes;
			_current = _items;
			_document = doc;

			foreach (var item in items)
			{
                InitItem(item);

                SetKizItemList(item);

                _items.Add(new KizBoxItem(Guid.Empty, null, item));
				_all.Add(new KizBoxItem(Guid.Empty, null, item));
				// LoadBoxContent skips any code whose rows already appear in kizBoxes, so rows
				// passed in save a database call.
				AddBoxes(item);
			}
		}

        /// <summary>
        /// 	Добавить коллекцию вложенных КИЗов для элемента
        /// </summary>
        /// <param name="entity">Элемент</param>
        private void SetKizItemList(T entity)
        {
            // If Kiz is already a KizItemList bound to this entity and this list, nothing changes;
            // otherwise KizItems gets a new KizItemList built over the current Kiz.
            var items = entity.Kiz as KizItemList<T>;
            if (items != null && items.IsEquals(entity, this))
                return;

            entity.KizItems = new KizItemList<T>(entity, entity.Kiz, this);
        }
        
		/// <summary>
		/// Shares every list with the source, so edits through either view show in both; only the
		/// mode and the ListChanged subscribers belong to this view.
		/// </summary>
		public KizBoxList(KizBoxList<T> items, EKizBoxListMode mode)
		{
		    _propertyCollection = items._propertyCollection;
            _validationHandler = items._validationHandler;
			_document = items._document;
			_kizBoxes = items._kizBoxes;
			_items = items._items;
			_boxes = items._boxes;
			_all = items._all;
			// Setting Mode is what assigns _current; without it _current would stay null.
			Mode = mode;
		}

		/// <summary>
		/// Another view over the same entries, in the source's current mode.
		/// </summary>
		public KizBoxList(KizBoxList<T> items) : this(items, items.Mode)
		{
		}

        public int Count
        {
            get { return _current.Count; }
        }

		public object SyncRoot
		{
            get { return ((IList)_current).SyncRoot; }
		}

		public bool IsSynchronized
		{
            get { return ((IList)_current).IsSynchronized; }
		}

		public bool IsReadOnly
		{
			get { return _current.IsReadOnly; }
		}

		public bool IsFixedSize
		{
            get { return ((IList)_current).IsFixedSize; }
		}

		public EKizBoxListMode Mode
		{
			get
			{
			    if (!ReferenceEquals(_current, _items))
			        return ReferenceEquals(_current, _boxes)
			                   ? EKizBoxListMode.Boxes
			                   : EKizBoxListMode.All;
			    return EKizBoxListMode.Items;
			}
			set
			{
			    // Any value other than Boxes or Items selects the combined list.
			    _current = value == EKizBoxListMode.Boxes
			                   ? _boxes
			                   : value == EKizBoxListMode.Items
			                         ? _items
			                         : _all;
			}
		}

        /// <summary>
        /// Определяет запись является SSCC
        /// </summary>
        public bool IsBox(int index)
        {
            // Line rows carry Guid.Empty, while box rows carry the code's ID_KIZ_GLOBAL.
            return _current[index].KizId != Guid.Empty;
        }

		/// <summary>
		/// Списки КИЗов которые не относятся не к SSCC.
		/// Необходимо для сохранения в базу
		/// </summary>
		public IList<KizBox> AllBoxes()
		{
			return _kizBoxes;
		}

		/// <summary>
		/// Получить списки вложенных кизов для данного документа и объекта
		/// </summary>
		public IList<KizBox> GetBoxes(Guid itemId, Guid kizId)
		{
			// Unless the document is recursive, only rows with LEVEL 0 are returned.
			return _kizBoxes.Where(x => x.ID_DOCUMENT_ITEM == itemId && x.ID_DOCUMENT_KIZ == kizId && (_document.IsRecursive() || x.LEVEL == 0)).ToList();
		}


		/// <summary>
		/// Удалить содержимое коробки
		/// </summary>
		/// <param name="kizBox">Коробка</param>
		public bool RemoveBoxContent(KizBox kizBox)
		{
			// IndexOf(KizBox) searches _kizBoxes using Equals, so the index it returns addresses
			// that list.
			var index = IndexOf(kizBox);
			if (index < 0 || index >= _kizBoxes.Count)
				return false;

			_kizBoxes.RemoveAt(index);
			return true;
		}

		public Guid GetKizId(int index)
		{
			return _current[index].KizId;
		}

		public string GetSgtin(int index)
		{
			return _current[index].Kiz;
		}

		public decimal GetQuantity(int index)
		{
			KizBoxItem item = _current[index];

			// A box row counts as one unit; a line row reports the line's QUANTITY.
			if (item.KizId != Guid.Empty) return 1;

			var t = item.Item;
			return t.QUANTITY;
		}

		/// <summary>
		/// Scanned quantity of the row: for a box row the quantity of that box's code, for a line
		/// the sum over all codes scanned into it.
		/// </summary>
		public decimal GetScannedQuantity(int index)
		{
			KizBoxItem entry = _current[index];
			IList<KizItem> kiz = entry.Item.Kiz;
			if (kiz == null)
				return 0;
			// For example, a line whose codes have quantities 2 and 3 gives 5 on its line row, and
			// 3 on the box row of the second code.
			return entry.KizId != Guid.Empty
				? kiz.Where(k => k.ID_KIZ_GLOBAL == entry.KizId).Sum(k => k.QUANTITY)
				: kiz.Sum(k => k.QUANTITY);
		}

		public int IndexOf(string sgtin)
		{
			// Line rows hold a null code, so only box rows can match; in Items mode the result is
			// always -1.
			if (string.IsNullOrWhiteSpace(sgtin))
				return -1;

			for (int i = 0; i < _current.Count; i++)
				if (_current[i].Kiz == sgtin)
					return i;

			return -1;
		}

		public KizItem FindKizItem(Guid kizId)
		{
			// Searches the codes of all lines whatever the mode, and returns the first match or
			// null.
			return _items.SelectMany(x => x.Item.Kiz).FirstOrDefault(x => x.ID_KIZ_GLOBAL == kizId);
		}

		public KizItem FindKizItem(string gtinSgtinSscc)
		{
			return _items.SelectMany(x => x.Item.Kiz).FirstOrDefault(x => x.GTIN_SGTIN_SSCC == gtinSgtinSscc);
		}

		public T FindItem(Guid itemId)
		{
			return _items.Where(x => x.Item.ID_DOCUMENT_ITEM == itemId).Select(x => x.Item).FirstOrDefault();
		}

	    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	    /// <summary>
	    /// Yields the Item of each row in the current list, so in Boxes or All mode a line appears
	    /// once per row it owns.
	    /// </summary>
	    public IEnumerator<T> GetEnumerator() => GetCurrentItems().GetEnumerator();

	    private IEnumerable<T> GetCurrentItems()
		{
			foreach(var item in _current)
				yield return item.Item;
		}

		public IEnumerable<T> OnlyItems()
		{
		    foreach (var item in _items)
		        yield return item.Item;
		}

        public IEnumerable<T> OnlyBoxes()
        {
            foreach (var item in _boxes)
                yield return item.Item;
        }

	    public bool Contains(object value) => Contains((T) value);

	    public bool Contains(T item) => IndexOf(item) >= 0;

	    public int IndexOf(object value) => IndexOf((T) value);

	    /// <summary>
	    /// Uses reference identity within the current list, so the result is the line's first row.
	    /// </summary>
	    public int IndexOf(T item)
		{
			return IndexOf(item, _current);
		}

		public void CopyTo(Array array, int index)
		{
			for (int i = 0; i < _current.Count; i++)
				array.SetValue(_current[i].Item, index + i);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			for (int i = 0; i < _current.Count; i++)
				array[arrayIndex + i] = _current[i].Item;
		}

		/// <summary>
		/// This also empties the KizBox collection, which may be the caller's list.
		/// </summary>
		public void Clear()
		{
			_kizBoxes.Clear();
			_items.Clear();
			_boxes.Clear();
			_all.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public void RemoveAt(int index)
		{
			// Removes every row of the line from all three lists, with its box contents. Removing
			// a box row in Boxes mode therefore drops the whole line.
			var item = _current[index].Item;
			Remove(item, _items);
			Remove(item, _boxes);
			Remove(item, _all);
			RemoveKizBox(item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

	    public void Remove(object value) => Remove((T) value);

	    public bool Remove(T item)
		{
			Remove(item, _items);
			Remove(item, _boxes);
			Remove(item, _all);
			RemoveKizBox(item);

			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, IndexOf(item, _current)));
			// Returns true even when the item was not present.
			return true;
		}

	    /// <summary>
	    /// Reports Count - 1 of the current view, even when Add skipped a duplicate.
	    /// </summary>
	    public int Add(object value) { Add((T)value); return Count - 1; }
		public void Add(T item)
		{
			// A line already present (same reference) is ignored without raising an event.
			if(IndexOf(item, _items) >= 0)
				return;

            SetKizItemList(item);

            _items.Add(new KizBoxItem(Guid.Empty, null, item));
			_all.Add(new KizBoxItem(Guid.Empty, null, item));

			AddBoxes(item);

            InitItem(item);

			// In All mode the last row may be one of the line's box rows rather than the line row.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1));
		}

	    public void Insert(int index, object value) => Insert(index, (T) value);

	    public void Insert(int index, T item)
		{
			if (IndexOf(item, _items) >= 0)
				return;
			// Inserting at Count is treated as an append.
			if (index == Count)
			{
				Add(item);
				return;
			}
			// The new line goes before the line that owns the row at index; in Boxes or All mode
			// that row may be a box row.
			var curItem = _current[index].Item;
			int itemsIndex = IndexOf(curItem, _items);
			int boxesIndex = IndexOf(curItem, _boxes);
			if (boxesIndex < 0)
				boxesIndex = _boxes.Count(x => IndexOf(x.Item, _items) < itemsIndex);
			int allIndex = IndexOf(curItem, _all);
		    
            SetKizItemList(item);

			_items.Insert(itemsIndex, new KizBoxItem(Guid.Empty, null, item));
			// The post-increment makes the new line's box rows follow it in the combined list.
			_all.Insert(allIndex++, new KizBoxItem(Guid.Empty, null, item));
			InsertBoxes(item, boxesIndex, allIndex);

            InitItem(item);

			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		object IList.this[int index] { get { return _current[index].Item; } set { SetItem(index, (T) value); } }

		public T this[int index] { get { return _current[index].Item; } set { SetItem(index, value); } }

		private void SetItem(int index, T item)
        {
            // Replaces the row as a delete followed by an insert at the same index, so listeners
            // see ItemDeleted and then ItemAdded.
            InitItem(item);
			RemoveAt(index);
			Insert(index, item);
		}

		private void AddBoxes(T item)
		{
			foreach (var kizItem in item.Kiz)
				AddBox(item, kizItem);
		}

		public void AddBox(T item, KizItem kiz)
		{
			// Codes that are not SSCC get no box row.
			if (!kiz.IS_SSCC)
				return;

			LoadBoxContent(item, kiz);

			_all.Add(new KizBoxItem(kiz.ID_KIZ_GLOBAL, kiz.GTIN_SGTIN_SSCC, item));
			_boxes.Add(new KizBoxItem(kiz.ID_KIZ_GLOBAL, kiz.GTIN_SGTIN_SSCC, item));

			// Binds the code to its line.
			kiz.ID_DOCUMENT_ITEM = item.ID_DOCUMENT_ITEM;
		}

		private void InsertBoxes(T item, int boxesIndex, int allIndex)
		{
			foreach (var kizItem in item.Kiz)
			{
				if (!kizItem.IS_SSCC)
					continue;
				LoadBoxContent(item, kizItem);
				// Consecutive positions keep the boxes in their Kiz order.
				InsertBox(item, kizItem, boxesIndex++, allIndex++);
			}
		}

		public void InsertBox(T item, KizItem kiz, int index)
		{
			if (!kiz.IS_SSCC)
				return;

			LoadBoxContent(item, kiz);

			// Positions come from the first rows, in _boxes and in _all, of the line that owns the
			// row at index.
			var curItem = _current[index].Item;
			int boxesIndex = IndexOf(curItem, _boxes);
			int allIndex = IndexOf(curItem, _all);

			InsertBox(item, kiz, boxesIndex, allIndex);
		}

		private void InsertBox(T item, KizItem kiz, int boxesIndex, int allIndex)
		{
			if (!kiz.IS_SSCC)
				return;

			_all.Insert(allIndex, new KizBoxItem(kiz.ID_KIZ_GLOBAL, kiz.GTIN_SGTIN_SSCC, item));
			_boxes.Insert(boxesIndex, new KizBoxItem(kiz.ID_KIZ_GLOBAL, kiz.GTIN_SGTIN_SSCC, item));

			kiz.ID_DOCUMENT_ITEM = item.ID_DOCUMENT_ITEM;
		}

		public void ClearBox(T item)
		{
			// Each code is passed in turn; the line's own row is kept.
			foreach (var kizItem in item.Kiz)
				RemoveBox(item, kizItem);
		}

		public void RemoveBox(T item, KizItem kiz)
		{
			// Only rows of this line that carry this code are removed.
			Remove(item, kiz, _boxes);
			Remove(item, kiz, _all);
			RemoveKizBox(kiz);
		}

		private void RemoveKizBox(T item)
		{
			foreach (var kizItem in item.Kiz)
				RemoveKizBox(kizItem);
		}

		private void RemoveKizBox(KizItem kiz)
		{
			// The index advances only when nothing was removed, so adjacent matches are not
			// skipped.
			for (int i = 0; i < _kizBoxes.Count;)
				if (_kizBoxes[i].ID_DOCUMENT_KIZ == kiz.ID_KIZ_GLOBAL)
					_kizBoxes.RemoveAt(i);
				else
					++i;
		}

		private static void Remove(T item, KizItem kiz, IList<KizBoxItem> items)
		{
			for (int i = 0; i < items.Count;)
				if (ReferenceEquals(item, items[i].Item) && items[i].KizId == kiz.ID_KIZ_GLOBAL)
					items.RemoveAt(i);
				else
					++i;
		}

		/// <summary>
		/// Drops both the line row and every box row of the line.
		/// </summary>
		private static void Remove(T item, IList<KizBoxItem> items)
		{
			for (int i = 0; i < items.Count;)
				if (ReferenceEquals(item, items[i].Item))
					items.RemoveAt(i);
				else
					++i;
		}

		/// <summary>
		/// Compares by reference, not with Equals.
		/// </summary>
		private static int IndexOf(T item, IList<KizBoxItem> items)
		{
			for (int i = 0; i < items.Count; i++)
				if (ReferenceEquals(item, items[i].Item))
					return i;

			return -1;
		}

		private int IndexOf(KizBox box)
		{
			for (int i = 0; i < _kizBoxes.Count; i++)
				if (_kizBoxes[i].Equals(box))
					return i;

			return -1;
		}

		private void LoadBoxContent(T item, KizItem kiz)
		{
			// Any existing row for the code skips the query. A code whose procedure returns no
			// rows is queried again on each call.
			if (_kizBoxes.Exists(x => x.ID_DOCUMENT_KIZ == kiz.ID_KIZ_GLOBAL))
				return;
		    // The pack-content procedure's rows for this line and code are read as KizBox entities
		    // and appended.
		    IEnumerable<DataRowEntity> boxes =
		        Kz.DB.SP("USP_KIZ_PACK_CONTENT")
		            .Param("@ID_DOCUMENT_ITEM", item.ID_DOCUMENT_ITEM, SqlDbType.UniqueIdentifier)
		            .Param("@ID_KIZ_GLOBAL", kiz.ID_KIZ_GLOBAL, SqlDbType.UniqueIdentifier)
		            .ReturnTypes(typeof(KizBox))
		            .Execute();
		    foreach (var box in boxes)
		        _kizBoxes.Add((KizBox) box.Entity);
		}

        private void InitItem(T item)
        {
            item.ValidationHandler = this._validationHandler;

            INotifyPropertyChanged itemChangied = item as INotifyPropertyChanged;
            if (itemChangied == null)
                return;
            // Detaching first keeps repeated InitItem calls (from Add, Insert and SetItem) from
            // attaching the handler twice.
            itemChangied.PropertyChanged -= OnPropertyChanged;
            itemChangied.PropertyChanged += OnPropertyChanged;
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The index is taken in the current mode; the descriptor is null when the name is not
            // a property of T.
            OnListChanged(new ListChangedEventArgs(ListChangedType.PropertyDescriptorChanged, IndexOf((T)sender), _propertyCollection[e.PropertyName]));
        }

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			if (_listChanged != null)
				_listChanged(this, e);
		}

		/// <summary>
		/// A row entry: a line row has an empty KizId and a null Kiz, while a box row holds the
		/// code's id and string.
		/// </summary>
		private class KizBoxItem
		{
			public readonly Guid KizId;
			public readonly string Kiz;
			public readonly T Item;

			public KizBoxItem(Guid kizId, string kiz, T item)
			{
				KizId = kizId;
				Item = item;
				Kiz = kiz;
			}
		}
	}

}
