/*
 * Assembly-level attribute that exposes one fixed date, kept in a static field and returned
 * unchanged by AssemblyDate.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
[System.Runtime.InteropServices.ComVisible(true)]
public sealed class AssemblyDateAttribute : Attribute
{
	private static readonly DateTime dt = new DateTime(2021, 12, 01);
	public AssemblyDateAttribute()
	{}

	public DateTime AssemblyDate
	{
		get
		{
			return dt;
		}
	}
}
