/*
 * An untyped ArrayList that implements ITypedList. It returns the descriptors given at
 * construction and ignores listAccessors, so binding sees the component type's properties and uses
 * its full name as the list name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for TypedArrayList.
	/// </summary>
	[Serializable]
	public class TypedArrayList : ArrayList,ITypedList
	{
		protected PropertyDescriptorCollectionEx _descriptors;

		public string GetListName(PropertyDescriptor[] pd)
		{
			return _descriptors.ComponentType.FullName;
		}

		public TypedArrayList(PropertyDescriptorCollectionEx descriptors) : base()
		{
			_descriptors = descriptors;
		}

		#region ITypedList Members

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return _descriptors;
		}

		#endregion

	}
}
