using System;

namespace ralraRex.CommonEx.Base.BlUtils
{
	/// <summary>
	/// The text shown to the user for a value of an enum, e.g. [Item("РАВНО")] Equal.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class ItemAttribute : Attribute
	{
		public ItemAttribute(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}
}
