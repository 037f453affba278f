using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// The rows of a document. Each row put into the list gets the list's handler, so its checks
	/// (through its validator) are run by the document that owns the list; the handler is called
	/// with the list as sender. ListChanged tells of rows added, changed and removed (a removed
	/// row is told of while it is still at its index).
	/// </summary>
	public class ValidatableList<T> : List<T>
	{
		private readonly ValidationHandler _handler;

		public ValidatableList()
			: this(null)
		{
		}

		public ValidatableList(ValidationHandler handler)
		{
			_handler = handler;
		}

		public event ListChangedEventHandler ListChanged;

		private void OnListChanged(ListChangedType type, int index)
		{
			ListChangedEventHandler handler = ListChanged;
			if (handler != null)
				handler(this, new ListChangedEventArgs(type, index));
		}

		private void OnValidateItem(object sender, ValidationArgs e)
		{
			if (_handler != null)
				_handler(this, e);
		}

		private T Attach(T item)
		{
			IValidatableItem validatable = item as IValidatableItem;
			if (validatable != null)
				validatable.ValidationHandler = OnValidateItem;
			return item;
		}

		public new T this[int index]
		{
			get { return base[index]; }
			set
			{
				base[index] = Attach(value);
				OnListChanged(ListChangedType.ItemChanged, index);
			}
		}

		public new void Add(T item)
		{
			base.Add(Attach(item));
			OnListChanged(ListChangedType.ItemAdded, Count - 1);
		}

		public new void AddRange(IEnumerable<T> items)
		{
			List<T> list = new List<T>(items);
			foreach (T item in list)
				Attach(item);
			base.AddRange(list);
			OnListChanged(ListChangedType.Reset, -1);
		}

		public new void Insert(int index, T item)
		{
			base.Insert(index, Attach(item));
			OnListChanged(ListChangedType.ItemAdded, index);
		}

		public new void InsertRange(int index, IEnumerable<T> items)
		{
			List<T> list = new List<T>(items);
			foreach (T item in list)
				Attach(item);
			base.InsertRange(index, list);
			OnListChanged(ListChangedType.Reset, -1);
		}

		public new bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public new void RemoveAt(int index)
		{
			OnListChanged(ListChangedType.ItemDeleted, index);
			base.RemoveAt(index);
		}

		public new int RemoveAll(Predicate<T> match)
		{
			int removed = base.RemoveAll(match);
			if (removed > 0)
				OnListChanged(ListChangedType.Reset, -1);
			return removed;
		}

		public new void RemoveRange(int index, int count)
		{
			base.RemoveRange(index, count);
			OnListChanged(ListChangedType.Reset, -1);
		}

		public new void Clear()
		{
			base.Clear();
			OnListChanged(ListChangedType.Reset, -1);
		}
	}
}
