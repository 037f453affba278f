using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Marks a property that a comparison of two business objects leaves out (a value that only
	/// mirrors others, such as a list's XML text); on a class, objects of the class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class EqualityIgnoreAttribute : Attribute
	{
	}
}
