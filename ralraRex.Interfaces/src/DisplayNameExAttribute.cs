using System;
using System.ComponentModel;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// The user-facing name of a class or property (a column caption, a business logic's name in
	/// the security registry).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class DisplayNameExAttribute : DisplayNameAttribute
	{
		public DisplayNameExAttribute(string displayName)
			: base(displayName)
		{
		}

		/// <summary>
		/// The display name itself, so the attribute can be shown as the label.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}
	}
}
