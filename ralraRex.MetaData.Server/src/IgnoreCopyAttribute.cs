using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Marks a property that ObjectCopier leaves alone: the copy keeps the value its own
	/// constructor gave it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class IgnoreCopyAttribute : Attribute
	{
	}
}
