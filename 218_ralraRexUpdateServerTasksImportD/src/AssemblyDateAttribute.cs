/*
 * Assembly-level attribute that exposes one fixed, compiled-in date through a read-only property,
 * the same for every instance.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
	private static readonly DateTime dt = new DateTime(2021, 12, 1);

	public AssemblyDateAttribute()
	{
	}

	public DateTime AssemblyDate
	{
		get { return dt; }
	}
}
