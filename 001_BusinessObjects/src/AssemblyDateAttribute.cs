/*
 * Assembly-level attribute, allowed once, whose AssemblyDate getter returns one fixed date from a
 * static readonly field.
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
