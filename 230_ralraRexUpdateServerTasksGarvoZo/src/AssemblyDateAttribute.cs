/*
 * Assembly-level attribute that returns a fixed date through AssemblyDate; the value comes from a
 * static field, not from the constructor.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public sealed class AssemblyDateAttribute : Attribute
{
	private static readonly DateTime _date = new DateTime(2021, 12, 1);

	public DateTime AssemblyDate
	{
		get { return _date; }
	}

	public AssemblyDateAttribute()
	{
	}
}
