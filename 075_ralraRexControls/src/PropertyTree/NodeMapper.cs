/*
 * Describes how one Node maps onto objects of a given type. A NodeMapper ties the owning Node and
 * the mapped Type to a list of NodeProperty entries that name which properties of that type to
 * show. NodePropertyCollection wraps a PropertyDescriptorCollection and forwards list, collection
 * and dictionary calls to it, casting incoming values to PropertyDescriptor. Its string-based Add
 * overloads build a NodeProperty that points back at this collection. Through the collection's
 * Mapper property, each property can then reach its mapper, its node and the mapped type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.PropertyTree
{
	public class NodeMapper
	{
		public class NodePropertyCollection : ICollection, IList, IDictionary, IEnumerable
		{
			/// <summary>
			/// Starts empty and is built from an array rather than as read-only, so Add, Insert and
			/// Remove change it in place.
			/// </summary>
			private PropertyDescriptorCollection collectionImpl = new PropertyDescriptorCollection(new NodeProperty[0]);
			private NodeMapper ownerMapper; 

			public NodePropertyCollection(NodeMapper owner)
			{
				ownerMapper = owner;
			}

			public NodeMapper Mapper
			{
				get
				{
					return ownerMapper;
				}
			}

			#region IList

			public object this[int index] 
			{ 
				get
				{
					return collectionImpl[index];
				}
				set
				{
				}
			}
			
			public void RemoveAt(int index)
			{
				collectionImpl.RemoveAt(index);
			}

			public void Insert(int index, object value)
			{
				// A value that is not a PropertyDescriptor makes this cast throw
				// InvalidCastException; null passes the cast.
				collectionImpl.Insert(index, (PropertyDescriptor)value);
			}

			public void Remove(object value)
			{
				collectionImpl.Remove((PropertyDescriptor)value);
			}
						
		
			public bool Contains(object value)
			{
				return collectionImpl.Contains((PropertyDescriptor)value);
			}

			public void Clear()
			{
				collectionImpl.Clear();
			}

			public bool IsReadOnly 
			{ 
				get
				{
					return ((IList)collectionImpl).IsReadOnly;
				}
			}

		


			public int IndexOf(object value)
			{
				return collectionImpl.IndexOf((PropertyDescriptor)value);
			}

			/// <summary>
			/// Uses the name as the display text too, and sets no value getter, so this property's
			/// GetValue returns null.
			/// </summary>
			public int Add(string name)
			{
				NodeProperty newProperty = new NodeProperty(this, name, name);
				return collectionImpl.Add(newProperty);
			}

			public int Add(string name, string display)
			{
				NodeProperty newProperty = new NodeProperty(this, name, display);
				return collectionImpl.Add(newProperty);
			}

			/// <summary>
			/// The delegate is invoked later with the bound object as its single argument; passing
			/// null leaves SupportsValueGetter false.
			/// </summary>
			public int Add(string name, string display, Delegate valueGetter)
			{
				NodeProperty newProperty = new NodeProperty(this, name, display, valueGetter);
				return collectionImpl.Add(newProperty);
			}

			/// <summary>
			/// Explicit IList.Add stores an existing descriptor as it is, without wrapping it in a
			/// NodeProperty.
			/// </summary>
			int IList.Add(object value)
			{
				return collectionImpl.Add((PropertyDescriptor)value);
			}

			#endregion
			#region ICollection members
			public bool IsFixedSize 
			{ 
				get
				{
					return ((IList)collectionImpl).IsFixedSize;
				}
			}


			public bool IsSynchronized 
			{ 
				get
				{
					return ((ICollection)collectionImpl).IsSynchronized;
				}
			}
          
			
			public int Count 
			{ 
				get
				{
					return collectionImpl.Count;
				}
			}
			

			public void CopyTo(Array array, int index)
			{
				((ICollection)collectionImpl).CopyTo(array, index);
			}
			

			public object SyncRoot 
			{ 
				get
				{
					return ((ICollection)collectionImpl).SyncRoot;
				}
			}

			#endregion
			#region IEnumerable members
			public IEnumerator GetEnumerator()
			{
				return collectionImpl.GetEnumerator();
			}

			#endregion
			#region IDictionary members
			IDictionaryEnumerator IDictionary.GetEnumerator()
			{
				return ((IDictionary)collectionImpl).GetEnumerator();
			}

		
			/// <summary>
			/// The wrapped collection resolves a string key as a property name.
			/// </summary>
			object IDictionary.this [object key] 
			{ 
				get
				{
					return ((IDictionary)collectionImpl)[key];
				}
				set
				{
				}
			}
		
			public ICollection Values 
			{ 
				get
				{
					return ((IDictionary)collectionImpl).Values;
				}
			}

			void IDictionary.Add(object key, object value)
			{
				((IDictionary)collectionImpl).Add(key, value);
			}

			public ICollection Keys 
			{ 
				get
				{
					return ((IDictionary)collectionImpl).Keys;
				}
			}

         
			#endregion
		}

		#region Fields 
		private NodePropertyCollection properties;
		private Type objectType;
		private Node ownerNode;
		#endregion 

		/// <summary>
		/// The collection receives this mapper so each NodeProperty can later reach the owning Node
		/// and MappingType.
		/// </summary>
		public NodeMapper(Node owner, Type type)
		{
			ownerNode = owner;
			objectType = type;
			properties = new NodePropertyCollection(this);
		}

		public NodePropertyCollection Properties
		{
			get
			{
				return properties;
			}
		}

		public Node Node
		{
			get
			{
				return ownerNode;
			}
		}

		/// <summary>
		/// The type a bound object must equal or derive from for this node to be used.
		/// </summary>
		public Type MappingType
		{
			get
			{
				return objectType;
			}
		}
	}
}
