/* Description   : Хранит соответствие между значением енума и его текстовым представлением в БД
 * Classes       : EnumDbStoreValueAttribute
 */
using System;

namespace ralraRex.Common
{
	/// <summary>
	/// Applied to enum members to set the string stored in the database in place of the member
	/// name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumDbStoreValueAttribute: Attribute
	{
		private string value;

		public string Value
		{
			get{ return value;}
		}

		public EnumDbStoreValueAttribute(string value)
		{
			this.value = value;
		}
	}
}
