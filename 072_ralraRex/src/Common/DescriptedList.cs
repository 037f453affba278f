/*
 * Adds ITypedList to a generic List<T>. It hands out the descriptor collection given at
 * construction, so data binding sees those properties and uses the component type's full name as
 * the list name.
 */
using System;
using System.ComponentModel;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for DescriptedList.
	/// </summary>
	[Serializable]
	public class DescriptedList<T> : System.Collections.Generic.List<T>, ITypedList
	{
		protected PropertyDescriptorCollectionEx _descriptors;

		public string GetListName(PropertyDescriptor[] pd)
		{
			return _descriptors.ComponentType.FullName;
		}

		public DescriptedList(PropertyDescriptorCollectionEx descriptors) : base()
		{
			_descriptors = descriptors;
		}

		#region ITypedList Members

		/// <summary>
		/// Ignores listAccessors and returns the same collection for every call.
		/// </summary>
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return _descriptors;
		}

		#endregion

	}
}
