/*
 * Keeps objects of one component type in an ArrayList and raises the IBindingList ListChanged
 * event when the list changes, so bound controls can refresh. Add, the indexer setter, RemoveAt
 * and Clear update the base list first, then raise the event with the affected index. Remove finds
 * the first equal item and goes through RemoveAt, so it notifies too. The IBindingList sort,
 * search and index members do nothing or return fixed values. CreateIndex builds a separate hash
 * lookup from property values, which Locate reads, and GetDataTable copies the items into a
 * DataTable.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for BinndableArrayList.
	/// </summary>
	[Serializable]
	public class BindableArrayList : TypedArrayList, IBindingList
	{
		[NonSerialized]
		private IFieldAccessHelper _fieldAccessHelper;

		public BindableArrayList(PropertyDescriptorCollectionEx descriptors) : 
			base(descriptors)
		{
			_fieldAccessHelper = ralraRex.Interfaces.FieldAccessHelperFactory.Create(descriptors.ComponentType);
		}

		public override int Add(Object value)
		{
			// The event is raised after base.Add, so handlers already find the item at index i.
			int i = base.Add(value);
			if(ListChanged != null)
			{
				ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, i));
			}
			return i;
		}

		public override Object this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
				if(ListChanged != null)
				{
					ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, index));
				}
			}
		}

		public override void RemoveAt(int index)
		{
			base.RemoveAt(index);
			if(ListChanged != null)
			{
				ListChanged(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
			}
		}

		/// <summary>
		/// Skips null entries and removes only the first item whose Equals accepts obj.
		/// Remove(null) therefore removes nothing, and no match leaves the list unchanged.
		/// </summary>
		public override void Remove(object obj)
		{
			for (int i = 0; i < Count; i++ )
			{
				object value = this[i];
				if(value!= null && value.Equals(obj))
				{
					// Going through RemoveAt rather than the base class makes sure ItemDeleted is
					// raised.
					RemoveAt(i);
					return;
				}
			}
		}

		#region IBindingList Members

		public void AddIndex(PropertyDescriptor property)
		{
		}

		public bool AllowNew
		{
			get
			{
				return true;
			}
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
		}

		public PropertyDescriptor SortProperty
		{
			get
			{
				return null;
			}
		}

		public int Find(PropertyDescriptor property, object key)
		{
			return 0;
		}

		public bool SupportsSorting
		{
			get
			{
				return false;
			}
		}

		public bool IsSorted
		{
			get
			{
				return false;
			}
		}

		public bool AllowRemove
		{
			get
			{
				return true;
			}
		}

		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}

		public ListSortDirection SortDirection
		{
			get
			{
				return ListSortDirection.Ascending;
			}
		}

		public event ListChangedEventHandler ListChanged;

		public bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		public void RemoveSort()
		{
		}

		/// <summary>
		/// Activator.CreateInstance needs a public parameterless constructor on the component type,
		/// or it throws. Add then raises ItemAdded for the new object.
		/// </summary>
		public object AddNew()
		{
			object res = Activator.CreateInstance(_descriptors.ComponentType);
			Add(res);
			return res;
		}

		public bool AllowEdit
		{
			get
			{
				return true;
			}
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
		}

		#endregion

		public override void Clear()
		{
			base.Clear ();
			if(ListChanged != null)
			{
				// Reset tells binders to reload everything; the index 0 carries no item.
				ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
			}
		}

		#region Index functionality

		private IPropertyAccessHelper propertyAccessHelper;

		/// <summary>
		/// Maps the field names joined by ";" to a Hashtable from IndexKey to either one item
		/// (unique) or an ArrayList of items.
		/// </summary>
		private System.Collections.Hashtable indexes;

		/// <summary>
		/// Keys compare by the ToString form of each value, with null stored as a marker string. An
		/// int 5 and a string "5" therefore give the same key.
		/// </summary>
		private class IndexKey
		{
			private string[] strValues;

			public IndexKey(object[] values)
			{
				strValues = new string[values.Length];
				for (int i = 0; i < values.Length; i++)
				{
					object val = values[i];
					if (val != null)
					{
						strValues[i] = val.ToString();
					}
					else
					{
						strValues[i] = "{null}";
					}
				}
			}

			public override int GetHashCode()
			{
				return String.Join("!@#;", strValues).GetHashCode();
			}

			public override bool Equals(object obj)
			{
				IndexKey other = obj as IndexKey;
				if (other == null || other.strValues.Length != strValues.Length)
					return false;
				for (int i = 0; i < strValues.Length; i++)
				{
					if (strValues[i] != other.strValues[i])
						return false;
				}
				return true;
			}
		}
		
		/// <summary>
		/// Replaces any earlier index on the same fields. It is a snapshot: later Add, Remove or
		/// indexer changes do not update it. With unique set, items sharing a key overwrite each
		/// other, so the last one wins.
		/// </summary>
		public void CreateIndex(string[] fieldNames, bool unique)
		{
			if (propertyAccessHelper == null)
				propertyAccessHelper = PropertyAccessHelperFactory.Create(_descriptors.ComponentType);
			if (indexes == null)
				indexes = new System.Collections.Hashtable(1);
			System.Collections.Hashtable currentIndex = new System.Collections.Hashtable();
			// Field order is part of the key, so an index on {"A","B"} is not found by Locate with
			// {"B","A"}.
			indexes[string.Join(";", fieldNames)] = currentIndex;
			for (int i = 0; i < this.Count; i++ )
			{
				object[] values = new object[fieldNames.Length];
				for (int j = 0; j < fieldNames.Length; j++)
				{
					object val = propertyAccessHelper.GetValue(this[i], fieldNames[j]);
					values[j] = val;
				}
				if (unique)
				{
					currentIndex[new IndexKey(values)] = this[i];
				}
				else
				{
					System.Collections.ArrayList list;
					list = currentIndex[new IndexKey(values)] as System.Collections.ArrayList;
					if (list == null)
					{
						list = new System.Collections.ArrayList();
						currentIndex[new IndexKey(values)] = list;
					}
					list.Add(this[i]);
				}
			}
		}

		public object Locate(string fieldName, object fieldValue)
		{
			return Locate(new string[]{fieldName}, new object[]{fieldValue});
		}

		private object LocateByIndex(System.Collections.Hashtable Index, object[] fieldValues)
		{
			return Index[new IndexKey(fieldValues)];
		}

		/// <summary>
		/// Returns null when no index exists for exactly these field names or no key matches.
		/// Otherwise it returns the item for a unique index, or an ArrayList for a non-unique one.
		/// </summary>
		public object Locate(string[] fieldNames, object[] fieldValues)
		{
			if (indexes == null)
				return null;
			System.Collections.Hashtable currentIndex = indexes[string.Join(";", fieldNames)] as System.Collections.Hashtable;
			if (currentIndex != null)
			{
				return LocateByIndex(currentIndex, fieldValues);
			}
			return null;
		}

		#endregion

		public DataTable GetDataTable()
		{
			DataTable dt = new DataTable();
			// Assumes GetItemProperties yields a PropertyDescriptorCollectionEx whose entries are
			// PropertyDescriptorEx, as the row loop below casts them.
			PropertyDescriptorCollectionEx rowProperties = (PropertyDescriptorCollectionEx) this.GetItemProperties(new PropertyDescriptor[0]);
			foreach (PropertyDescriptor prop in rowProperties)
			{
				//IList, Collection column types are unaccepted
				if (!prop.PropertyType.IsInterface)
					dt.Columns.Add(prop.Name, prop.PropertyType);
			}
			foreach (object row in this)
			{
				DataRow dataRow = dt.NewRow();
				foreach (ralraRex.Interfaces.PropertyDescriptorEx prop in rowProperties)
				{
					//IList, Collection column types are unaccepted
					if (!prop.PropertyType.IsInterface)
						dataRow[prop.Name] = prop.GetValue(row);
				}
				dt.Rows.Add(dataRow);
			}
			return dt;
		}
	}
}
