/*
 * Finds the index of the first item whose named field equals a value. It reads fields through a
 * field access helper built for the component type.
 */
using IReflectionHelper = ralraRex.Interfaces.IReflectionHelper;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for LocatableArrayList.
	/// </summary>
	[System.Serializable]
	public class LocatableArrayList : ralraRex.Common.TypedArrayList
	{
		private ralraRex.Interfaces.IFieldAccessHelper _fieldAccessHelper;

		public LocatableArrayList(ralraRex.Interfaces.PropertyDescriptorCollectionEx descriptors) : base(descriptors)
		{
			_fieldAccessHelper = ralraRex.Interfaces.FieldAccessHelperFactory.Create(descriptors.ComponentType);
		}

		public int Locate(string fieldName, object fieldValue)
		{
			return Locate(fieldName, fieldValue, 0);
		}
	
		/// <summary>
		/// Returns -1 for a null value or no match. Locate(f, v, 3) skips items 0 to 2. The test
		/// calls fieldValue.Equals, so a boxed int 5 does not match a long 5.
		/// </summary>
		public int Locate(string fieldName, object fieldValue, int startPosition)
		{
			int res = -1;
			if (fieldValue == null) 
			{ 
				return res;
			}
			for(int i = startPosition; i < this.Count; i++)
			{
				object o = _fieldAccessHelper.GetValue(this[i], fieldName);
				if(fieldValue.Equals(o))
				{
					res = i;
					break;
				}
			}
			return res;
		}
	}
}
