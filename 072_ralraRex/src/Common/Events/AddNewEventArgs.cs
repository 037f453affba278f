/*
 * Event data that carries a newly added object, which handlers can read and replace through
 * NewObject.
 */
using System;

namespace ralraRex.Common.Events
{
	public class AddNewEventArgs : EventArgs
	{
		private object newObject;
		
		public AddNewEventArgs(object newObject)
		{
			this.newObject = newObject;
		}
		
		/// New Object
		public object NewObject
		{
			get
			{
				return newObject;
			}
			set
			{
				newObject = value;
			}
		}
	}
}
