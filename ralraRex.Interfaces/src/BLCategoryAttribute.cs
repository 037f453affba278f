using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// The category (folder path, parts split by '\') under which a business logic is listed in the
	/// security registry. Put on a class or on the whole assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
	public class BLCategoryAttribute : Attribute
	{
		private readonly string categoryName;

		public BLCategoryAttribute(string categoryName)
		{
			this.categoryName = categoryName;
		}

		public string CategoryName
		{
			get { return categoryName; }
		}
	}
}
