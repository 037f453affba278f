using System;

namespace ralraRex.Common
{
	public abstract partial class DALCBase
	{
		public partial class Index
		{
			/// <summary>
			/// A key of one member (the primary key: the object's key field, not a property).
			/// </summary>
			public Index(string member, bool useProperties, Type memberType)
				: this(new string[] { member }, useProperties, new Type[] { memberType })
			{
			}
		}
	}
}
